/*
 * Holds seven on/off interlock options, split between Mc and Dc groups.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class InterlockOptionSettingModel
	{
		public bool McTemp;
		public bool McSave;
		public bool McFanSpeed;
		public bool McOffline;
		public bool DcTemp;
		public bool DcFanSpeed;
		public bool DcOffline;
	}
}

/*
 * Pairs an optional interlock control interval with operation-mode settings that start empty.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class InterlockControlSpecialConditionModel
	{
		public int? InterlockControlInterval;
		public InterlockOperationModeModel OperationMode = new InterlockOperationModeModel();
	}
}

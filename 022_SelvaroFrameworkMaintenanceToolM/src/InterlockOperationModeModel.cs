/*
 * Holds per-index flags for prohibition commands and for operation permitted while abnormal, both
 * starting empty.
 */
using System.Collections.Generic;
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class InterlockOperationModeModel
	{
		public Dictionary<int, bool> ProhibitionCmdEnabled = new Dictionary<int, bool>();
		public Dictionary<int, bool> OperationInAbnormalPermitted = new Dictionary<int, bool>();
	}
}

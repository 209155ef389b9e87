/*
 * Display strings for the export screen, filled by Export.GetDispData, with one string array per
 * day.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class ExportDispModel
	{
		public string ObjectName = "";

		public string RecordCount = "";

		public string OutputFileName = "";

		public List<string[]> DataPeriod = new List<string[]>();
	}
}

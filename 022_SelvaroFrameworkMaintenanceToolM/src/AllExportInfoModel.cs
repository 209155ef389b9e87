/*
 * Holds the input for a multi-part export. AllExportInfoModel names a request and a monitor,
 * carries a record count and an array of AllExportInfoElementModel entries, and each entry is a
 * numbered From–To time range. Export.AllExportStart walks that array in order and uses each Num
 * in file names and in the per-part database export call. The parameterless constructors fill in
 * defaults. An element gets number 0 with the full DateTime range, and the whole model gets empty
 * strings, zero and a null array, so the array must be set before the model is exported.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class AllExportInfoElementModel
	{
		private int _num;
		private DateTime _from;
		private DateTime _to;

		public int Num
		{
			get
			{
				return _num;
			}
			set
			{
				_num = value;
			}
		}

		public DateTime From
		{
			get
			{
				return _from;
			}
			set
			{
				_from = value;
			}
		}

		public DateTime To
		{
			get
			{
				return _to;
			}
			set
			{
				_to = value;
			}
		}

		public AllExportInfoElementModel()
			: this(0, DateTime.MinValue, DateTime.MaxValue)
		{
		}

		public AllExportInfoElementModel(int num, DateTime from, DateTime to)
		{
			_num = num;
			_from = from;
			_to = to;
		}
	}

	public class AllExportInfoModel
	{
		private string _requestID;
		private string _monitorName;
		private int _recordCount;
		private AllExportInfoElementModel[] _allExportInfoElementModelList;

		public string RequestID
		{
			get
			{
				return _requestID;
			}
			set
			{
				_requestID = value;
			}
		}

		public string MonitorName
		{
			get
			{
				return _monitorName;
			}
			set
			{
				_monitorName = value;
			}
		}

		public int RecordCount
		{
			get
			{
				return _recordCount;
			}
			set
			{
				_recordCount = value;
			}
		}

		public AllExportInfoElementModel[] AllExportInfoElementModelList
		{
			get
			{
				return _allExportInfoElementModelList;
			}
			set
			{
				_allExportInfoElementModelList = value;
			}
		}

		public AllExportInfoModel()
			: this("", "", 0, null)
		{
		}

		public AllExportInfoModel(string requestID, string monitorName, int recordCount, AllExportInfoElementModel[] allExportInfoElementModelList)
		{
			_requestID = requestID;
			_monitorName = monitorName;
			_recordCount = recordCount;
			_allExportInfoElementModelList = allExportInfoElementModelList;
		}
	}
}

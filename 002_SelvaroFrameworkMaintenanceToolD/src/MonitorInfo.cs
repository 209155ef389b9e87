/*
 * Stores and reads request-list rows through dbManager, and moves a whole request between the
 * database and tab-separated text files. The small write methods each run one parameterised
 * statement on a fresh connection inside a TransactionScope and return the affected-row count or
 * -1. Get and GetAll map query rows onto MonitorInfoModel by column position. The first Import
 * overload reads either one combined file or a folder of separate files into a dictionary of
 * header-plus-rows tables; the second reads one mtdz folder at a time and uses clearedRequestIds,
 * reset by InitializeImportInfo, so each request is cleared only once per run. Both write through
 * InsertRows, spread transmit/receive rows over per-identity stores in ImportTxRxData, report
 * through ProgressChanged and CancelAvailableChanged, and stop when a caller sets SetCancel, while
 * Export writes the same tables back out as one file each.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Transactions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
	/// <summary>リクエスト一覧テーブル操作クラス</summary>
	public class MonitorInfo
	{
		/// <summary>
		/// Model codes rewritten in the unit section of a combined file: a unit row whose model
		/// column holds 259 gets 129, and one holding 260 gets 137. Any other value passes through
		/// unchanged.
		/// </summary>
		private readonly int convertedModelCode1;
		private readonly int sourceModelCode1;
		private readonly int convertedModelCode2;
		private readonly int sourceModelCode2;
		/// <summary>
		/// Base name that marks the request-info file among separate files. Export writes that file
		/// under the same name, so an exported folder can be read back by the first Import
		/// overload.
		/// </summary>
		private readonly string requestInfoFileName;
		/// <summary>
		/// Line prefixes searched for in a request-info file. ReadRequestInfoFile matches a line
		/// only when the line is longer than the prefix, and MakeRequestInfoString writes lines
		/// that start with the same prefixes.
		/// </summary>
		private readonly string versionKey;
		private readonly string requestIdKey;
		/// <summary>
		/// Compared with the result of Path.GetExtension, so it has to include the leading dot for
		/// data files to be recognised. Export appends it after each table name.
		/// </summary>
		private readonly string dataFileExtension;
		/// <summary>
		/// Used to read request-info and data files and to write exported files. ReadMtd2File
		/// builds its own encoding from the same name instead of using this field.
		/// </summary>
		private Encoding fileEncoding;
		/// <summary>
		/// dbManager serves the request-list, unit and master tables; txRxDbManager is handed only
		/// to TxRxData. The one-argument constructor passes the same manager for both.
		/// </summary>
		private dbAccessManager dbManager;
		private dbAccessManager txRxDbManager;
		/// <summary>
		/// Reference date for culture-dependent parsing of a combined file's dates. The first
		/// Import overload sets it before any InsertRows call, and ConvertValue reads it for every
		/// date-time column when InsertRows uses the Culture method.
		/// </summary>
		private DateTime baseTxRxDateTime;
		/// <summary>
		/// Set by both Import overloads. InsertRows switches date-time conversion to the Culture
		/// method only when this is false and the table is the request-list table.
		/// </summary>
		private bool isSeparatedFiles;
		/// <summary>
		/// Request IDs already cleared by ClearImportTarget during a run of mtdz imports, so later
		/// mtdz files of the same request add to its data instead of wiping it.
		/// InitializeImportInfo empties the list for a new run.
		/// </summary>
		private List<string> clearedRequestIds;
		/// <summary>
		/// Both events are invoked without a null check, so handlers must be attached before Import
		/// or Export runs. Progress values are percentages from 0 to 100, and userState is always
		/// null here.
		/// </summary>
		public event Progress ProgressChanged;
		public event Cancel CancelAvailableChanged;
		/// <summary>
		/// Only SetCancel changes this flag. ReadMtd2File, both Import overloads and ImportTxRxData
		/// poll it, and none of them clears it, so a caller has to call SetCancel(false) before
		/// starting another import.
		/// </summary>
		private bool isCancel;
		private bool IsCancel
		{
			get
			{
				return this.isCancel;
			}
			set
			{
				this.isCancel = value;
			}
		}
		/// <summary>
		/// Uses one manager for both the main tables and the transmit/receive data.
		/// </summary>
		internal MonitorInfo(dbAccessManager dbManager)
			: this(dbManager, dbManager)
		{}
		/// <summary>
		/// Encoding.GetEncoding throws for an unknown encoding name, so a bad name makes
		/// construction fail rather than a later file read.
		/// </summary>
		internal MonitorInfo(dbAccessManager dbManager, dbAccessManager txRxDbManager)
		{
			this.convertedModelCode1 = 129;
			this.sourceModelCode1 = 259;
			this.convertedModelCode2 = 137;
			this.sourceModelCode2 = 260;
			// versionKey and requestIdKey hold the same strings that ReadMtd2File compares with
			// ba.md() and ba.me() on the first lines of a combined file.
			this.requestInfoFileName = (string)ba.tg();
			this.versionKey = (string)ba.md();
			this.requestIdKey = (string)ba.me();
			this.dataFileExtension = (string)ba.th();
			this.fileEncoding = Encoding.GetEncoding((string)ba.з());
			this.dbManager = dbManager;
			this.txRxDbManager = txRxDbManager;
			this.clearedRequestIds = new List<string>();
		}
		/// <summary>リクエスト一覧テーブルへデータを登録する</summary>
		/// <param name=" monModel ">リクエスト一覧テーブルへ登録するデータを格納したモデル</param>
		/// <returns>影響を受けた行数。にエラーの場合は(-1)</returns>
		public int Set(MonitorInfoModel monModel)
		{
			// Replaces the row for monModel.RequestID. The statement from ba.qn(), the same one
			// Delete runs, is bound to the request ID alone, and then the insert with every column
			// follows. Both run on one connection inside one TransactionScope. num counts only the
			// insert's rows. On an exception the method returns -1 from inside the using blocks,
			// so the scope is disposed without Complete and the ambient transaction is not
			// committed.
			int num = 0;
			bool flag = false;
			using (TransactionScope transactionScope = new TransactionScope())
			{
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					try
					{
						string text = (string)ba.qn();
						DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.qc(), monModel.RequestID)};
						this.dbManager.cz(text, array, dbConnection);
						string text2 = (string)ba.sh();
						// Each model property is paired with a parameter name from ba. A new
						// column needs a name here, a place in the insert text, and a read
						// position in Get.
						DbParameter[] array2 = new DbParameter[]{this.dbManager.cz((string)ba.qc(), monModel.RequestID), this.dbManager.cz((string)ba.rn(), monModel.MonitorName), this.dbManager.cz((string)ba.si(), monModel.G50_ProductNo), this.dbManager.cz((string)ba.sj(), monModel.G50_Name), this.dbManager.cz((string)ba.sk(), monModel.G50_LocationID), this.dbManager.cz((string)ba.sl(), monModel.Finished), this.dbManager.cz((string)ba.sm(), monModel.DataType), this.dbManager.cz((string)ba.rj(), monModel.MoniType), this.dbManager.cz((string)ba.sn(), monModel.DialUpName), this.dbManager.cz((string)ba.so(), monModel.G50_IpAddress), this.dbManager.cz((string)ba.sp(), monModel.G50_MailFrom), this.dbManager.cz((string)ba.sq(), monModel.SMTP_IpAddress), this.dbManager.cz((string)ba.sr(), monModel.G50_MailTo1), this.dbManager.cz((string)ba.ss(), monModel.G50_MailTo2), this.dbManager.cz((string)ba.st(), monModel.G50_MailTo3), this.dbManager.cz((string)ba.su(), monModel.G50_MailTo4), this.dbManager.cz((string)ba.sv(), monModel.G50_MailTo5), this.dbManager.cz((string)ba.sa(), monModel.Comment), this.dbManager.cz((string)ba.pz(), monModel.StartDateTime), this.dbManager.cz((string)ba.rp(), monModel.SendInterval), this.dbManager.cz((string)ba.sw(), monModel.CommandInterval), this.dbManager.cz((string)ba.sx(), monModel.NotifyInterval), this.dbManager.cz((string)ba.sy(), monModel.PopAccessInterval), this.dbManager.cz((string)ba.sz(), monModel.EndDateTime), this.dbManager.cz((string)ba.qa(), monModel.CurTxDateTime), this.dbManager.cz((string)ba.qb(), monModel.CurMoniRecordNo), this.dbManager.cz((string)ba.rw(), monModel.Updated), this.dbManager.cz((string)ba.sb(), monModel.CustomerName), this.dbManager.cz((string)ba.ta(), monModel.DatabaseName), this.dbManager.cz((string)ba.rx(), monModel.TableName), this.dbManager.cz((string)ba.sc(), monModel.AreaName), this.dbManager.cz((string)ba.sd(), monModel.AcSystemName), this.dbManager.cz((string)ba.rr(), monModel.OperateMode), this.dbManager.cz((string)ba.rs(), monModel.AccessNo), this.dbManager.cz((string)ba.rt(), monModel.SeriesNo), this.dbManager.cz((string)ba.ru(), monModel.SeriesName), this.dbManager.cz((string)ba.tb(), monModel.LoginPassword), this.dbManager.cz((string)ba.tc(), monModel.IsFlexibleCycle), this.dbManager.cz((string)ba.se(), monModel.BralefenToolVersion), this.dbManager.cz((string)ba.sf(), monModel.OSVersion), this.dbManager.cz((string)ba.td(), monModel.OSLocalizeInfo), this.dbManager.cz((string)ba.sg(), monModel.ConnectStatus), this.dbManager.cz((string)ba.te(), monModel.SupportComment), this.dbManager.cz((string)ba.tf(), monModel.AnotherInfo1)};
						num += this.dbManager.cz(text2, array2, dbConnection);
						transactionScope.Complete();
						flag = true;
					}
					catch (Exception ex)
					{
						this.dbManager.cz(ex);
						return -1;
					}
				}
			}
			// Reached only on the success path, after the scope and connection are disposed. Every
			// failure has already returned -1, so flag is always true here.
			this.dbManager.db(flag);
			return num;
		}
		/// <summary>リクエスト一覧テーブルの監視ブロック名を更新する</summary>
		/// <param name=" monModel ">リクエスト一覧テーブルへ登録するデータを格納したモデル</param>
		/// <returns>影響を受けた行数。にエラーの場合は(-1)</returns>
		public int SetName(MonitorInfoModel monModel)
		{
			// Updates the descriptive columns of the row keyed by RequestID in one transaction:
			// comment, update time, customer, monitor, area and system names, tool and OS version,
			// and connection status. Returns the count from the update, or -1 after the exception
			// is handed to dbManager.cz.
			int num = 0;
			bool flag = false;
			using (TransactionScope transactionScope = new TransactionScope())
			{
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					try
					{
						string text = (string)ba.rz();
						DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.sa(), monModel.Comment), this.dbManager.cz((string)ba.rw(), monModel.Updated), this.dbManager.cz((string)ba.sb(), monModel.CustomerName), this.dbManager.cz((string)ba.rn(), monModel.MonitorName), this.dbManager.cz((string)ba.sc(), monModel.AreaName), this.dbManager.cz((string)ba.sd(), monModel.AcSystemName), this.dbManager.cz((string)ba.se(), monModel.BralefenToolVersion), this.dbManager.cz((string)ba.sf(), monModel.OSVersion), this.dbManager.cz((string)ba.sg(), monModel.ConnectStatus), this.dbManager.cz((string)ba.qc(), monModel.RequestID)};
						num += this.dbManager.cz(text, array, dbConnection);
						transactionScope.Complete();
						flag = true;
					}
					catch (Exception ex)
					{
						this.dbManager.cz(ex);
						return -1;
					}
				}
			}
			this.dbManager.db(flag);
			return num;
		}
		/// <summary>リクエスト一覧テーブルの通信時間を更新する</summary>
		/// <param name=" monModel ">リクエスト一覧テーブルへ登録するデータを格納したモデル</param>
		/// <returns>影響を受けた行数。にエラーの場合は(-1)</returns>
		public int SetDateTimeRecordNumber(MonitorInfoModel monModel)
		{
			// Works as an upsert within one transaction. The update keyed by RequestID runs first;
			// only when it reports zero rows does the insert from ba.ry() add a row that carries
			// just these seven columns. For example, an existing row gives update 1 and no insert,
			// and an absent row gives update 0 and then insert 1.
			int num = 0;
			bool flag = false;
			using (TransactionScope transactionScope = new TransactionScope())
			{
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					try
					{
						string text = (string)ba.rv();
						DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.rn(), monModel.MonitorName), this.dbManager.cz((string)ba.rj(), monModel.MoniType), this.dbManager.cz((string)ba.qa(), monModel.CurTxDateTime), this.dbManager.cz((string)ba.qb(), monModel.CurMoniRecordNo), this.dbManager.cz((string)ba.rw(), monModel.Updated), this.dbManager.cz((string)ba.rx(), monModel.TableName), this.dbManager.cz((string)ba.qc(), monModel.RequestID)};
						num += this.dbManager.cz(text, array, dbConnection);
						// num is still the update's count here, so zero means no row had this
						// RequestID.
						if (num == 0)
						{
							string text2 = (string)ba.ry();
							DbParameter[] array2 = new DbParameter[]{this.dbManager.cz((string)ba.qc(), monModel.RequestID), this.dbManager.cz((string)ba.rn(), monModel.MonitorName), this.dbManager.cz((string)ba.rj(), monModel.MoniType), this.dbManager.cz((string)ba.qa(), monModel.CurTxDateTime), this.dbManager.cz((string)ba.qb(), monModel.CurMoniRecordNo), this.dbManager.cz((string)ba.rw(), monModel.Updated), this.dbManager.cz((string)ba.rx(), monModel.TableName)};
							num += this.dbManager.cz(text2, array2, dbConnection);
						}
						transactionScope.Complete();
						flag = true;
					}
					catch (Exception ex)
					{
						this.dbManager.cz(ex);
						return -1;
					}
				}
			}
			this.dbManager.db(flag);
			return num;
		}
		/// <summary>リクエスト一覧テーブルの複数台監視情報更新する</summary>
		/// <param name=" monModel ">リクエスト一覧テーブルへ登録するデータを格納したモデル</param>
		/// <returns>影響を受けた行数。にエラーの場合は(-1)</returns>
		public int SetMultiMonitorName(MonitorInfoModel monModel)
		{
			// Updates monitor name, operate mode, access number, series number and series name of
			// the row keyed by RequestID, with the same transaction and -1 handling as Set.
			int num = 0;
			bool flag = false;
			using (TransactionScope transactionScope = new TransactionScope())
			{
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					try
					{
						string text = (string)ba.rq();
						DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.rn(), monModel.MonitorName), this.dbManager.cz((string)ba.rr(), monModel.OperateMode), this.dbManager.cz((string)ba.rs(), monModel.AccessNo), this.dbManager.cz((string)ba.rt(), monModel.SeriesNo), this.dbManager.cz((string)ba.ru(), monModel.SeriesName), this.dbManager.cz((string)ba.qc(), monModel.RequestID)};
						num += this.dbManager.cz(text, array, dbConnection);
						transactionScope.Complete();
						flag = true;
					}
					catch (Exception ex)
					{
						this.dbManager.cz(ex);
						return -1;
					}
				}
			}
			this.dbManager.db(flag);
			return num;
		}
		/// <summary>リクエスト一覧テーブルの送信周期を更新する</summary>
		/// <param name=" monModel ">リクエスト一覧テーブルへ登録するデータを格納したモデル</param>
		/// <returns>影響を受けた行数。にエラーの場合は(-1)</returns>
		public int UpdateSendInterval(MonitorInfoModel monModel)
		{
			// Changes only SendInterval of the row keyed by RequestID. It returns 0 when no row
			// has that ID and -1 on an exception.
			int num = 0;
			bool flag = false;
			using (TransactionScope transactionScope = new TransactionScope())
			{
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					try
					{
						string text = (string)ba.ro();
						DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.rp(), monModel.SendInterval), this.dbManager.cz((string)ba.qc(), monModel.RequestID)};
						num += this.dbManager.cz(text, array, dbConnection);
						transactionScope.Complete();
						flag = true;
					}
					catch (Exception ex)
					{
						this.dbManager.cz(ex);
						return -1;
					}
				}
			}
			this.dbManager.db(flag);
			return num;
		}
		/// <summary>リクエスト一覧テーブルの監視ブロック(モニタ)名を更新する</summary>
		/// <param name=" requestId ">監視ブロックID</param>
		/// <param name=" monitorName ">監視ブロック(モニタ)名</param>
		/// <returns>影響を受けた行数。にエラーの場合は(-1)</returns>
		public int UpdateMonitorName(string requestId, string monitorName)
		{
			// Takes plain values instead of a model and changes only the monitor name of the given
			// request, with the same transaction pattern as the other single-statement writers.
			int num = 0;
			bool flag = false;
			using (TransactionScope transactionScope = new TransactionScope())
			{
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					try
					{
						string text = (string)ba.rm();
						DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.rn(), monitorName), this.dbManager.cz((string)ba.qc(), requestId)};
						num += this.dbManager.cz(text, array, dbConnection);
						transactionScope.Complete();
						flag = true;
					}
					catch (Exception ex)
					{
						this.dbManager.cz(ex);
						return -1;
					}
				}
			}
			this.dbManager.db(flag);
			return num;
		}
		/// <summary>リクエスト一覧テーブルから対象のデータを取得する</summary>
		/// <param name=" requestID ">リクエスト一覧テーブルの主キー</param>
		/// <returns>成功したら取得したリクエスト一覧テーブルのデータを格納したモデル。失敗したら null</returns>
		public MonitorInfoModel Get(string requestID)
		{
			// Opens a connection of its own for one lookup and disposes it after the overload
			// below has read the row.
			using (DbConnection val = this.dbManager.cz(JournalMode.Memory))
			{
				return this.Get(requestID, val);
			}
		}
		/// <summary>リクエスト一覧テーブルから対象のデータを取得する</summary>
		/// <param name=" requestID ">リクエスト一覧テーブルの主キー</param>
		/// <param name=" con ">接続先のデータベース</param>
		/// <returns>成功したら取得したリクエスト一覧テーブルのデータを格納したモデル。失敗したら null</returns>
		public MonitorInfoModel Get(string requestID, DbConnection con)
		{
			// Returns null when the reader is null, when no row matches, or when the query throws
			// before a row is read. An exception goes to dbManager.cz instead of reaching the
			// caller. Only the first row is used, and no transaction is involved.
			MonitorInfoModel result = null;
			try
			{
				string text = (string)ba.rl();
				DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.qc(), requestID)};
				using (DbDataReader val = this.dbManager.lo(text, array, con))
				{
					if (val != null && val.Read())
					{
						result = new MonitorInfoModel();
						object[] array2 = new object[val.FieldCount];
						val.GetValues(array2);
						this.dbManager.cz(array2);
						// Columns are mapped by position 0 through 43, so the query text from
						// ba.rl() has to return them in exactly this order; reordering it shifts
						// every later field. The numeric and date fields go through Convert, which
						// throws on text that does not fit the target type.
						result.RequestID = Convert.ToString(array2[0]);
						result.MonitorName = Convert.ToString(array2[1]);
						result.G50_ProductNo = Convert.ToString(array2[2]);
						result.G50_Name = Convert.ToString(array2[3]);
						result.G50_LocationID = Convert.ToString(array2[4]);
						result.Finished = Convert.ToByte(array2[5]);
						result.DataType = Convert.ToString(array2[6]);
						result.MoniType = Convert.ToString(array2[7]);
						result.DialUpName = Convert.ToString(array2[8]);
						result.G50_IpAddress = Convert.ToString(array2[9]);
						result.G50_MailFrom = Convert.ToString(array2[10]);
						result.SMTP_IpAddress = Convert.ToString(array2[11]);
						result.G50_MailTo1 = Convert.ToString(array2[12]);
						result.G50_MailTo2 = Convert.ToString(array2[13]);
						result.G50_MailTo3 = Convert.ToString(array2[14]);
						result.G50_MailTo4 = Convert.ToString(array2[15]);
						result.G50_MailTo5 = Convert.ToString(array2[16]);
						result.Comment = Convert.ToString(array2[17]);
						result.StartDateTime = Convert.ToDateTime(array2[18]);
						result.SendInterval = Convert.ToInt32(array2[19]);
						result.CommandInterval = Convert.ToInt32(array2[20]);
						result.NotifyInterval = Convert.ToInt32(array2[21]);
						result.PopAccessInterval = Convert.ToInt16(array2[22]);
						result.EndDateTime = Convert.ToDateTime(array2[23]);
						result.CurTxDateTime = Convert.ToDateTime(array2[24]);
						result.CurMoniRecordNo = Convert.ToInt32(array2[25]);
						result.Updated = Convert.ToDateTime(array2[26]);
						result.CustomerName = Convert.ToString(array2[27]);
						result.DatabaseName = Convert.ToString(array2[28]);
						result.TableName = Convert.ToString(array2[29]);
						result.AreaName = Convert.ToString(array2[30]);
						result.AcSystemName = Convert.ToString(array2[31]);
						result.OperateMode = Convert.ToInt16(array2[32]);
						result.AccessNo = Convert.ToString(array2[33]);
						result.SeriesNo = Convert.ToInt32(array2[34]);
						result.SeriesName = Convert.ToString(array2[35]);
						result.LoginPassword = Convert.ToString(array2[36]);
						result.IsFlexibleCycle = Convert.ToByte(array2[37]);
						result.BralefenToolVersion = Convert.ToString(array2[38]);
						result.OSVersion = Convert.ToString(array2[39]);
						result.OSLocalizeInfo = Convert.ToString(array2[40]);
						result.ConnectStatus = Convert.ToString(array2[41]);
						result.SupportComment = Convert.ToString(array2[42]);
						result.AnotherInfo1 = Convert.ToString(array2[43]);
					}
				}
			}
			catch (Exception ex)
			{
				this.dbManager.cz(ex);
			}
			return result;
		}
		/// <summary>リクエスト一覧テーブルから対象のデータを取得する</summary>
		/// <param name=" monitorType ">監視ブロック種別</param>
		/// <returns>一覧取得したリクエスト一覧テーブルのデータを格納したリスト。0件の場合はカウント0</returns>
		public List<MonitorInfoModel> GetAll(string monitorType)
		{
			// Default listing order uses the column named by ba.me(), the same string held in
			// requestIdKey, with the sort kind from ba.rk().
			return this.GetAll(monitorType, (string)ba.me(), (string)ba.rk());
		}
		/// <summary>リクエスト一覧テーブルから対象のデータを取得する</summary>
		/// <param name=" monitorType ">監視ブロック種別</param>
		/// <param name=" sortTargetColumn ">ソート項目</param>
		/// <param name=" sortKind ">ソート種別</param>
		/// <returns>一覧取得したリクエスト一覧テーブルのデータを格納したリスト。0件の場合はカウント0</returns>
		public List<MonitorInfoModel> GetAll(string monitorType, string sortTargetColumn, string sortKind)
		{
			// The sort column and sort kind are placed into the query text with string.Format
			// rather than bound as parameters, which is why IsSafeSortCondition runs first. A
			// rejected condition throws inside the try, so it reaches dbManager.cz and the caller
			// gets an empty list instead of an exception. An exception part-way through reading
			// leaves the rows already added in the returned list.
			List<MonitorInfoModel> list = new List<MonitorInfoModel>();
			using (DbConnection val = this.dbManager.cz(JournalMode.Memory))
			{
				try
				{
					if (!IsSafeSortCondition(sortTargetColumn, sortKind))
					{
						throw new ArgumentException("Invalid sort condition.");
					}
					string text = (string)ba.rh();
					text = string.Format((string)ba.ri(), text, sortTargetColumn, sortKind);
					// Only the monitor type is bound as a parameter; the sort values are already
					// part of the text.
					DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.rj(), monitorType)};
					using (DbDataReader val2 = this.dbManager.lo(text, array, val))
					{
						while (val2 != null && val2.Read())
						{
							object[] array2 = new object[val2.FieldCount];
							val2.GetValues(array2);
							this.dbManager.cz(array2);
							MonitorInfoModel result = new MonitorInfoModel();
							// Rows are mapped like Get, but only up to index 42. AnotherInfo1 is
							// not set on listed models, so it keeps the model's default value.
							result.RequestID = Convert.ToString(array2[0]);
							result.MonitorName = Convert.ToString(array2[1]);
							result.G50_ProductNo = Convert.ToString(array2[2]);
							result.G50_Name = Convert.ToString(array2[3]);
							result.G50_LocationID = Convert.ToString(array2[4]);
							result.Finished = Convert.ToByte(array2[5]);
							result.DataType = Convert.ToString(array2[6]);
							result.MoniType = Convert.ToString(array2[7]);
							result.DialUpName = Convert.ToString(array2[8]);
							result.G50_IpAddress = Convert.ToString(array2[9]);
							result.G50_MailFrom = Convert.ToString(array2[10]);
							result.SMTP_IpAddress = Convert.ToString(array2[11]);
							result.G50_MailTo1 = Convert.ToString(array2[12]);
							result.G50_MailTo2 = Convert.ToString(array2[13]);
							result.G50_MailTo3 = Convert.ToString(array2[14]);
							result.G50_MailTo4 = Convert.ToString(array2[15]);
							result.G50_MailTo5 = Convert.ToString(array2[16]);
							result.Comment = Convert.ToString(array2[17]);
							result.StartDateTime = Convert.ToDateTime(array2[18]);
							result.SendInterval = Convert.ToInt32(array2[19]);
							result.CommandInterval = Convert.ToInt32(array2[20]);
							result.NotifyInterval = Convert.ToInt32(array2[21]);
							result.PopAccessInterval = Convert.ToInt16(array2[22]);
							result.EndDateTime = Convert.ToDateTime(array2[23]);
							result.CurTxDateTime = Convert.ToDateTime(array2[24]);
							result.CurMoniRecordNo = Convert.ToInt32(array2[25]);
							result.Updated = Convert.ToDateTime(array2[26]);
							result.CustomerName = Convert.ToString(array2[27]);
							result.DatabaseName = Convert.ToString(array2[28]);
							result.TableName = Convert.ToString(array2[29]);
							result.AreaName = Convert.ToString(array2[30]);
							result.AcSystemName = Convert.ToString(array2[31]);
							result.OperateMode = Convert.ToInt16(array2[32]);
							result.AccessNo = Convert.ToString(array2[33]);
							result.SeriesNo = Convert.ToInt32(array2[34]);
							result.SeriesName = Convert.ToString(array2[35]);
							result.LoginPassword = Convert.ToString(array2[36]);
							result.IsFlexibleCycle = Convert.ToByte(array2[37]);
							result.BralefenToolVersion = Convert.ToString(array2[38]);
							result.OSVersion = Convert.ToString(array2[39]);
							result.OSLocalizeInfo = Convert.ToString(array2[40]);
							result.ConnectStatus = Convert.ToString(array2[41]);
							result.SupportComment = Convert.ToString(array2[42]);
							list.Add(result);
						}
					}
				}
				catch (Exception ex)
				{
					this.dbManager.cz(ex);
				}
			}
			return list;
		}
		/// <summary>ソート条件がSQLに埋め込める形式か確認する</summary>
		/// <param name=" sortTargetColumn ">ソート項目</param>
		/// <param name=" sortKind ">ソート種別</param>
		/// <returns>使用可能なら true</returns>
		private static bool IsSafeSortCondition(string sortTargetColumn, string sortKind)
		{
			// The column must be non-empty and contain only word characters, square brackets and
			// dots. In .NET, \w also matches Unicode letters and digits as well as underscore. For
			// example, "[T].Col_1" passes, while "Col 1" fails on the space.
			if (string.IsNullOrEmpty(sortTargetColumn) || !Regex.IsMatch(sortTargetColumn, @"\A[\w\[\]\.]+\z"))
			{
				return false;
			}
			// A null or empty kind is accepted and leaves the kind slot empty in the formatted
			// text. Otherwise the trimmed value must be ASC or DESC in any letter case, so " desc
			// " passes but "DESCENDING" does not.
			return string.IsNullOrEmpty(sortKind) || Regex.IsMatch(sortKind.Trim(), @"\A(ASC|DESC)\z", RegexOptions.IgnoreCase);
		}
		/// <summary>指定したフォルダにCopyダウンロード用のSDFファイルを保存可能か確認する</summary>
		/// <param name=" copyDirectory ">SDFファイルの保存先</param>
		/// <returns>SDFファイル作成成功時 true、失敗したら false</returns>
		public bool CanCopySDFFile(string copyDirectory)
		{
			// Opens a SQLite connection on a file named DATABASE_FILENAME inside copyDirectory and
			// runs the query built from ba.rf() and ba.rg() against it. flag becomes true only in
			// the catch block. The return value is therefore true when nothing threw, and
			// otherwise it is whatever dbManager.db(true) returns.
			bool flag = false;
			DbConnection val = new SQLiteConnection();
			try
			{
				val.ConnectionString = this.dbManager.cz(Path.Combine(copyDirectory, this.dbManager.DATABASE_FILENAME), JournalMode.Memory);
				val.Open();
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append((string)ba.rf());
				stringBuilder.Append((string)ba.rg());
				string text = stringBuilder.ToString();
				DbParameter[] array = new DbParameter[0];
				using (DbDataReader val2 = this.dbManager.lo(text, array, val))
				{
					while (val2 != null && val2.Read())
					{
						// The loop only drains the reader; flag stays false whatever the rows
						// contain.
						flag = false;
					}
				}
			}
			catch (Exception ex)
			{
				flag = true;
				this.dbManager.cz(ex);
			}
			finally
			{
				// Close runs in finally, so the connection is closed whether Open, the query or
				// the reader failed.
				val.Close();
			}
			return !flag || this.dbManager.db(true);
		}
		/// <summary>リクエスト一覧テーブルから対象のデータを削除する</summary>
		/// <param name=" requestID ">削除するリクエスト一覧テーブルの主キー</param>
		/// <returns>影響を受けた行数。にエラーの場合は(-1)</returns>
		public int Delete(string requestID)
		{
			// Runs the ba.qn() statement for one request in its own transaction. The internal
			// overload further down does the same on a caller's connection without a scope.
			int num = 0;
			bool flag = false;
			using (TransactionScope transactionScope = new TransactionScope())
			{
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					try
					{
						string text = (string)ba.qn();
						DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.qc(), requestID)};
						num += this.dbManager.cz(text, array, dbConnection);
						transactionScope.Complete();
						flag = true;
					}
					catch (Exception ex)
					{
						this.dbManager.cz(ex);
						return -1;
					}
				}
			}
			this.dbManager.db(flag);
			return num;
		}
		/// <summary>リクエスト一覧テーブルからの取り込み情報を初期化する</summary>
		public void InitializeImportInfo()
		{
			// Must run before the first mtdz of a new import run. Otherwise request IDs cleared in
			// an earlier run are taken as already cleared, and the second Import overload adds
			// rows without clearing.
			this.clearedRequestIds.Clear();
		}
		/// <summary>リクエスト一覧テーブルへデータを登録する</summary>
		/// <param name=" directryName ">Web版で作られたファイルを保存しているフォルダ</param>
		/// <param name=" requestID ">RequestID</param>
		/// <returns>成功したら true、失敗したら false</returns>
		public bool Import(string directryName, out string requestID)
		{
			// Reads the folder into importData, builds unit keys, and resolves the start
			// date-time. It then fills the per-identity transmit/receive stores, rewrites the main
			// tables in one TransactionScope, and finally fills the per-request tables through
			// TxRxData. Any exception deletes the request's TxRxData through a fresh instance,
			// hands the exception to dbManager.cz, and returns false. A cancel returns false
			// without that cleanup.
			requestID = "";
			bool flag = false;
			double num = 0.0;
			Dictionary<string, string[][]> dictionaryData = new Dictionary<string, string[][]>();
			// Raised before the try block, so without a handler the NullReferenceException leaves
			// this method instead of returning false.
			this.CancelAvailableChanged(true);
			try
			{
				string text = (string)ba.rc();
				string[] files = Directory.GetFiles(directryName, text);
				// Exactly one matching file whose upper-cased extension equals ba.rd() is taken as
				// a combined file; any other set of files is treated as separate files.
				if (files.Length == 1 && Path.GetExtension(files[0]).ToUpper() == (string)ba.rd())
				{
					this.isSeparatedFiles = false;
					this.ReadMtd2File(files[0], out requestID, ref dictionaryData);
				}
				else
				{
					// In a folder of separate files, each file must be either the request-info
					// file or a data file with dataFileExtension; any other file aborts the import
					// through the catch block.
					this.isSeparatedFiles = true;
					string[] array = files;
					foreach (string path in array)
					{
						if (Path.GetFileNameWithoutExtension(path) == this.requestInfoFileName)
						{
							this.ReadRequestInfoFile(path, out requestID, out num);
						}
						else if (Path.GetExtension(path) == this.dataFileExtension)
						{
							this.ReadDataFile(path, ref dictionaryData);
						}
						else
						{
							Exception ex = new Exception((string)ba.re());
							throw ex;
						}
					}
				}
				// ReadMtd2File returns early on cancel with only the sections finished so far, so
				// the flag is checked before those partial tables are used.
				if (this.IsCancel)
				{
					return false;
				}
				// The request ID and the request-list table are both required, whichever file
				// layout was read.
				if (requestID == "" || !dictionaryData.ContainsKey((string)ba.mg()))
				{
					Exception ex2 = new Exception((string)ba.re());
					throw ex2;
				}
				// Unit keys of lump-monitor units, used below to clear and copy master rows per
				// unit.
				List<UnitInfo.UnitKeys> list = new List<UnitInfo.UnitKeys>();
				if (dictionaryData.ContainsKey((string)ba.mi()))
				{
					string[] array2 = dictionaryData[(string)ba.mi()][0];
					int num2 = Array.IndexOf(array2, (string)ba.pl());
					int num3 = Array.IndexOf(array2, (string)ba.ns());
					int num4 = Array.IndexOf(array2, (string)ba.pm());
					int num5 = Array.IndexOf(array2, (string)ba.pn());
					int num6 = Array.IndexOf(array2, (string)ba.po());
					int num7 = Array.IndexOf(array2, (string)ba.pp());
					int num8 = Array.IndexOf(array2, (string)ba.pq());
					int num9 = Array.IndexOf(array2, (string)ba.pr());
					int num10 = Array.IndexOf(array2, (string)ba.ps());
					// The unit-address column at num2 is not part of this check, so a unit table
					// without the other eight columns simply yields no keys.
					if (num3 > -1 && num4 > -1 && num7 > -1 && num5 > -1 && num6 > -1 && num8 > -1 && num9 > -1 && num10 > -1)
					{
						for (int j = 1; j < dictionaryData[(string)ba.mi()].Length; j++)
						{
							string[] array3 = dictionaryData[(string)ba.mi()][j];
							short unitType;
							// A unit type that fails to parse becomes 0, and IsLumpMonitor decides
							// on that value.
							short.TryParse(array3[num10], out unitType);
							if (UnitInfoModel.IsLumpMonitor(unitType))
							{
								UnitInfo.UnitKeys item = new UnitInfo.UnitKeys();
								// A value above 255 in the ba.pp() column makes the key come from
								// the ba.pt() format string instead of the hex form.
								if (int.Parse(array3[num7]) > 255)
								{
									item.UnitKey = string.Format((string)ba.pt(), int.Parse(array3[num3]), int.Parse(array3[num4]), int.Parse(array3[num5]), int.Parse(array3[num6]), int.Parse(array3[num7]));
								}
								else
								{
									// Builds the key from five columns: two-digit hex, two-digit
									// hex, one hex digit (padding to 1 has no effect), the decimal
									// value, and two-digit hex, then upper-cases the result. For
									// example, values 10, 3, 2, 5 and 17 give "0A" + "03" + "2" +
									// "5" + "11" = "0A032511".
									item.UnitKey = new StringBuilder().Append(Conversion.Hex(int.Parse(array3[num3])).PadLeft(2, '0')).Append(Conversion.Hex(int.Parse(array3[num4])).PadLeft(2, '0')).Append(Conversion.Hex(int.Parse(array3[num5])).PadLeft(1, '0')).Append(Conversions.ToString(int.Parse(array3[num6])).PadLeft(1, '0')).Append(Conversion.Hex(int.Parse(array3[num7])).PadLeft(2, '0')).ToString()
										.ToUpper();
								}
								item.SWVer1 = array3[num8];
								item.SWVer2 = array3[num9];
								item.UnitAdrs = int.Parse(array3[num2]);
								list.Add(item);
							}
						}
					}
				}
				DateTime dateTime;
				// A combined file parses dates culture by culture, while separate files use the
				// database date format after the head-time adjustment.
				if (!this.isSeparatedFiles)
				{
					// This value is the same constant as the sentinel in ParseCultureDateTime.
					// When there are no transmit/receive rows, ParseCultureDateTime therefore
					// accepts the first culture that parses.
					this.baseTxRxDateTime = new DateTime(2001, 1, 1, 0, 0, 0);
					if (dictionaryData.ContainsKey((string)ba.ms()))
					{
						// The base date comes from the ba.ra() column of the first
						// transmit/receive row, so ParseCultureDateTime prefers the reading whose
						// month and day match it.
						int txRxIndex = Array.IndexOf(dictionaryData[(string)ba.ms()][0], (string)ba.ra());
						this.baseTxRxDateTime = BralefenToolNetDbExtensions.ParseDbDateTime(dictionaryData[(string)ba.ms()][1][txRxIndex]);
					}
					int index = Array.IndexOf(dictionaryData[(string)ba.mg()][0], (string)ba.qz());
					dateTime = this.ParseCultureDateTime(dictionaryData[(string)ba.mg()][1][index], this.baseTxRxDateTime);
				}
				else
				{
					// A failure in the adjustment is only handed to dbManager.cz; the import
					// continues with the unadjusted values.
					try
					{
						this.AdjustWebMonitorDateTime(dictionaryData);
					}
					catch (Exception ex3)
					{
						this.dbManager.cz(ex3);
					}
					int index2 = Array.IndexOf(dictionaryData[(string)ba.mg()][0], (string)ba.qz());
					dateTime = BralefenToolNetDbExtensions.ParseDbDateTime(dictionaryData[(string)ba.mg()][1][index2]);
				}
				// Progress steps used by this overload: 10 after parsing, up to about 90 while
				// transmit/receive rows are stored, then 90, 95 and 100.
				this.ProgressChanged(10, null);
				UnitInfo unitInfo = new UnitInfo(this.dbManager);
				MonTxRxFrame monTxRxFrame = new MonTxRxFrame(this.dbManager);
				MonDspMaster monDspMaster = new MonDspMaster(this.dbManager);
				ErrTxFrame errTxFrame = new ErrTxFrame(this.dbManager);
				ErrDspMaster errDspMaster = new ErrDspMaster(this.dbManager);
				TxRxData txRxData = new TxRxData(this.dbManager, this.txRxDbManager);
				// Delete runs before ImportTxRxData so the rows from this file do not join rows
				// from an earlier import of the same request.
				if (dictionaryData.ContainsKey((string)ba.ms()))
				{
					txRxData.Delete(requestID);
					this.ImportTxRxData(requestID, dateTime, dictionaryData[(string)ba.ms()]);
				}
				// A cancel here returns false after ImportTxRxData has already committed the rows
				// it stored, and before the main tables are touched.
				if (this.IsCancel)
				{
					return false;
				}
				// Cancelling is switched off before the main-table transaction, so that phase runs
				// to the end once started.
				this.CancelAvailableChanged(false);
				this.ProgressChanged(90, null);
				// Each table that is present in the file is cleared for this request or these unit
				// keys and then refilled, and all of it runs inside one scope. An exception before
				// Complete leaves the scope uncompleted.
				using (TransactionScope transactionScope = new TransactionScope())
				{
					using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
					{
						if (dictionaryData.ContainsKey((string)ba.mg()))
						{
							this.Delete(requestID, dbConnection);
							this.InsertRows((string)ba.mg(), dictionaryData[(string)ba.mg()], dbConnection);
						}
						if (dictionaryData.ContainsKey((string)ba.mi()))
						{
							unitInfo.fy(requestID, dbConnection);
							this.InsertRows((string)ba.mi(), dictionaryData[(string)ba.mi()], dbConnection);
						}
						if (dictionaryData.ContainsKey((string)ba.mk()))
						{
							monTxRxFrame.fh(list, dbConnection);
							this.InsertRows((string)ba.mk(), dictionaryData[(string)ba.mk()], dbConnection);
						}
						if (dictionaryData.ContainsKey((string)ba.mm()))
						{
							monDspMaster.eh(list, dbConnection);
							this.InsertRows((string)ba.mm(), dictionaryData[(string)ba.mm()], dbConnection);
						}
						if (dictionaryData.ContainsKey((string)ba.mo()))
						{
							errTxFrame.ef(list, dbConnection);
							this.InsertRows((string)ba.mo(), dictionaryData[(string)ba.mo()], dbConnection);
						}
						if (dictionaryData.ContainsKey((string)ba.mq()))
						{
							errDspMaster.ed(list, dbConnection);
							this.InsertRows((string)ba.mq(), dictionaryData[(string)ba.mq()], dbConnection);
						}
						this.ProgressChanged(95, null);
						transactionScope.Complete();
					}
				}
				// This part runs after the scope has completed, on the per-request connection from
				// TxRxData. A failure here is not undone by that scope; it reaches the catch block
				// instead.
				if (txRxData.CanConnect(requestID))
				{
					using (DbConnection dbConnection = txRxData.Connect(requestID))
					{
						// Per-request tables come from their own file section when one exists.
						// Otherwise each lump unit's rows are copied from the master tables just
						// written, through the TxRxData setters.
						if (dictionaryData.ContainsKey((string)ba.qt()))
						{
							this.InsertRows(MonTxRxFrame.TableName, dictionaryData[(string)ba.qt()], dbConnection);
						}
						else if (dictionaryData.ContainsKey((string)ba.mk()))
						{
							foreach (UnitInfo.UnitKeys item2 in list)
							{
								txRxData.SetMonTxRxFrame(requestID, item2.UnitAdrs, monTxRxFrame.Get(item2.UnitKey, item2.SWVer1, item2.SWVer2));
							}
						}
						if (dictionaryData.ContainsKey((string)ba.qu()))
						{
							this.InsertRows(MonDspMaster.TableName, dictionaryData[(string)ba.qu()], dbConnection);
						}
						else if (dictionaryData.ContainsKey((string)ba.mm()))
						{
							foreach (UnitInfo.UnitKeys item3 in list)
							{
								txRxData.SetMonDspMaster(requestID, item3.UnitAdrs, monDspMaster.Get(item3.UnitKey, item3.SWVer1, item3.SWVer2));
							}
						}
						if (dictionaryData.ContainsKey((string)ba.qw()))
						{
							this.InsertRows(ErrTxFrame.TableName, dictionaryData[(string)ba.qw()], dbConnection);
						}
						else if (dictionaryData.ContainsKey((string)ba.mo()))
						{
							foreach (UnitInfo.UnitKeys item4 in list)
							{
								txRxData.SetErrTxFrame(requestID, item4.UnitAdrs, errTxFrame.Get(item4.UnitKey, item4.SWVer1, item4.SWVer2));
							}
						}
						if (dictionaryData.ContainsKey((string)ba.qx()))
						{
							this.InsertRows(ErrDspMaster.TableName, dictionaryData[(string)ba.qx()], dbConnection);
						}
						else if (dictionaryData.ContainsKey((string)ba.mq()))
						{
							foreach (UnitInfo.UnitKeys item5 in list)
							{
								txRxData.SetErrDspMaster(requestID, item5.UnitAdrs, errDspMaster.Get(item5.UnitKey, item5.SWVer1, item5.SWVer2));
							}
						}
						// Operation-log rows are inserted only when the file carries a table with
						// the operation-log table name.
						if (dictionaryData.ContainsKey(AbsDatabase<OperationLogModel>.TableName))
						{
							this.InsertRows(AbsDatabase<OperationLogModel>.TableName, dictionaryData[AbsDatabase<OperationLogModel>.TableName], dbConnection);
						}
					}
				}
				this.ProgressChanged(100, null);
				flag = true;
			}
			catch (Exception ex5)
			{
				// Cleanup on failure uses a new TxRxData, because the instance above is declared
				// inside the try block.
				new TxRxData(this.dbManager, this.txRxDbManager).Delete(requestID);
				this.dbManager.cz(ex5);
				return false;
			}
			// dbManager.db is called only when the import completed; a cancel returns before this
			// point.
			this.dbManager.db(flag);
			return true;
		}
		private void AdjustWebMonitorDateTime(Dictionary<string, string[][]> importData)
		{
			// Reads the ba.no() column of the first request-list row. The head adjustment runs
			// only when that column equals ba.qs(), the type that Export handles with the
			// operation masters. If the column is absent, IndexOf gives -1 and the indexing
			// throws, which Import catches and passes on.
			string b = importData[(string)ba.mg()][1][Array.IndexOf(importData[(string)ba.mg()][0], (string)ba.no())];
			if (!string.IsNullOrEmpty(b) && b == (string)ba.qs())
			{
				this.AdjustHeadDateTime(importData);
			}
		}
		/// <summary>
		/// Web版のモニタの場合、MaintenanceToolでは緯度経度の表示に答えがあわなかったため、
		/// SDFファイルのHEADデータのタイムゾーンあわせを行う。
		/// </summary>
		/// <param name=" importData ">MtD2ファイルの内容</param>
		private void AdjustHeadDateTime(Dictionary<string, string[][]> importData)
		{
			// Returns when there is no transmit/receive table or it is empty. ReadDataFile only
			// stores tables that have a header and at least one row, so row 1 exists whenever the
			// table exists.
			if (!importData.ContainsKey((string)ba.ms()) || importData[(string)ba.ms()].Length == 0)
			{
				return;
			}
			int index = Array.IndexOf(importData[(string)ba.mg()][0], (string)ba.qz());
			int index2 = Array.IndexOf(importData[(string)ba.mg()][0], (string)ba.pj());
			int index3 = Array.IndexOf(importData[(string)ba.ms()][0], (string)ba.ra());
			DateTime result;
			DateTime result2;
			// Compares the request's start column (ba.qz()) with the first transmit/receive time
			// (ba.ra()). Only a gap of 23 hours or more in either direction triggers the rewrite:
			// a 26-hour gap is corrected, while a 22-hour gap is left as it is.
			if (BralefenToolNetDbExtensions.TryParseBralefenToolDateTime(importData[(string)ba.mg()][1][index], out result) && BralefenToolNetDbExtensions.TryParseBralefenToolDateTime(importData[(string)ba.ms()][1][index3], out result2) && Math.Abs((result - result2).TotalHours) >= 23.0)
			{
				// The start value becomes the first transmit/receive time. When the last row's
				// time parses, it becomes the current transmit time (ba.pj()). The old and new
				// start values are then passed to dbManager.da.
				importData[(string)ba.mg()][1][index] = BralefenToolNetDbExtensions.ToBralefenToolDateTimeString(result2);
				DateTime time;
				if (BralefenToolNetDbExtensions.TryParseBralefenToolDateTime(importData[(string)ba.ms()][importData[(string)ba.ms()].Length - 1][index3], out time))
				{
					importData[(string)ba.mg()][1][index2] = BralefenToolNetDbExtensions.ToBralefenToolDateTimeString(time);
				}
				this.dbManager.da(string.Format((string)ba.rb(), BralefenToolNetDbExtensions.ToBralefenToolDateTimeString(result), BralefenToolNetDbExtensions.ToBralefenToolDateTimeString(result2)));
			}
		}
		/// <summary>リクエスト一覧テーブルへデータを登録する</summary>
		/// <param name=" mtdzfileName ">mtdzファイル</param>
		/// <param name=" directryName ">SDFファイル、ダウンロード情報テーブル1件CSVファイル、連結バージョン情報テーブルCSVファイルを保存しているフォルダ</param>
		/// <returns>成功したら true、失敗したら false</returns>
		public bool Import(string mtdzfileName, string directryName, ref string requestID, ref DateTime startDateTime, bool isFirstMtdz)
		{
			// Imports one mtdz folder of separate files. Each call reads every file into
			// importFileDataInfo, clears the request once per run, and updates or inserts the
			// request-list, unit and master rows on the main database. It then stores
			// transmit/receive rows per identity and fills the per-request tables. startDateTime
			// and requestID are ref parameters, so the first mtdz of a run fixes the start time
			// that later calls reuse.
			this.isSeparatedFiles = true;
			string[] files = Directory.GetFiles(directryName);
			// The operation-log file is read only for the first mtdz of a run; later folders skip
			// it, matching its name without extension and ignoring case.
			files = files.Where((string a) => isFirstMtdz || !Path.GetFileNameWithoutExtension(a).Equals(AbsDatabase<OperationLogModel>.TableName, StringComparison.InvariantCultureIgnoreCase)).ToArray();
			ImportFileDataInfo importFileDataInfo = new ImportFileDataInfo();
			importFileDataInfo.DataInfoList = new List<ImportFileDataInfo.DataInfo>();
			importFileDataInfo.FileName = mtdzfileName;
			this.CancelAvailableChanged(true);
			string[] array = files;
			foreach (string path in array)
			{
				this.ReadImportFile(path, ref importFileDataInfo);
			}
			// Returns false before the try block, so nothing is cleared or written and
			// CancelAvailableChanged stays true.
			if (!this.HasRequiredData(importFileDataInfo))
			{
				return false;
			}
			requestID = importFileDataInfo.RequestID;
			// These flags decide which master tables ClearImportTarget clears and which
			// per-request copies are made from the masters.
			bool hasOperationMaster = importFileDataInfo.DataInfoList.Any((ImportFileDataInfo.DataInfo a) => a.DataName == MonDspMaster.TableName || a.DataName == MonTxRxFrame.TableName);
			bool hasErrorMaster = importFileDataInfo.DataInfoList.Any((ImportFileDataInfo.DataInfo a) => a.DataName == ErrDspMaster.TableName || a.DataName == ErrTxFrame.TableName);
			UnitInfo unitInfo = new UnitInfo(this.dbManager);
			MonTxRxFrame monTxRxFrame = new MonTxRxFrame(this.dbManager);
			TxRxData txRxData = new TxRxData(this.dbManager, this.txRxDbManager);
			MonDspMaster monDspMaster = new MonDspMaster(this.dbManager);
			ErrTxFrame errTxFrame = new ErrTxFrame(this.dbManager);
			ErrDspMaster errDspMaster = new ErrDspMaster(this.dbManager);
			List<UnitInfo.UnitKeys> list = new List<UnitInfo.UnitKeys>();
			if (this.IsCancel)
			{
				return false;
			}
			try
			{
				// HasRequiredData has confirmed that unit rows exist, so dataInfo is not null
				// here. Pattern ba.pi() is stripped from the request-ID column of every unit row
				// before keys are built and rows are inserted.
				ImportFileDataInfo.DataInfo dataInfo = importFileDataInfo.DataInfoList.Find((ImportFileDataInfo.DataInfo a) => a.DataName == (string)ba.mi());
				int columnIndex = Array.IndexOf(dataInfo.DataList[0], (string)ba.me());
				for (int i = 1; i < dataInfo.DataList.Length; i++)
				{
					dataInfo.DataList[i][columnIndex] = Regex.Replace(dataInfo.DataList[i][columnIndex], (string)ba.pi(), "");
				}
				list = this.GetLumpUnitKeys(dataInfo);
				ImportFileDataInfo.DataInfo dataInfo2 = importFileDataInfo.DataInfoList.Find((ImportFileDataInfo.DataInfo a) => a.DataName == (string)ba.mg());
				int index = Array.IndexOf(dataInfo2.DataList[0], (string)ba.qz());
				// The first mtdz of a run stores its own start time in startDateTime. Later ones
				// overwrite the start column in their request-list row with
				// startDateTime.ToString(), which uses the current culture's format.
				DateTime dateTime = BralefenToolNetDbExtensions.ParseDbDateTime(dataInfo2.DataList[1][index]);
				if (startDateTime == DateTime.MinValue)
				{
					startDateTime = dateTime;
				}
				else
				{
					dataInfo2.DataList[1][index] = startDateTime.ToString();
				}
				ImportFileDataInfo.DataInfo dataInfo3 = importFileDataInfo.DataInfoList.Find((ImportFileDataInfo.DataInfo a) => a.DataName == (string)ba.ms());
				// Clears only the first time this request is seen in the run. A later mtdz adds to
				// the rows stored before it.
				if (!this.clearedRequestIds.Contains(requestID))
				{
					this.ClearImportTarget(requestID, list, hasOperationMaster, hasErrorMaster, unitInfo, txRxData, monTxRxFrame, monDspMaster, errTxFrame, errDspMaster);
				}
				this.CancelAvailableChanged(false);
				// This connection has no TransactionScope, so each insert or update stands on its
				// own.
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					this.ImportMonitorInfo(dbConnection, requestID, dataInfo2, startDateTime);
					this.ImportUnitInfo(dbConnection, requestID, unitInfo, dataInfo);
					this.ImportMasterData(dbConnection, unitInfo, monTxRxFrame, monDspMaster, errTxFrame, errDspMaster, importFileDataInfo, list, false);
				}
				// Cancelling is allowed again only for the transmit/receive phase, which checks
				// the flag per row.
				this.CancelAvailableChanged(true);
				this.ImportTxRxData(requestID, startDateTime, dataInfo3.DataList);
				if (txRxData.CanConnect(requestID))
				{
					using (DbConnection dbConnection2 = txRxData.Connect(requestID))
					{
						// Per-request masters are filled only when neither the operation nor the
						// error lump-monitor command exists there yet. Prefixed sections from the
						// files are tried first, and copies from the main masters are made only if
						// the command is still absent afterwards.
						if (!txRxData.IsOperationLumpMonitorCommandExist(dbConnection2) && !txRxData.IsPreErrorLumpMonitorCommandExist(dbConnection2))
						{
							this.ImportMasterData(dbConnection2, unitInfo, monTxRxFrame, monDspMaster, errTxFrame, errDspMaster, importFileDataInfo, list, true);
							if (hasOperationMaster && !txRxData.IsOperationLumpMonitorCommandExist(dbConnection2))
							{
								foreach (UnitInfo.UnitKeys item in list)
								{
									txRxData.SetMonTxRxFrame(requestID, item.UnitAdrs, monTxRxFrame.Get(item.UnitKey, item.SWVer1, item.SWVer2));
									txRxData.SetMonDspMaster(requestID, item.UnitAdrs, monDspMaster.Get(item.UnitKey, item.SWVer1, item.SWVer2));
								}
							}
							if (hasErrorMaster && !txRxData.IsPreErrorLumpMonitorCommandExist(dbConnection2))
							{
								foreach (UnitInfo.UnitKeys item2 in list)
								{
									txRxData.SetErrTxFrame(requestID, item2.UnitAdrs, errTxFrame.Get(item2.UnitKey, item2.SWVer1, item2.SWVer2));
									txRxData.SetErrDspMaster(requestID, item2.UnitAdrs, errDspMaster.Get(item2.UnitKey, item2.SWVer1, item2.SWVer2));
								}
							}
						}
						// The operation-log rows go into the per-request store, so they are
						// imported only when CanConnect succeeds.
						ImportFileDataInfo.DataInfo dataInfo4 = importFileDataInfo.DataInfoList.Find((ImportFileDataInfo.DataInfo a) => a.DataName == AbsDatabase<OperationLogModel>.TableName);
						if (dataInfo4 != null)
						{
							this.InsertRows(AbsDatabase<OperationLogModel>.TableName, dataInfo4.DataList, dbConnection2);
						}
					}
				}
				// A cancel returns false with the rows already written kept in place.
				if (this.IsCancel)
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				// On failure every row of this request is cleared again, including rows from
				// earlier mtdz folders of the same run.
				this.ClearImportTarget(requestID, list, hasOperationMaster, hasErrorMaster, unitInfo, txRxData, monTxRxFrame, monDspMaster, errTxFrame, errDspMaster);
				this.dbManager.cz(ex);
				return false;
			}
			this.dbManager.db(true);
			return true;
		}
		/// <summary>リクエスト一覧テーブルから対象のデータをファイルに出力する</summary>
		/// <param name=" requestID ">リクエスト一覧テーブルの主キー</param>
		/// <returns>成功したら true、失敗したら false</returns>
		public bool Export(string requestID, int id, string directryName, DateTime fromTime, DateTime toTime, bool saveOperationLog = true)
		{
			// Builds every file's text in memory first, keyed by file base name, and writes
			// nothing until all of it is ready, so a failure part-way returns false without
			// writing any file. Main tables are read on val, and per-request data is read through
			// TxRxData. A non-zero id is appended through ba.qd() to the exported request ID and
			// monitor name. Which master tables are written depends on MoniType; any other type
			// exports only the request-info, request-list and unit files.
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			UnitInfo unitInfo = new UnitInfo(this.dbManager);
			MonTxRxFrame monTxRxFrame = new MonTxRxFrame(this.dbManager);
			MonDspMaster monDspMaster = new MonDspMaster(this.dbManager);
			ErrTxFrame errTxFrame = new ErrTxFrame(this.dbManager);
			ErrDspMaster errDspMaster = new ErrDspMaster(this.dbManager);
			TxRxData txRxData = new TxRxData(this.dbManager, this.txRxDbManager);
			int num = 0;
			int num2 = 0;
			try
			{
				using (DbConnection val = this.dbManager.cz(JournalMode.Memory))
				{
					// Get opens its own connection. A request with no row yields null, and the
					// MonitorName access then throws, which the catch block turns into false.
					MonitorInfoModel monitorInfoModel = this.Get(requestID);
					// The record count written into the request-list file is max − min + 1. For
					// example, record numbers 101 to 250 within the range give 150.
					num = txRxData.GetMinRecordNumber(requestID, fromTime, toTime);
					num2 = txRxData.GetMaxRecordNumber(requestID, fromTime, toTime);
					// The version is written as 4.0, the same value ReadRequestInfoFile assumes
					// when the line is absent.
					dictionary.Add(this.requestInfoFileName, this.MakeRequestInfoString(requestID, id, 4.0));
					// The list returned here supplies the unit keys for every master export below.
					List<UnitInfo.UnitKeys> list = unitInfo.fy(requestID);
					this.ProgressChanged(10, null);
					dictionary.Add((string)ba.mg(), this.MakeExportString(requestID, monitorInfoModel.MonitorName, id, fromTime, toTime, num2 - num + 1, val));
					this.ProgressChanged(20, null);
					dictionary.Add((string)ba.mi(), unitInfo.fy(requestID, id, val));
					this.ProgressChanged(30, null);
					// For the ba.qs() type, operation masters and the operation log are written;
					// for the ba.qv() type, the error masters are written. Per-request copies go
					// under the ba.qt(), qu(), qw() and qx() names when TxRxData reports them, and
					// main-table copies go under the ba.mk(), mm(), mo() and mq() names when
					// non-empty. These are the same names the first Import overload reads back.
					if (monitorInfoModel.MoniType == (string)ba.qs())
					{
						string value;
						if (txRxData.MakeExportTxRxFrameString(requestID, list, out value))
						{
							dictionary.Add((string)ba.qt(), value);
						}
						value = monTxRxFrame.lt(list, val);
						if (value != "")
						{
							dictionary.Add((string)ba.mk(), value);
						}
						this.ProgressChanged(40, null);
						string value2;
						if (txRxData.MakeExportMonDspMasterString(requestID, list, out value2))
						{
							dictionary.Add((string)ba.qu(), value2);
						}
						value2 = monDspMaster.lr(list, val);
						if (value2 != "")
						{
							dictionary.Add((string)ba.mm(), value2);
						}
						this.ProgressChanged(50, null);
						dictionary.Add((string)ba.ms(), txRxData.ft(requestID, monitorInfoModel.StartDateTime, fromTime, toTime));
						this.ProgressChanged(80, null);
						string value3;
						// With saveOperationLog false, the operation-log file is not produced at
						// all.
						if (saveOperationLog && txRxData.MakeExportOperationLogString(requestID, out value3))
						{
							dictionary.Add(AbsDatabase<OperationLogModel>.TableName, value3);
						}
						this.ProgressChanged(90, null);
					}
					else if (monitorInfoModel.MoniType == (string)ba.qv())
					{
						string value4;
						if (txRxData.MakeExportErrTxFrameString(requestID, list, out value4))
						{
							dictionary.Add((string)ba.qw(), value4);
						}
						value4 = errTxFrame.lq(list, val);
						if (value4 != "")
						{
							dictionary.Add((string)ba.mo(), value4);
						}
						this.ProgressChanged(40, null);
						string value5;
						if (txRxData.MakeExportErrDspMasterString(requestID, list, out value5))
						{
							dictionary.Add((string)ba.qx(), value5);
						}
						value5 = errDspMaster.lp(list, val);
						if (value5 != "")
						{
							dictionary.Add((string)ba.mq(), value5);
						}
						this.ProgressChanged(50, null);
						dictionary.Add((string)ba.ms(), txRxData.ft(requestID, monitorInfoModel.StartDateTime, fromTime, toTime));
						this.ProgressChanged(80, null);
					}
				}
				// Each entry becomes one file, written with fileEncoding. FileMode.Create replaces
				// any existing file of the same name.
				foreach (KeyValuePair<string, string> keyValuePair in dictionary)
				{
					// The path is built by plain concatenation, with ba.qy() between the folder
					// and the table name and then the data extension.
					string path = string.Concat(directryName, (string)ba.qy(), keyValuePair.Key, this.dataFileExtension);
					using (StreamWriter val2 = new StreamWriter(File.Open(path, FileMode.Create), this.fileEncoding))
					{
						val2.Write(keyValuePair.Value);
					}
				}
				this.ProgressChanged(100, null);
				return true;
			}
			catch (Exception ex)
			{
				this.dbManager.cz(ex);
				return false;
			}
		}
		/// <summary>外部からのCancel操作を受ける</summary>
		/// <param name=" isCancel ">Cancel状態</param>
		public void SetCancel(bool isCancel)
		{
			// Only sets the flag; each running loop notices it at its next check.
			this.IsCancel = isCancel;
		}
		/// <summary>BralefenID を2つに制限した値をDBにセットする。<para>新しいMntIDは後ろに。</para></summary>
		/// <param name=" requestID ">リクエスト一覧テーブルの主キー</param>
		/// <param name=" bralefenID ">どこかで取得してきた新しいMntID</param>
		public void UpdateBralefenID(string requestID, string bralefenID)
		{
			// Reads the stored value and writes the new one on the same connection without a
			// transaction. Exceptions from GetBralefenID propagate, while SetBralefenID reports
			// failure only by returning 0.
			using (DbConnection val = this.dbManager.cz(JournalMode.Memory))
			{
				string val2;
				// Keeps only the first space-separated piece of the stored value. For example, a
				// stored "P Q R" with new "N" becomes "P" + ba.qr() + "N". A null or blank stored
				// value leaves just the new ID.
				string[] array = (this.GetBralefenID(val, requestID) ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (array.Length < 1)
				{
					val2 = bralefenID;
				}
				else
				{
					val2 = string.Concat(array[0], (string)ba.qr(), bralefenID);
				}
				this.SetBralefenID(val, requestID, val2);
			}
		}
		public string GetBralefenID(DbConnection con, string requestID)
		{
			// Returns the first column of the first row. The as cast yields null for any value
			// that is not a string, and null is also returned when there is no row. Exceptions are
			// not caught here.
			string text = (string)ba.qq();
			DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.qc(), requestID)};
			using (DbDataReader val = this.dbManager.lo(text, array, con))
			{
				if (val != null && val.Read())
				{
					object[] array2 = new object[val.FieldCount];
					val.GetValues(array2);
					this.dbManager.cz(array2);
					return array2[0] as string;
				}
			}
			return null;
		}
		public int SetBralefenID(DbConnection con, string requestID, string val)
		{
			// Returns the affected count, or 0 after the exception is handed to dbManager.cz, so a
			// failure cannot be told apart from an absent row.
			try
			{
				string text = (string)ba.qo();
				DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.qp(), val), this.dbManager.cz((string)ba.qc(), requestID)};
				return this.dbManager.cz(text, array, con);
			}
			catch (Exception ex)
			{
				this.dbManager.cz(ex);
				return 0;
			}
		}
		/// <summary>リクエスト一覧テーブルから対象のデータを削除する</summary>
		/// <param name=" requestID ">削除するリクエスト一覧テーブルの主キー</param>
		/// <param name=" con ">コネクション</param>
		/// <returns>影響を受けた行数。にエラーの場合は(-1)</returns>
		internal int Delete(string requestID, DbConnection con)
		{
			// Runs on the caller's connection with no scope of its own, so callers that need
			// atomicity wrap it. Import and ClearImportTarget call it inside their
			// TransactionScope. Unlike the public Delete, it never calls dbManager.db.
			int num = 0;
			try
			{
				string text = (string)ba.qn();
				DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.qc(), requestID)};
				num += this.dbManager.cz(text, array, con);
				return num;
			}
			catch (Exception ex)
			{
				this.dbManager.cz(ex);
				return -1;
			}
		}
		internal static string MakeHeaderString(DbDataReader reader)
		{
			// Builds one line of column names from the reader's metadata without calling Read, so
			// MakeDataString can follow on the same reader. Each name sits between ba.mt() and
			// ba.qm(). ReadDataFile recognises such a line by its first character and strips one
			// character from each end of every field.
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < reader.FieldCount; i++)
			{
				stringBuilder.Append(string.Concat((string)ba.mt(), reader.GetName(i), (string)ba.qm()));
				// ba.ql() separates fields and ba.qk() ends the line; MakeDataString uses the same
				// separators between values.
				stringBuilder.Append((string)(i < reader.FieldCount - 1 ? ba.ql() : ba.qk()));
			}
			return stringBuilder.ToString();
		}
		internal static string MakeDataString(DbDataReader reader)
		{
			// Reads every remaining row to the end of the reader. A NULL column becomes an empty
			// field, and values are written as Convert.ToString gives them, without quoting or
			// escaping.
			StringBuilder stringBuilder = new StringBuilder();
			while (reader != null && reader.Read())
			{
				for (int i = 0; i < reader.FieldCount; i++)
				{
					if (!reader.IsDBNull(i))
					{
						stringBuilder.Append(Convert.ToString(reader.GetValue(i)));
					}
					stringBuilder.Append((string)(i < reader.FieldCount - 1 ? ba.ql() : ba.qk()));
				}
			}
			return stringBuilder.ToString();
		}
		// The table classes read the header and rows of an export under these names.
		internal static string getFieldNames(DbDataReader reader) => MakeHeaderString(reader);

		internal static string getValueS(DbDataReader reader) => MakeDataString(reader);

		internal static string CreateTitleFrame(DbDataReader reader) => MakeHeaderString(reader);

		internal static string CreateFrame(DbDataReader reader) => MakeDataString(reader);

		internal static string MakeRestString(DbDataReader reader) => MakeDataString(reader);

		/// <summary>
		/// First and second column of the first row (UnitInfo.GetConnectInfo reads the smallest
		/// and largest row number this way); empty when there is no row or the value is NULL.
		/// </summary>
		internal static string GetMinSectionNo(DbDataReader reader)
		{
			// Advances the reader by one row. GetMaxSectionNo must therefore be called after this,
			// on the same reader, and it reads that same row.
			if (!reader.Read() || reader.IsDBNull(0))
			{
				return "";
			}
			return Convert.ToString(reader.GetValue(0));
		}

		internal static string GetMaxSectionNo(DbDataReader reader)
		{
			// Does not call Read. It returns empty text when the row has fewer than two columns or
			// its second column is NULL.
			return reader.FieldCount > 1 && !reader.IsDBNull(1) ? Convert.ToString(reader.GetValue(1)) : "";
		}
		internal string MakeExportString(string requestID, string monitorName, int id, DateTime fromTime, DateTime toTime, int recordCount, DbConnection con)
		{
			// A non-zero id is appended with format ba.qd() to both the request ID and the monitor
			// name; with id 0 they are used unchanged.
			string text = requestID + ((id == 0) ? "" : id.ToString((string)ba.qd()));
			string text2 = monitorName + ((id == 0) ? "" : id.ToString((string)ba.qd()));
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append((string)ba.qe());
			// Single quotes are doubled because both values are placed inside the query text; for
			// example, A'B becomes A''B. The request ID is also bound separately as a parameter.
			stringBuilder.Append(text.Replace("'", "''"));
			stringBuilder.Append((string)ba.qf());
			stringBuilder.Append(text2.Replace("'", "''"));
			stringBuilder.Append((string)ba.qg());
			stringBuilder.Append(BralefenToolNetDbExtensions.ToBralefenToolDateTimeString(fromTime));
			stringBuilder.Append((string)ba.qh());
			stringBuilder.Append(BralefenToolNetDbExtensions.ToBralefenToolDateTimeString(toTime));
			stringBuilder.Append((string)ba.qi());
			// The two dates use the tool's date-time format, and the record count is inserted as
			// plain digits.
			stringBuilder.Append(recordCount.ToString());
			stringBuilder.Append((string)ba.qj());
			string text3 = stringBuilder.ToString();
			DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.qc(), requestID)};
			using (DbDataReader val = this.dbManager.lo(text3, array, con))
			{
				// The result is the header line followed by all data lines, or empty text when the
				// reader is null.
				if (val != null)
				{
					string text4 = MakeHeaderString(val);
					string text5 = MakeDataString(val);
					return text4 + text5;
				}
				return "";
			}
		}
		private int UpdateImportDateTime(string requestID, MonitorInfoModel model, DbConnection con)
		{
			// Sets start time, current transmit time and record number of the request row on the
			// given connection, with no transaction of its own. The statement text is five pieces
			// joined by line breaks. The method returns the affected count, or -1 after handing
			// the exception to dbManager.cz.
			int num = 0;
			bool flag = false;
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendLine((string)ba.pu());
				stringBuilder.AppendLine((string)ba.pv());
				stringBuilder.AppendLine((string)ba.pw());
				stringBuilder.AppendLine((string)ba.px());
				stringBuilder.AppendLine((string)ba.py());
				DbParameter[] array = new DbParameter[]{this.dbManager.cz((string)ba.pz(), model.StartDateTime), this.dbManager.cz((string)ba.qa(), model.CurTxDateTime), this.dbManager.cz((string)ba.qb(), model.CurMoniRecordNo), this.dbManager.cz((string)ba.qc(), requestID)};
				num += this.dbManager.cz(stringBuilder.ToString(), array, con);
				flag = true;
			}
			catch (Exception ex)
			{
				this.dbManager.cz(ex);
				return -1;
			}
			// Reached only when the update did not throw, so flag is always true here.
			this.dbManager.db(flag);
			return num;
		}
		private void ReadImportFile(string path, ref ImportFileDataInfo importFileDataInfo)
		{
			// A request-info file yields the request ID with ba.pi() matches removed. A data file
			// is kept only when ReadDataFile stored it under its own base name, which requires a
			// header and at least one row. Any other file is ignored here, unlike in the first
			// Import overload.
			double num = 0.0;
			if (Path.GetFileNameWithoutExtension(path) == this.requestInfoFileName)
			{
				string requestID;
				this.ReadRequestInfoFile(path, out requestID, out num);
				importFileDataInfo.RequestID = Regex.Replace(requestID, (string)ba.pi(), "");
				return;
			}
			if (Path.GetExtension(path) == this.dataFileExtension)
			{
				Dictionary<string, string[][]> dictionaryData = new Dictionary<string, string[][]>();
				this.ReadDataFile(path, ref dictionaryData);
				string dataName = Path.GetFileNameWithoutExtension(path);
				if (!dictionaryData.ContainsKey(dataName))
				{
					return;
				}
				ImportFileDataInfo.DataInfo dataInfo = new ImportFileDataInfo.DataInfo();
				dataInfo.DataName = dataName;
				dataInfo.DataList = dictionaryData[dataName];
				importFileDataInfo.DataInfoList.Add(dataInfo);
			}
		}
		private bool HasRequiredData(ImportFileDataInfo importFileDataInfo)
		{
			// Needs a non-empty request ID and tables named ba.mg(), ba.ms() and ba.mi(). A count
			// below three means at least one of them is absent, and the mtdz import is refused.
			if (string.IsNullOrEmpty(importFileDataInfo.RequestID))
			{
				return false;
			}
			if (importFileDataInfo.DataInfoList.FindAll((ImportFileDataInfo.DataInfo b) => b.DataName == (string)ba.mg() || b.DataName == (string)ba.ms() || b.DataName == (string)ba.mi()).Count < 3)
			{
				return false;
			}
			return true;
		}
		private List<UnitInfo.UnitKeys> GetLumpUnitKeys(ImportFileDataInfo.DataInfo dataInfo)
		{
			// Uses the same key building as the loop in the first Import overload, but it also
			// requires the request-ID column (ba.me()) and strips ba.pi() matches from it in
			// place. Returns an empty list when any of the nine checked columns is absent.
			// int.Parse throws on non-numeric key columns.
			List<UnitInfo.UnitKeys> list = new List<UnitInfo.UnitKeys>();
			string[] array = dataInfo.DataList[0];
			int num = Array.IndexOf(array, (string)ba.me());
			int num2 = Array.IndexOf(array, (string)ba.pl());
			int num3 = Array.IndexOf(array, (string)ba.ns());
			int num4 = Array.IndexOf(array, (string)ba.pm());
			int num5 = Array.IndexOf(array, (string)ba.pn());
			int num6 = Array.IndexOf(array, (string)ba.po());
			int num7 = Array.IndexOf(array, (string)ba.pp());
			int num8 = Array.IndexOf(array, (string)ba.pq());
			int num9 = Array.IndexOf(array, (string)ba.pr());
			int num10 = Array.IndexOf(array, (string)ba.ps());
			if (!this.AreAllColumnsFound(num, num3, num4, num5, num6, num7, num8, num9, num10))
			{
				return list;
			}
			for (int i = 1; i < dataInfo.DataList.Length; i++)
			{
				string[] array2 = dataInfo.DataList[i];
				array2[num] = Regex.Replace(array2[num], (string)ba.pi(), "");
				short unitType;
				short.TryParse(array2[num10], out unitType);
				if (UnitInfoModel.IsLumpMonitor(unitType))
				{
					UnitInfo.UnitKeys item = new UnitInfo.UnitKeys();
					// For values above 255 the key comes from format ba.pt(); otherwise the hex
					// form below is used.
					if (int.Parse(array2[num7]) > 255)
					{
						item.UnitKey = string.Format((string)ba.pt(), int.Parse(array2[num3]), int.Parse(array2[num4]), int.Parse(array2[num5]), int.Parse(array2[num6]), int.Parse(array2[num7]));
					}
					else
					{
						// Same layout as in Import: for example, 10, 3, 2, 5 and 17 give
						// "0A032511".
						item.UnitKey = new StringBuilder().Append(Conversion.Hex(int.Parse(array2[num3])).PadLeft(2, '0')).Append(Conversion.Hex(int.Parse(array2[num4])).PadLeft(2, '0')).Append(Conversion.Hex(int.Parse(array2[num5])).PadLeft(1, '0')).Append(Conversions.ToString(int.Parse(array2[num6])).PadLeft(1, '0')).Append(Conversion.Hex(int.Parse(array2[num7])).PadLeft(2, '0')).ToString()
							.ToUpper();
					}
					item.SWVer1 = array2[num8];
					item.SWVer2 = array2[num9];
					item.UnitAdrs = int.Parse(array2[num2]);
					list.Add(item);
				}
			}
			return list;
		}
		private bool AreAllColumnsFound(int index1, int index2, int index3, int index4, int index5, int index6, int index7, int index8, int index9)
		{
			// True only when every index is zero or more, that is, when Array.IndexOf found every
			// column.
			if (index1 <= -1 || index2 <= -1 || index3 <= -1 || index4 <= -1 || index5 <= -1 || index6 <= -1 || index7 <= -1 || index8 <= -1 || index9 <= -1)
			{
				return false;
			}
			return true;
		}
		private void ClearImportTarget(string requestID, List<UnitInfo.UnitKeys> unitKeys, bool clearOperationMaster, bool clearErrorMaster, UnitInfo unitInfo, TxRxData txRxData, MonTxRxFrame monTxRxFrame, MonDspMaster monDspMaster, ErrTxFrame errTxFrame, ErrDspMaster errDspMaster)
		{
			// Clears the request-list row, the unit rows, the TxRxData store and, when asked, the
			// operation or error masters of the given unit keys, all inside one TransactionScope.
			// txRxData.Delete is called without this connection. The request is recorded as
			// cleared before Complete, so the mtdz import does not clear it again in the same run.
			using (TransactionScope transactionScope = new TransactionScope())
			{
				using (DbConnection dbConnection = this.dbManager.cz(JournalMode.Memory))
				{
					this.Delete(requestID, dbConnection);
					unitInfo.fy(requestID, dbConnection);
					txRxData.Delete(requestID);
					if (clearOperationMaster)
					{
						monTxRxFrame.fh(unitKeys, dbConnection);
						monDspMaster.eh(unitKeys, dbConnection);
					}
					if (clearErrorMaster)
					{
						errTxFrame.ef(unitKeys, dbConnection);
						errDspMaster.ed(unitKeys, dbConnection);
					}
					this.clearedRequestIds.Add(requestID);
				}
				transactionScope.Complete();
			}
		}
		private void ImportMonitorInfo(DbConnection con, string requestID, ImportFileDataInfo.DataInfo dataInfo, DateTime startDateTime)
		{
			// With no existing row, the request-list table from the file is inserted after ba.pi()
			// matches are stripped from its ba.me() and ba.mw() columns. With an existing row,
			// only the start time, current transmit time and record number are updated.
			string[] array = dataInfo.DataList[0];
			MonitorInfoModel monitorInfoModel = this.Get(requestID, con);
			if (monitorInfoModel == null)
			{
				int index = Array.IndexOf(array, (string)ba.me());
				dataInfo.DataList[1][index] = Regex.Replace(dataInfo.DataList[1][index], (string)ba.pi(), "");
				index = Array.IndexOf(array, (string)ba.mw());
				dataInfo.DataList[1][index] = Regex.Replace(dataInfo.DataList[1][index], (string)ba.pi(), "");
				this.InsertRows((string)ba.mg(), dataInfo.DataList, con);
				return;
			}
			monitorInfoModel.StartDateTime = startDateTime;
			int txIndex = Array.IndexOf(array, (string)ba.pj());
			monitorInfoModel.CurTxDateTime = BralefenToolNetDbExtensions.ParseDbDateTime(dataInfo.DataList[1][txIndex]);
			int recordIndex = Array.IndexOf(array, (string)ba.pk());
			int num = int.Parse(dataInfo.DataList[1][recordIndex]);
			// Record counts add up across mtdz files. For example, a stored 500 plus 120 in this
			// file gives 620.
			monitorInfoModel.CurMoniRecordNo += num;
			this.UpdateImportDateTime(requestID, monitorInfoModel, con);
		}
		private void ImportUnitInfo(DbConnection con, string requestID, UnitInfo unitInfo, ImportFileDataInfo.DataInfo dataInfo)
		{
			// Unit rows are inserted only when the request has none, so later mtdz files of the
			// same request keep the units from the first one.
			if (unitInfo.Get(requestID, con).Count <= 0)
			{
				this.InsertRows((string)ba.mi(), dataInfo.DataList, con);
			}
		}
		private void ImportMasterData(DbConnection con, UnitInfo unitInfo, MonTxRxFrame monTxRxFrame, MonDspMaster monDspMaster, ErrTxFrame errTxFrame, ErrDspMaster errDspMaster, ImportFileDataInfo importFileDataInfo, List<UnitInfo.UnitKeys> unitKeys, bool isTxRxData)
		{
			// Fills the four master tables on con, but only for tables that are present in the
			// files and have no rows yet for any of the unit keys. With isTxRxData, the data is
			// looked up under names prefixed by ba.ph() but inserted under the unprefixed table
			// names on the per-request connection.
			string str = "";
			if (isTxRxData)
			{
				str = (string)ba.ph();
			}
			// With no lump-monitor units nothing is inserted, even when the files carry master
			// rows.
			if (unitKeys.Count <= 0)
			{
				return;
			}
			ImportFileDataInfo.DataInfo dataInfo = importFileDataInfo.DataInfoList.Find((ImportFileDataInfo.DataInfo data) => data.DataName == str + (string)ba.mk());
			ImportFileDataInfo.DataInfo dataInfo2 = importFileDataInfo.DataInfoList.Find((ImportFileDataInfo.DataInfo data) => data.DataName == str + (string)ba.mm());
			ImportFileDataInfo.DataInfo dataInfo3 = importFileDataInfo.DataInfoList.Find((ImportFileDataInfo.DataInfo data) => data.DataName == str + (string)ba.mo());
			ImportFileDataInfo.DataInfo dataInfo4 = importFileDataInfo.DataInfoList.Find((ImportFileDataInfo.DataInfo data) => data.DataName == str + (string)ba.mq());
			List<MonTxRxFrameModel> list = new List<MonTxRxFrameModel>();
			List<MonDspMasterModel> list2 = new List<MonDspMasterModel>();
			List<ErrTxFrameModel> list3 = new List<ErrTxFrameModel>();
			List<ErrDspMasterModel> list4 = new List<ErrDspMasterModel>();
			foreach (UnitInfo.UnitKeys item in unitKeys)
			{
				if (dataInfo != null)
				{
					list.AddRange(monTxRxFrame.Get(item.UnitKey, item.SWVer1, item.SWVer2, con));
				}
				if (dataInfo2 != null)
				{
					list2.AddRange(monDspMaster.Get(item.UnitKey, item.SWVer1, item.SWVer2, con));
				}
				if (dataInfo3 != null)
				{
					list3.AddRange(errTxFrame.Get(item.UnitKey, item.SWVer1, item.SWVer2, con));
				}
				if (dataInfo4 != null)
				{
					list4.AddRange(errDspMaster.Get(item.UnitKey, item.SWVer1, item.SWVer2, con));
				}
			}
			// One existing row for any unit is enough to skip inserting the whole table.
			if (dataInfo != null && list.Count <= 0)
			{
				this.InsertRows((string)ba.mk(), dataInfo.DataList, con);
			}
			if (dataInfo2 != null && list2.Count <= 0)
			{
				this.InsertRows((string)ba.mm(), dataInfo2.DataList, con);
			}
			if (dataInfo3 != null && list3.Count <= 0)
			{
				this.InsertRows((string)ba.mo(), dataInfo3.DataList, con);
			}
			if (dataInfo4 != null && list4.Count <= 0)
			{
				this.InsertRows((string)ba.mq(), dataInfo4.DataList, con);
			}
		}
		private DateTime ParseCultureDateTime(string value, DateTime baseDateTime)
		{
			// Tries each listed culture and then the invariant culture, and keeps the first
			// reading that matches. When baseDateTime differs from the sentinel time, the reading
			// must also have the same month and day as baseDateTime. For example, with a base of
			// month 4, day 3, a reading of month 3, day 4 is rejected, and a later culture that
			// reads month 4, day 3 is kept.
			DateTime time = new DateTime(2001, 1, 1, 0, 0, 0);
			DateTime result = new DateTime(2001, 1, 1, 0, 0, 0);
			bool flag = false;
			CultureInfo[] array = new CultureInfo[]
			{
				CultureInfo.GetCultureInfo((string)ba.nv()),
				CultureInfo.GetCultureInfo((string)ba.nw()),
				CultureInfo.GetCultureInfo((string)ba.nx()),
				CultureInfo.GetCultureInfo((string)ba.ny()),
				CultureInfo.GetCultureInfo((string)ba.nz()),
				CultureInfo.GetCultureInfo((string)ba.oa()),
				CultureInfo.GetCultureInfo((string)ba.ob()),
				CultureInfo.GetCultureInfo((string)ba.oc()),
				CultureInfo.GetCultureInfo((string)ba.od()),
				CultureInfo.GetCultureInfo((string)ba.oe()),
				CultureInfo.GetCultureInfo((string)ba.of()),
				CultureInfo.GetCultureInfo((string)ba.og()),
				CultureInfo.GetCultureInfo((string)ba.oh()),
				CultureInfo.GetCultureInfo((string)ba.oi()),
				CultureInfo.GetCultureInfo((string)ba.oj()),
				CultureInfo.GetCultureInfo((string)ba.ok()),
				CultureInfo.GetCultureInfo((string)ba.ol()),
				CultureInfo.GetCultureInfo((string)ba.om()),
				CultureInfo.GetCultureInfo((string)ba.oo()),
				CultureInfo.GetCultureInfo((string)ba.op()),
				CultureInfo.GetCultureInfo((string)ba.oq()),
				CultureInfo.GetCultureInfo((string)ba.os()),
				CultureInfo.GetCultureInfo((string)ba.ot()),
				CultureInfo.GetCultureInfo((string)ba.ou()),
				CultureInfo.GetCultureInfo((string)ba.ov()),
				CultureInfo.GetCultureInfo((string)ba.ow()),
				CultureInfo.GetCultureInfo((string)ba.ox()),
				CultureInfo.GetCultureInfo((string)ba.oy()),
				CultureInfo.InvariantCulture
			};
			foreach (CultureInfo cultureInfo in array)
			{
				flag = DateTime.TryParse(value, cultureInfo, DateTimeStyles.None, out result);
				if (flag)
				{
					// When baseDateTime equals the sentinel, the first successful parse wins.
					if (baseDateTime.CompareTo(time) == 0 || (result.Month == baseDateTime.Month && result.Day == baseDateTime.Day))
					{
						break;
					}
					flag = false;
				}
			}
			// When no culture reading matches, the regex from ba.oz() with its named groups
			// rebuilds the date-time. If that also fails, a FormatException reaches the caller.
			if (!flag)
			{
				Match match = Regex.Match(value, (string)ba.oz(), RegexOptions.None);
				if (match.Success)
				{
					result = new DateTime(int.Parse(match.Groups[(string)ba.pa()].Value), int.Parse(match.Groups[(string)ba.pb()].Value), int.Parse(match.Groups[(string)ba.pc()].Value), int.Parse(match.Groups[(string)ba.pd()].Value), int.Parse(match.Groups[(string)ba.pe()].Value), int.Parse(match.Groups[(string)ba.pf()].Value));
				}
				else
				{
					FormatException ex = new FormatException((string)ba.pg());
					throw ex;
				}
			}
			return result;
		}
		private void ReadRequestInfoFile(string path, out string requestID, out double version)
		{
			// Defaults are an empty request ID and version 4.0. Every line whose start matches a
			// key overwrites the earlier value, so the last matching line wins.
			requestID = "";
			version = 4.0;
			using (StreamReader val = new StreamReader(path, this.fileEncoding))
			{
				string text;
				while ((text = val.ReadLine()) != null)
				{
					if (text.Length > this.versionKey.Length && text.Substring(0, this.versionKey.Length) == this.versionKey)
					{
						// The value is read from a fixed character offset of 13 for the version
						// and 10 for the ID, not from the key length. A failed double.TryParse
						// sets version to 0.
						double.TryParse(text.Substring(13), out version);
					}
					else if (text.Length > this.requestIdKey.Length && text.Substring(0, this.requestIdKey.Length) == this.requestIdKey)
					{
						requestID = text.Substring(10);
					}
				}
			}
		}
		private void ReadDataFile(string path, ref Dictionary<string, string[][]> importData)
		{
			// The first line that starts with ba.mt() and is longer than two characters becomes
			// the header, and later such lines are ignored. Lines before the header are dropped,
			// and every other line becomes a tab-split row. The table is stored under the file's
			// base name only when it has a header and at least one row.
			using (StreamReader val = new StreamReader(path, this.fileEncoding))
			{
				List<string[]> list = new List<string[]>();
				string text;
				while ((text = val.ReadLine()) != null)
				{
					if (text.Length > 2 && text.Substring(0, 1) == (string)ba.mt())
					{
						if (list.Count == 0)
						{
							string[] array = text.Split(new char[1]
							{
								'\t'
							});
							for (int i = 0; i < array.Length; i++)
							{
								// Removes one character from each end of every header field, so
								// each field must be at least two characters long.
								array[i] = array[i].Substring(1, array[i].Length - 2);
							}
							list.Add(array);
						}
					}
					else if (list.Count >= 1)
					{
						string[] item = text.Split(new char[1]
						{
							'\t'
						});
						list.Add(item);
					}
				}
				if (list.Count >= 2)
				{
					string[][] array2 = new string[list.Count][];
					list.CopyTo(array2);
					importData.Add(Path.GetFileNameWithoutExtension(path), array2);
				}
			}
		}
		private void ReadMtd2File(string path, out string requestID, ref Dictionary<string, string[][]> importData)
		{
			requestID = "";
			// importData is replaced with a new dictionary, so anything the caller put into it
			// beforehand is discarded.
			importData = new Dictionary<string, string[][]>();
			List<string[]> list = new List<string[]>();
			List<int> list2 = new List<int>();
			string str = "";
			int num = 1;
			using (StreamReader val = new StreamReader(path, Encoding.GetEncoding((string)ba.з())))
			{
				int num2 = 0;
				string text;
				while ((text = val.ReadLine()) != null)
				{
					if (this.IsCancel)
					{
						return;
					}
					num2++;
					if (num2 == 1 && text.Length > 12 && text.Substring(0, 12) == (string)ba.md())
					{
						int.TryParse(text.Substring(13), out num);
						continue;
					}
					if ((num2 == 1 || num2 == 2) && text.Length > 9 && text.Substring(0, 9) == (string)ba.me())
					{
						requestID = text.Substring(10);
						continue;
					}
					// Each marker selects the table key and drops rows not yet stored. A section
					// whose rows are not followed by a blank line before the next marker is
					// therefore lost.
					if (text == (string)ba.mf())
					{
						str = (string)ba.mg();
						list.Clear();
					}
					else if (text == (string)ba.mh())
					{
						str = (string)ba.mi();
						list.Clear();
					}
					else if (text == (string)ba.mj())
					{
						str = (string)ba.mk();
						list.Clear();
					}
					else if (text == (string)ba.ml())
					{
						str = (string)ba.mm();
						list.Clear();
					}
					else if (text == (string)ba.mn())
					{
						str = (string)ba.mo();
						list.Clear();
					}
					else if (text == (string)ba.mp())
					{
						str = (string)ba.mq();
						list.Clear();
					}
					else if (text == (string)ba.mr())
					{
						str = (string)ba.ms();
						list.Clear();
					}
					else if (text.Length > 2 && text.Substring(0, 1) == (string)ba.mt())
					{
						// Only the first ba.mt() line of a section becomes its header; later lines
						// of that kind are skipped rather than read as data.
						if (list.Count == 0)
						{
							// ba.mu() is replaced with ba.mv() in the header line before it is
							// split and stripped.
							text = text.Replace((string)ba.mu(), (string)ba.mv());
							List<string> list3 = new List<string>(text.Split(new char[] { '\t' }));
							list2.Clear();
							for (int i = 0; i < list3.Count; i++)
							{
								list3[i] = list3[i].Substring(1, list3[i].Length - 2);
							}
							// The request-list header gains eight columns, filled from moved or
							// split values in each data row, and column ba.ne() is renamed to
							// ba.nf().
							if (str == (string)ba.mg())
							{
								list3.Add((string)ba.mw());
								list3.Add((string)ba.mx());
								list3.Add((string)ba.my());
								list3.Add((string)ba.mz());
								list3.Add((string)ba.na());
								list3.Add((string)ba.nb());
								list3.Add((string)ba.nc());
								list3.Add((string)ba.nd());
								if (list3.Contains((string)ba.ne()))
								{
									int index = list3.IndexOf((string)ba.ne());
									list3[index] = (string)ba.nf();
								}
							}
							else if (str == (string)ba.mi())
							{
								// The positions of three unit columns are remembered before
								// removal so that each data row can drop the same fields. Column
								// ba.nj() is added at the end.
								list2.Add(list3.IndexOf((string)ba.ng()));
								list2.Add(list3.IndexOf((string)ba.nh()));
								list2.Add(list3.IndexOf((string)ba.ni()));
								list3.Remove((string)ba.ng());
								list3.Remove((string)ba.nh());
								list3.Remove((string)ba.ni());
								list3.Add((string)ba.nj());
							}
							else if (str == (string)ba.mm())
							{
								// In the ba.mm() section one column is removed in the same way.
								list2.Add(list3.IndexOf((string)ba.nk()));
								list3.Remove((string)ba.nk());
							}
							list.Add(list3.ToArray());
						}
					}
					else if (text == "")
					{
						// A blank line stores the section when it has a header and at least one
						// row. Dictionary.Add throws if the same section is stored twice. After
						// the clear, data lines are ignored until the next header.
						if (list.Count >= 2)
						{
							string[][] array = new string[list.Count][];
							list.CopyTo(array);
							importData.Add(str, array);
							list.Clear();
						}
					}
					else if (list.Count >= 1)
					{
						List<string> list4 = new List<string>(text.Split(new char[] { '\t' }));
						if (str == (string)ba.mg())
						{
							// Eight null entries line up the row with the eight columns added to
							// the header.
							list4.AddRange(new string[8]);
							// The value of column ba.nl() moves to the added column ba.mw() and
							// the original is blanked; ba.nm() moves to ba.nd() in the same way.
							int index2 = Array.IndexOf(list[0], (string)ba.nl());
							int index3 = Array.IndexOf(list[0], (string)ba.mw());
							list4[index3] = list4[index2];
							list4[index2] = "";
							int index4 = Array.IndexOf(list[0], (string)ba.nm());
							int index5 = Array.IndexOf(list[0], (string)ba.nd());
							list4[index5] = list4[index4];
							list4[index4] = "";
							// Applies only when the file version is above 1; without a version
							// line num stays 1.
							if (num > 1)
							{
								int index6 = Array.IndexOf(list[0], (string)ba.nn());
								int index7 = Array.IndexOf(list[0], (string)ba.mx());
								int index8 = Array.IndexOf(list[0], (string)ba.my());
								int index9 = Array.IndexOf(list[0], (string)ba.mz());
								int index10 = Array.IndexOf(list[0], (string)ba.na());
								int index11 = Array.IndexOf(list[0], (string)ba.nb());
								int index12 = Array.IndexOf(list[0], (string)ba.nc());
								string text2 = list4[index6];
								// Splits a text longer than 200 characters. For a 215-character
								// value, characters 0–99 go to ba.mx(), 100–199 go to ba.my(), and
								// the remainder stays in ba.nn(), each trimmed.
								if (text2.Length > 200)
								{
									list4[index7] = text2.Substring(0, 100).Trim();
									list4[index8] = text2.Substring(100, 100).Trim();
									list4[index6] = text2.Substring(200).Trim();
									// When the ba.no() column equals ba.np(), the remainder is
									// split further: character 200 goes to ba.mz(), 201–207 to
									// ba.na(), 208 to ba.nb() and 209 onward to ba.nc(), and
									// ba.nn() is cleared.
									if (list4[Array.IndexOf(list[0], (string)ba.no())] == (string)ba.np())
									{
										list4[index9] = text2.Substring(200, 1);
										list4[index10] = text2.Substring(201, 7);
										list4[index11] = text2.Substring(208, 1);
										list4[index12] = text2.Substring(209);
										list4[index6] = "";
									}
								}
							}
						}
						else if (str == (string)ba.mi())
						{
							// The indexes are removed from the highest down, so each still refers
							// to its position in the original header. The count check only
							// prevents out-of-range removal.
							foreach (int item in list2.OrderByDescending((int x) => x))
							{
								if (item > -1 && list4.Count > item)
								{
									list4.RemoveAt(item);
								}
							}
							// One null entry matches the ba.nj() column added to the unit header.
							list4.AddRange(new string[1]);
							int index13 = Array.IndexOf(list[0], (string)ba.nn());
							string text3 = list4[index13];
							string[] array2 = text3.Split(new string[] { (string)ba.nq() }, StringSplitOptions.None);
							// When the ba.nn() text contains ba.nr(), the single character 12
							// positions after the start of that marker goes to ba.nj(). ba.nn()
							// then keeps the pieces after the first ba.nq() separator, or stays
							// empty when there are fewer than three pieces.
							if (text3.IndexOf((string)ba.nr()) > -1)
							{
								int index14 = Array.IndexOf(list[0], (string)ba.nj());
								list4[index14] = text3.Substring(text3.IndexOf((string)ba.nr()) + 12, 1);
								list4[index13] = "";
								if (array2.Length >= 3)
								{
									list4[index13] = string.Join((string)ba.nq(), array2.Skip(1).ToArray());
								}
							}
							else if (array2.Length >= 2)
							{
								list4[index13] = string.Join((string)ba.nq(), array2);
							}
							int index15 = Array.IndexOf(list[0], (string)ba.ns());
							// Conversion.Val reads the leading number of the model column, so
							// "259" gives 259 and is rewritten to "129".
							int num3 = (int)Conversion.Val(list4[index15]);
							if (num3 == this.sourceModelCode1)
							{
								list4[index15] = this.convertedModelCode1.ToString();
							}
							if (num3 == this.sourceModelCode2)
							{
								list4[index15] = this.convertedModelCode2.ToString();
							}
						}
						else if (str == (string)ba.mm())
						{
							// The ba.mm() section records at most one position, so removing in
							// list order is enough here.
							foreach (int item2 in list2)
							{
								if (item2 > -1)
								{
									list4.RemoveAt(item2);
								}
							}
						}
						// In the four master sections, the ba.nt() and ba.nu() columns are trimmed
						// in every row.
						if (str == (string)ba.mm() || str == (string)ba.mk() || str == (string)ba.mq() || str == (string)ba.mo())
						{
							int num4 = Array.IndexOf(list[0], (string)ba.nt());
							list4[num4] = list4[num4].Trim();
							num4 = Array.IndexOf(list[0], (string)ba.nu());
							list4[num4] = list4[num4].Trim();
						}
						list.Add(list4.ToArray());
					}
				}
				// Stores the last section when the file does not end with a blank line; otherwise
				// the list is already empty here.
				if (list.Count >= 2)
				{
					string[][] array3 = new string[list.Count][];
					list.CopyTo(array3);
					importData.Add(str, array3);
				}
			}
		}
		private int InsertRows(string tableName, string[][] rows, DbConnection con)
		{
			// Row 0 is the header. It gives both the insert text and, through GetFieldTypes, the
			// type of each column, and data rows start at index 1. No transaction is opened here;
			// in the first Import overload it runs inside that method's TransactionScope. An empty
			// array returns 0.
			int num = 0;
			if (rows.GetLength(0) == 0)
			{
				return 0;
			}
			string insertString = BralefenToolNetDbExtensions.ToInsertString(rows[0], tableName);
			List<FieldTypeModel> list = this.GetFieldTypes(tableName, rows[0], con);
			DateTimeConvertMethod method = DateTimeConvertMethod.Normal;
			// The Culture method applies only to the request-list table of a combined file, whose
			// dates may be written in local formats.
			if (!this.isSeparatedFiles && tableName == (string)ba.mg())
			{
				method = DateTimeConvertMethod.Culture;
			}
			for (int i = 1; i < rows.GetLength(0); i++)
			{
				List<DbParameter> list2 = new List<DbParameter>();
				list2.AddRange(this.MakeParameters(rows[i], list, method));
				this.dbManager.cz(insertString, list2.ToArray(), con);
				// num counts every data row passed to the statement.
				num++;
			}
			return num;
		}
		private int ImportTxRxData(string requestID, DateTime startDateTime, string[][] rows)
		{
			// Groups consecutive transmit/receive rows by the identity that txRxData.ft returns
			// for each row's ba.ra() time. It then inserts each group into the table of its own
			// database file, one SQLiteTransaction per group, renumbering the ba.ace() column
			// after that table's current maximum. Returns the number of rows inserted. On an
			// exception it deletes every database file it opened in this call and rethrows.
			int num = 0;
			List<string> list = new List<string>();
			SQLiteConnection val = null;
			List<FieldTypeModel> list2 = new List<FieldTypeModel>();
			int noFieldIndex = -1;
			try
			{
				// A header with at most one column counts as no data and returns 0 without
				// touching any store.
				if (rows[0].Length <= 1)
				{
					return 0;
				}
				int length = rows[0].Length;
				int index = Array.IndexOf(rows[0], (string)ba.ra());
				TxRxData txRxData = new TxRxData(this.dbManager, this.txRxDbManager);
				List<IdentityRange> list3 = new List<IdentityRange>();
				int num2 = rows.GetLength(0);
				int num3 = 1;
				// The first group starts with the identity of row 1. A row whose width differs
				// from the header keeps the current identity, so it never starts a new group and
				// is skipped during insertion.
				int num4 = txRxData.ft(requestID, startDateTime, BralefenToolNetDbExtensions.ParseDbDateTime(rows[1][index]));
				for (int i2 = 1; i2 < num2; i2++)
				{
					int num6 = num4;
					if (length == rows[i2].Length)
					{
						num6 = txRxData.ft(requestID, startDateTime, BralefenToolNetDbExtensions.ParseDbDateTime(rows[i2][index]));
					}
					// Closes the final group. For example, identities 7, 7, 8, 8, 8 give groups
					// {7: rows 1–2} and {8: rows 3–5}, and 7, 7, 8 give {7: 1–2} and {8: 3–3}.
					if (i2 == num2 - 1)
					{
						if (num4 != num6)
						{
							list3.Add(new IdentityRange { Identity = num4, StartIndex = num3, EndIndex = i2 - 1 });
							num3 = i2;
						}
						list3.Add(new IdentityRange { Identity = num6, StartIndex = num3, EndIndex = i2 });
					}
					else if (num4 != num6)
					{
						list3.Add(new IdentityRange { Identity = num4, StartIndex = num3, EndIndex = i2 - 1 });
						num3 = i2;
						num4 = num6;
					}
				}
				foreach (IdentityRange item3 in list3)
				{
					txRxData.ft(requestID, item3.Identity);
					int maxNo = txRxData.GetMaxNo(requestID, item3.Identity);
					// A non-positive maximum restarts numbering at 0. For example, a maximum of 40
					// gives the inserted rows 41, 42 and so on, and a maximum of -1 gives 1, 2 and
					// so on.
					maxNo = maxNo <= 0 ? 0 : maxNo;
					string dbFileName = txRxData.fw(requestID, item3.Identity);
					// Each distinct database file is remembered once, so the catch block can
					// delete all of them.
					if (list.Find((string m) => m == dbFileName) == null)
					{
						list.Add(dbFileName);
					}
					// Only one per-identity connection is open at a time: the previous one is
					// closed before the next file is opened with JournalMode.Off.
					val?.Close();
					val = (SQLiteConnection)this.dbManager.ln(dbFileName, JournalMode.Off);
					string tableName = TxRxData.GetTableName(requestID, item3.Identity);
					// Field types are read once, from the first group's table, and reused for
					// every later table, so all per-identity tables are expected to have the
					// header's columns.
					if (!list2.Any())
					{
						list2 = this.GetFieldTypes(tableName, rows[0], val);
						// Position of the ba.ace() column in the data row, or -1 when the table
						// has none; in that case rows keep the value from the file.
						noFieldIndex = list2.FirstOrDefault((FieldTypeModel field) => field.FieldName == (string)ba.ace())?.FieldNo ?? -1;
					}
					string insertString = string.Format(SqlResourceManager.GetString((string)ba.alm()), tableName);
					int lastProgress = 0;
					using (SQLiteTransaction val2 = val.BeginTransaction())
					{
						// Only rows with the header's width are inserted; the others are skipped
						// without an error.
						for (int k = item3.StartIndex; k <= item3.EndIndex; k++)
						{
							if (length == rows[k].Length)
							{
								if (noFieldIndex != -1)
								{
									rows[k][noFieldIndex] = (++maxNo).ToString();
								}
								List<DbParameter> list4 = new List<DbParameter>();
								list4.AddRange(this.MakeParameters(rows[k], list2, DateTimeConvertMethod.Normal));
								this.dbManager.cz(insertString, list4.ToArray(), val);
								// Progress runs from 10 to about 90 over all rows. For example, k
								// = 50 of num2 = 101 gives 10 + 39.6, truncated to 49, and the
								// event fires only when the value changes.
								int num8 = (int)(10.0 + (double)k / (double)num2 * 100.0 * 0.8);
								if (lastProgress != num8)
								{
									this.ProgressChanged(num8, null);
									lastProgress = num8;
								}
								num++;
								// A cancel commits the rows of the current group inserted so far
								// and returns the count; later groups are not written.
								if (this.IsCancel)
								{
									val2.Commit();
									return num;
								}
							}
						}
						val2.Commit();
					}
				}
				return num;
			}
			catch (Exception)
			{
				// Closes the connection before deleting so the current file can be removed, then
				// rethrows to the caller.
				if (val != null)
				{
					val.Close();
				}
				foreach (string current in list)
				{
					File.Delete(current);
				}
				throw;
			}
			finally
			{
				if (val != null)
				{
					val.Close();
				}
			}
		}
		private List<FieldTypeModel> GetFieldTypes(string tableName, IEnumerable<string> columnNames, DbConnection con)
		{
			// Keeps only the header names that exist in the table, in header order. For example,
			// header [A, X, B] against a table with A and B gives A and B, and X is dropped.
			List<FieldTypeModel> fieldType = this.GetTableFieldTypes(tableName, con);
			int fieldNo = 0;
			List<FieldTypeModel> list = columnNames.Where((string columnName) => fieldType.Any((FieldTypeModel field) => field.FieldName == columnName)).Select((string columnName) => fieldType.First((FieldTypeModel field) => field.FieldName == columnName)).ToList();
			// Renumbers the kept fields 0, 1, 2 and so on in header order, whatever their
			// positions in the table. FieldNo therefore indexes the data row correctly only when
			// every header name was kept, which MakeParameters checks through the row width.
			list.ForEach(delegate(FieldTypeModel field)
			{
				int num = fieldNo;
				fieldNo = num + 1;
				field.FieldNo = num;
			});
			return list;
		}
		private List<FieldTypeModel> GetTableFieldTypes(string tableName, DbConnection con)
		{
			List<FieldTypeModel> list = new List<FieldTypeModel>();
			string text = string.Format((string)ba.all(), tableName);
			DbParameter[] array = new DbParameter[0];
			using (DbDataReader val = this.dbManager.lo(text, array, con))
			{
				while (val != null && val.Read())
				{
					object[] array2 = new object[val.FieldCount];
					val.GetValues(array2);
					this.dbManager.cz(array2);
					list.Add(new FieldTypeModel((int)array2[0], (string)array2[1], (int)array2[3] == 0, this.ToFieldType((string)array2[2])));
				}
			}
			return list;
		}
		private Type ToFieldType(string typeName)
		{
			// Upper-cases the type name and compares it with ba.alj() for int and ba.alk() for
			// double; any other name is treated as string.
			string text = typeName.ToUpper();
			if (text != null)
			{
				if (text == (string)ba.alj())
				{
					return typeof(int);
				}
				if (text == (string)ba.alk())
				{
					return typeof(double);
				}
			}
			return typeof(string);
		}
		private IEnumerable<DbParameter> MakeParameters(string[] datas, List<FieldTypeModel> fieldTypes, DateTimeConvertMethod method = DateTimeConvertMethod.Normal)
		{
			List<DbParameter> parameters = new List<DbParameter>();
			// A row whose width differs from the number of matched fields yields no parameters at
			// all.
			if (datas.Length != fieldTypes.Count)
			{
				return new List<DbParameter>();
			}
			fieldTypes.ForEach(delegate(FieldTypeModel field)
			{
				// Parameter names are ba.acd() followed by the field name, and values are taken
				// from the row at each field's FieldNo.
				parameters.Add(this.dbManager.cz((string)ba.acd() + field.FieldName, this.ConvertValue(datas[field.FieldNo], field, method)));
			});
			return parameters;
		}
		private object ConvertValue(string value, FieldTypeModel field, DateTimeConvertMethod method = DateTimeConvertMethod.Normal)
		{
			// Text for an int or double column is parsed with the current culture. For example,
			// "12" gives 12, while "" or "1.5" for an int column gives null when the column is
			// nullable and 0 otherwise.
			if (field.FieldType == typeof(int))
			{
				int result;
				if (int.TryParse(value, out result))
				{
					return result;
				}
				if (field.Nullable)
				{
					return null;
				}
				return 0;
			}
			if (field.FieldType == typeof(double))
			{
				double result2;
				if (double.TryParse(value, out result2))
				{
					return result2;
				}
				if (field.Nullable)
				{
					return null;
				}
				return 0.0;
			}
			// A date-time column keeps its text unchanged when it already parses in the tool's
			// format. Otherwise it is parsed with ParseCultureDateTime against baseTxRxDateTime,
			// or with Convert.ToDateTime in the current culture, and written back in the tool's
			// format.
			if (field.FieldType == typeof(string) && field.IsDateTimeField)
			{
				DateTime dateTime;
				if (BralefenToolNetDbExtensions.TryParseBralefenToolDateTime(value, out dateTime))
				{
					return value;
				}
				if (method == DateTimeConvertMethod.Culture)
				{
					dateTime = this.ParseCultureDateTime(value, this.baseTxRxDateTime);
					return BralefenToolNetDbExtensions.ToBralefenToolDateTimeString(dateTime);
				}
				return BralefenToolNetDbExtensions.ToBralefenToolDateTimeString(Convert.ToDateTime(value));
			}
			// Text equal to ba.ali() is stored as an empty string; any other text is stored as it
			// is.
			if (field.FieldType == typeof(string) && value == (string)ba.ali())
			{
				value = "";
			}
			return value;
		}
		private string MakeRequestInfoString(string requestID, int id, double version)
		{
			return this.versionKey + (string)ba.acm() + version.ToString() + (string)ba.qk() + this.requestIdKey + (string)ba.acm() + requestID + ((id == 0) ? "" : id.ToString((string)ba.qd())) + (string)ba.qk();
		}
		private class IdentityRange
		{
			private int identity;
			private int endIndex;
			private int startIndex;
			public int Identity
			{
				get
				{
					return this.identity;
				}
				set
				{
					this.identity = value;
				}
			}
			public int EndIndex
			{
				get
				{
					return this.endIndex;
				}
				set
				{
					this.endIndex = value;
				}
			}
			public int StartIndex
			{
				get
				{
					return this.startIndex;
				}
				set
				{
					this.startIndex = value;
				}
			}
		}
		private class FieldTypeModel
		{
			/// <summary>
			/// Describes one table column matched to a header name. FieldNo is reassigned by
			/// GetFieldTypes; the other properties are fixed when the object is constructed.
			/// </summary>
			private readonly List<string> dateTimeFieldNames;
			private int fieldNo;
			private string fieldName;
			private bool nullable;
			private bool isDateTimeField;
			private Type fieldType;
			public int FieldNo
			{
				get
				{
					return this.fieldNo;
				}
				set
				{
					this.fieldNo = value;
				}
			}
			public string FieldName
			{
				get
				{
					return this.fieldName;
				}
				private set
				{
					this.fieldName = value;
				}
			}
			public bool Nullable
			{
				get
				{
					return this.nullable;
				}
				private set
				{
					this.nullable = value;
				}
			}
			public bool IsDateTimeField
			{
				get
				{
					return this.isDateTimeField;
				}
				private set
				{
					this.isDateTimeField = value;
				}
			}
			public Type FieldType
			{
				get
				{
					return this.fieldType;
				}
				private set
				{
					this.fieldType = value;
				}
			}
			public FieldTypeModel(int fieldNo, string fieldName, bool nullable, Type fieldType)
			{
				this.dateTimeFieldNames = new List<string>
				{
					(string)ba.acf(),
					(string)ba.ra(),
					(string)ba.acg(),
					(string)ba.ach(),
					(string)ba.qz(),
					(string)ba.aci(),
					(string)ba.pj(),
					(string)ba.acj(),
					(string)ba.ack()
				};
				this.FieldNo = fieldNo;
				this.FieldName = fieldName;
				this.FieldType = fieldType;
				this.Nullable = nullable;
				string lowFiledName = fieldName.ToLower();
				// A field counts as date-time when its name equals one of the listed names,
				// ignoring letter case. The list includes the transmit/receive time, start time
				// and current transmit time columns used above.
				this.IsDateTimeField = this.dateTimeFieldNames.Any((string name) => name.ToLower() == lowFiledName);
			}
		}
		/// <summary>
		/// Receives the progress percentage; userState is always null in this class.
		/// </summary>
		public delegate void Progress(int value, object userState);
		/// <summary>
		/// Tells the user interface whether cancelling is currently allowed.
		/// </summary>
		public delegate void Cancel(bool isAvailable);
		private enum DateTimeConvertMethod
		{
			Normal,
			Culture
		}
	}
}

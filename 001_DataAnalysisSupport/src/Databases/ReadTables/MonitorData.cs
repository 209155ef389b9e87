/*
 * Loads monitoring rows between two dates into a DataTable with a timestamp column, a long column
 * and one double column per needed condition. A Condition is needed only when its chart number is
 * above zero. GetDataTable stores the condition list before GetSelectSQL runs, because the query
 * is built from the needed conditions. Each reader column from index 2 onward is mapped back to
 * the needed condition at the same position. Setting IsCancel to true stops the read loop before
 * the next row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;

namespace DataAnalysisSupport.Databases.ReadTables {
	/// <summary>
	/// モニターデータ検索クラス
	/// </summary>
	public class MonitorData : AbstractReadTables<MonitorData.MonitorDataRecord> {
		#region ** 条件用クラス **
		
		/// <summary>
		/// 条件格納用情報クラス
		/// </summary>
		public class Condition {
			private string _dispUnitItem;
			private string _address;
			private int _no;
			private int _chartNo;
			private bool _need;

			/// <summary>
			/// 表示項目名
			/// </summary>
			public string DispUnitItem {
				get { return this._dispUnitItem; }
				set { this._dispUnitItem = value; }
			}
			
			/// <summary>
			/// アドレス
			/// </summary>
			public string Address {
				get { return this._address; }
				set { this._address = value; }
			}
			
			/// <summary>
			/// 項目番
			/// </summary>
			public int No {
				get { return this._no; }
				set { this._no = value; }
			}
			
			/// <summary>
			/// チャート番
			/// </summary>
			public int ChartNo {
				get { return this._chartNo; }
				set { this._chartNo = value; }
			}
			
			/// <summary>
			/// 取得が必要
			/// </summary>
			public bool Need {
				get { return this._need; }
				set { this._need = value; }
			}
			
			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="dispUnitItem">項目名</param>
			/// <param name="address">アドレス</param>
			/// <param name="no">項目番</param>
			/// <param name="chartNo">チャート番</param>
			public Condition(string dispUnitItem, string address, int no, int chartNo) {
				this.DispUnitItem = dispUnitItem;
				this.Address = address;
				this.No = no;
				this.ChartNo = chartNo;
				// A chart number of 0 or below leaves the condition out of both the query and the
				// table columns.
				this.Need = (chartNo > 0);
			}
		}
		
		#endregion
		#region ** フィールド **

		// キャンセルフラグ
		private bool _isCancel = false;
		
		// 条件格納用リスト
		private List<Condition> _conditionList;
		#endregion

		#region ** プロパティ **

		/// <summary>
		/// キャンセルするかどうか
		/// </summary>
		public bool IsCancel {
			get { return this._isCancel; }
			set { this._isCancel = value; }
		}
		
		/// <summary>
		/// 条件リスト
		/// </summary>
		private List<Condition> ConditionList {
			get { return this._conditionList; }
			set { this._conditionList = value; }
		}
		#endregion
		#region ** パブリックメソッド **

		/// <summary>
		/// データ取得
		/// </summary>
		/// <param name="connection">データベースコネクション</param>
		/// <param name="conditionList">条件リスト</param>
		/// <param name="beginDateTime">取得開始日時</param>
		/// <param name="endDateTime">取得終了日時</param>
		public DataTable GetDataTable(
								SqlCeConnection connection,
								List<Condition> conditionList,
								DateTime beginDateTime,
								DateTime endDateTime) {
			DataTable dataTable;
			SqlCeDataReader dataReader;
			DataRow dataRow;

			// 表示用テーブルのカラム生成
			dataTable = new DataTable(Forms.cs.arq());
			dataTable.Columns.Add(Forms.cs.akl(), typeof(DateTime));
			dataTable.Columns.Add(Forms.cs.akm(), typeof(long));
			conditionList.ForEach(condition => {
				// Only needed conditions get a column; a display name shared by several conditions
				// gets a single column, so their values go into the same cell.
				if (!dataTable.Columns.Contains(condition.DispUnitItem) && condition.Need) {
					dataTable.Columns.Add(condition.DispUnitItem, typeof(double));
				}
			});
			
			// 条件格納
			this.ConditionList = conditionList;
			
			dataReader = ReadTable(this.GetSelectSQL(), this.GetParameters(beginDateTime, endDateTime), connection);
			
			try {
				// Reset on every call, so a cancel left over from an earlier load does not stop
				// this one.
				this.IsCancel = false;
				
				// ReadTable may return null, in which case the table comes back with columns only.
				while (!this.IsCancel && dataReader != null && dataReader.Read()) {
					int count = 1;
					dataRow = dataTable.NewRow();
					
					dataRow[Forms.cs.akl()] = Convert.ToDateTime(dataReader[0]); 
					dataRow[Forms.cs.akm()] = Convert.ToInt32(dataReader[1]);

					// count equals i - 1, the 1-based position of this column among the needed
					// conditions; a DBNull value leaves the cell empty.
					for (int i = 2; i < dataReader.FieldCount; i++) {
						if (!dataReader.IsDBNull(i)) {
							int itemCount = 0;
							int index = 0;
							
							// Walks the list to the count-th condition with Need set. Example:
							// with conditions [needed A, unneeded B, needed C], column 3 gives
							// count 2, index stops at 3, and the value goes to C at index 2.
							while (itemCount < count) {
								if (conditionList[index].Need) {
									itemCount++;
								}
								index++;
							}
							
							// The value is assigned as text to a double column, so it relies on
							// the column to convert it.
							dataRow[conditionList[index - 1].DispUnitItem] = Convert.ToString(dataReader[i]);
						}
						
						count++;
					}
					
					dataTable.Rows.Add(dataRow);
				}
			}
			finally {
				if (dataReader != null) {
					dataReader.Dispose();
				}
			}
			
			return dataTable;
		}

		/// <summary>
		/// SQL取得
		/// </summary>
		/// <returns></returns>
		protected override string GetSelectSQL() {
			StringBuilder tableSQL = new StringBuilder();
			StringBuilder itemSQL = new StringBuilder();
			List<string> tableList = new List<string>();

			// Items are emitted in list order, which matches the reader column order that
			// GetDataTable assumes; each address adds its table fragment only once, however many
			// items use it.
			this.ConditionList.FindAll(a => a.Need).ForEach(item => {
				if (0 > tableList.IndexOf(item.Address)) {
					tableList.Add(item.Address);
					
					tableSQL.AppendFormat(Forms.cs.ahf(), item.Address);
				}
				
				itemSQL.AppendFormat(Forms.cs.ahg(), item.Address, item.No);
			});
			
			return Forms.cs.arn() + itemSQL.ToString() + Forms.cs.aro() +
			  tableSQL.ToString() + Forms.cs.arp();
		}

		private SqlCeParameter[] GetParameters(DateTime beginDateTime, DateTime endDateTime) {
			// The begin and end times are bound as parameters instead of being written into the
			// SQL text.
			SqlCeParameter[] tableparam = {
				new SqlCeParameter(Forms.cs.arl(), beginDateTime),
				new SqlCeParameter(Forms.cs.arm(), endDateTime)
			};

			return tableparam;
		}

		#endregion
		#region ** コンストラクタ **

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MonitorData() {
		}
		#endregion

		#region ** 任意レコード定義 **
		
		/// <summary>
		/// モニターデータのレコード定義
		/// </summary>
		public class MonitorDataRecord : IReadTablesRecord {
			public void SetFields(object[] fields) {
			}
		}
		#endregion
	}
}

/*
 * Reads error mail rows. The select statement is two fixed strings joined around the OFFSET
 * number, and each result row fills an ErrorMailInfoRecord by column position.
 */
using System;

namespace DataAnalysisSupport.Databases.ReadTables {
	public class ErrorMailInfo : AbstractReadTables<ErrorMailInfo.ErrorMailInfoRecord> {

		/// <summary>
		/// Joined into the query as the decimal text 10000.
		/// </summary>
		private const int OFFSET = 10000;

		protected override string GetSelectSQL() {
			string strWork;
			
			strWork = Forms.cs.arz() + 
						OFFSET +
						Forms.cs.asa();
			
			return strWork;
		}

		// レコード定義
		public class ErrorMailInfoRecord : IReadTablesRecord {
			private DateTime _errorDateTime;		// 異常メール受信日時
			private string _fromAddress;			// 異常メール送信元アドレス
			private string _errorUnitAddress;		// 異常発電機アドレス
			private string _errorCode;				// 異常コード
			private string _status;					// 状態

			// フィールド
			public DateTime ErrorDateTime {
				get { return _errorDateTime; }
				set { _errorDateTime = value; }
			}
			public string FromAddress {
				get { return _fromAddress; }
				set { _fromAddress = value; }
			}
			public string ErrorUnitAddress {
				get { return _errorUnitAddress; }
				set { _errorUnitAddress = value; }
			}
			public string ErrorCode {
				get { return _errorCode; }
				set { _errorCode = value; }
			}
			public string Status {
				get { return _status; }
				set { _status = value; }
			}

			// フィールドへの値設定
			public void SetFields(object[] fields) {
				// Fields are read by position, 0 to 4. Every string field except the unit address
				// is trimmed, and a DBNull date makes Convert.ToDateTime throw.
				ErrorDateTime = Convert.ToDateTime(fields[0]);			// 異常メール受信日時
				FromAddress = Convert.ToString(fields[1]).Trim();		// 異常メール送信元アドレス
				ErrorUnitAddress = Convert.ToString(fields[2]);			// 異常発電機アドレス
				ErrorCode = Convert.ToString(fields[3]).Trim();			// 異常コード
				Status = Convert.ToString(fields[4]).Trim();			// 状態
			}
		}
	}
}

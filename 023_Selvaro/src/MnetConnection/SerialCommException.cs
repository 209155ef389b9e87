using System;

namespace MnetConnection
{
	/// <summary>
	/// シリアルポートの操作に失敗したことを通知するエラークラス。
	/// </summary>
	internal class SerialCommException : System.Exception
	{
		//コンストラクタ
		public SerialCommException(String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}

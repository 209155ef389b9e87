using System;

namespace MnetConnection
{
	/// <summary>
	/// コマンド送受信時にエラーが発生したことを通知するエラークラス。
	/// </summary>
	internal class MnetConnectionException : System.Exception
	{
		//コンストラクタ
        public MnetConnectionException(String message)
			: base(message)
		{
		}
	}
}

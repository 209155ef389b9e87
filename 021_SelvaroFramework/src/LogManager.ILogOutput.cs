namespace Selvaro.Framework
{
	///<summary>
	///ログ出力用
	///</summary>
	public interface ILogOutput
	{
		/// <summary>
		/// ログを書き込む
		/// </summary>
		/// <param name="logMessage">書き込むログ(改行文字は含めない事)</param>
		void OutputLog(string logMessage);

		/// <summary>
		///	ログファイルの生成停止(強制終了する前に呼び出す)
		///</summary>
		void StopLog();

		/// <summary>
		///	ログファイルへ強制出力する
		///</summary>
		void ForceOutputLog();
	}
}

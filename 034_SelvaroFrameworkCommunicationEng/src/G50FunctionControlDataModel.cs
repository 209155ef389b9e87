using System;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// 機能制御の状態取得・設定データモデルのクラスです。
	/// </summary>
	public class G50FunctionControlDataModel
	{
		/// <summary>
		/// 種別
		/// </summary>
		public G50FunctionControlIndex Index;

		/// <summary>
		/// ON／OFF状態
		/// </summary>
		public G50FunctionControlStatus Status;

		/// <summary>
		/// 時限
		/// </summary>
		public int TimeLimit;

		/// <summary>
		/// オプション情報
		/// </summary>
		public string Option;
	}
}

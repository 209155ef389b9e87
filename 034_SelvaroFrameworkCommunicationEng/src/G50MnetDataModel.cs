namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// M-NET制御項目取得情報モデルのクラスです。
	/// </summary>
	public class G50MnetDataModel
	{
		/// <summary>
		/// M-NETアドレス
		/// </summary>
		public int Address;

		/// <summary>
		/// 機器名
		/// </summary>
		public string Model;

		/// <summary>
		/// 属性コード
		/// </summary>
		public string AttributeCode;

		/// <summary>
		/// 機種コード
		/// </summary>
		public string ModelCode;

		/// <summary>
		/// 位置情報コード
		/// </summary>
		public string LocationCode;

		/// <summary>
		/// 警報コード
		/// </summary>
		public string AlarmCode;
	}
}

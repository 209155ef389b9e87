namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// 各XML通信メソッドごとの
    /// 通信パラメータを保持するクラスです。
    /// 全ての各XML通信メソッドごとの
	/// パラメータクラスで継承が必要です。
    /// </summary>
    public abstract class XmlCommTypeParam
    {
        #region コンストラクタ
        /// <summary>
        /// 標準のコンストラクタ
        /// </summary>
        protected XmlCommTypeParam() { }
        #endregion
    }
}

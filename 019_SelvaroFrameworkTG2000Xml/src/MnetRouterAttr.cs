using System.Xml;
using Selvaro.Framework.TG_2000.Xml;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    ///  XmlMnetRouterへのアクセスの属性
    /// </summary>
    public enum MnetRouterAttr
    {
        /// <summary>
        /// デバイスアドレス
        /// </summary>
        DA,
        /// <summary>
        /// コマンド送信間隔
        /// </summary>
        CommandInterval,
        /// <summary>
        /// タイムアウト設定値
        /// </summary>
        TimeOut,
        /// <summary>
        /// 送信データ
        /// </summary>
        Data,
        /// <summary>
        /// 受信データ
        /// </summary>
        RcvData,
    }
}

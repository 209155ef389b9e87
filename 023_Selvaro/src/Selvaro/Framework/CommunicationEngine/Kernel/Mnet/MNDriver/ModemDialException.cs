using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// モデムダイヤル例外クラス　Modem dial exception class
    /// Modemダイアル失敗の例外処理で使うExceptionクラス。 Exception class used for modem dial failure exception handling.
    /// </summary>
    public class ModemDialException: Exception
    {
        /// <summary>
        /// 例外メッセージを引数にしたコンストラクタ constructor with exception message as argument
        /// </summary>
        /// <param name="message">例外メッセージ　exception message</param>
        public ModemDialException(string message): base(message)
        {
        }
    }
}

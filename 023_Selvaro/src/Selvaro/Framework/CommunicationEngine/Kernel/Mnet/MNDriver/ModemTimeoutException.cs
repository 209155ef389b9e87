using System;


namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// モデムタイムアウト例外クラス Modem timeout exception class
    /// Modemタイムアウトの例外処理で使うExceptionクラス。 Exception class used for modem timeout exception handling.
    /// </summary>
    public class ModemTimeoutException: Exception
    {
        /// <summary>
        /// 例外メッセージを引数にしたコンストラクタ constructor with exception message as argument
        /// </summary>
        /// <param name="message">例外メッセージ　exception message</param>
        public ModemTimeoutException(string message): base(message)
        {
        }
    }
}

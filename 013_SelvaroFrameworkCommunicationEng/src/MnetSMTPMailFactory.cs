/*
 * Sealed factory that builds one MnetSMTPMail in its constructor and returns that same instance
 * from every CreateMnetMail call.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    /// <summary>
    /// SMTP共通用のファクトリー
    /// </summary>
    sealed class MnetSMTPMailFactory : MnetMailFactory
    {
        private MnetSMTPMail _mnetSmtpMail;
        /// <summary>
        /// Internal, so only this assembly can create the factory.
        /// </summary>
        internal MnetSMTPMailFactory()
        {
            _mnetSmtpMail = new MnetSMTPMail();
        }
        //オーバーライドメソッド
        public override IMnetMail CreateMnetMail()
        {
            return _mnetSmtpMail;
        }

    }
}

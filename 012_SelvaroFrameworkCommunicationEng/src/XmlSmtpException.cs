/*
 * Exception type whose three constructors forward any given message and inner exception unchanged
 * to System.Exception.
 */
using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
    public class XmlSmtpException : Exception
    {
        public XmlSmtpException()
        {
        }

        public XmlSmtpException(String message)
            : base(message)
        {
        }

        public XmlSmtpException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }
}

/*
 * Exception type derived from ApplicationException, with the four usual constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	public sealed class MnetXmlException : ApplicationException
	{
		public MnetXmlException() : base() { }

		public MnetXmlException( string message ) : base( message ) { }

		/// <summary>
		/// This constructor is the one used when a serialized instance is rebuilt from
		/// SerializationInfo.
		/// </summary>
		public MnetXmlException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }

		public MnetXmlException( string message, Exception innerException): base( message, innerException ) { }
	}
}

/*
 * Two serializable exception types; MnetCancelException derives directly from Exception rather
 * than MnetException, so catching MnetException does not catch it.
 */
using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	[Serializable]
	public class MnetException : Exception
	{
		public MnetException(string message) : base(message)
		{
		}

		public MnetException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	[Serializable]
	public class MnetCancelException : Exception
	{
		public MnetCancelException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

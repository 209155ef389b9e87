/*
 * Event data carrying a list of request strings and a receive-time string.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	public class MNConverterRequestArgs : EventArgs
	{
		public List<string> Requests;

		public string RcvDateTime;

		public MNConverterRequestArgs(List<string> requests, string rcvDateTime) : base()
		{
			// Copied into a new list, so later changes to the caller's list don't show here.
			Requests = new List<string>();
			Requests.AddRange(requests);
			RcvDateTime = rcvDateTime;
		}
	}
}

/*
 * Serializable exception with no state of its own; its four constructors only pass message, inner
 * exception or serialized data to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Transaction.Exceptions
{
	[Serializable]
	public class NoOpenTransactionsException : Exception
	{
		public NoOpenTransactionsException()
		{
		}

		public NoOpenTransactionsException(string message)
			: base(message)
		{
		}

		public NoOpenTransactionsException(string message, Exception reason)
			: base(message, reason)
		{
		}

		/// <summary>
		/// Called during deserialization to restore the base Exception state.
		/// </summary>
		protected NoOpenTransactionsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}

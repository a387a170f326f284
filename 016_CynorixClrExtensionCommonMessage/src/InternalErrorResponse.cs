using System;
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Internal error response, used to provide the caller the exception thrown
	/// in the extension AppDomain.
	/// </summary>
	[DataContract]
	public class InternalErrorResponse : TransporterResponse
	{
		/// <summary>
		/// A null exception throws ArgumentNullException, because ExceptionInfo.Create rejects
		/// null.
		/// </summary>
		public InternalErrorResponse(Exception exception)
		{
			this.ExceptionInfo = ExceptionInfo.Create(exception);
		}

		[DataMember]
		public ExceptionInfo ExceptionInfo { get; set; }
	}
}

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Holds either a return value with by-reference parameters, or exception information; no
	/// constructor sets both.
	/// </summary>
	[DataContract]
	public sealed class InvokeResult : IBinaryProvider
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InvokeResult"/> class.
		/// </summary>
		public InvokeResult()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvokeResult"/> class
		/// with the method return value and by reference parameters.
		/// </summary>
		/// <param name="returnValue">Return value of the method.</param>
		/// <param name="byRefParameters">By reference parameters.</param>
		public InvokeResult(
			ParameterCarrier returnValue,
			IEnumerable<ParameterCarrier> byRefParameters)
		{
			this.ReturnValue = returnValue;
			// Copied into a read-only list, so later changes to the caller's sequence do not
			// affect the result; null stays null.
			this.ByRefParameters = byRefParameters != null
				? new List<ParameterCarrier>(byRefParameters).AsReadOnly()
				: null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvokeResult"/> class
		/// with the exception information.
		/// </summary>
		/// <param name="exceptionInfo">Exception information.</param>
		public InvokeResult(ExceptionInfo exceptionInfo)
		{
			// On this path ReturnValue and ByRefParameters stay null.
			this.Exception = exceptionInfo;
		}

		[DataMember]
		public ParameterCarrier ReturnValue { get; private set; }

		[DataMember]
		public ReadOnlyCollection<ParameterCarrier> ByRefParameters { get; private set; }

		[DataMember]
		public ExceptionInfo Exception { get; private set; }

		/// <summary>
		/// The return value is saved first, then each non-null by-reference carrier, and each one
		/// records the index it was given.
		/// </summary>
		void IBinaryProvider.SaveBinary(IBinaryManager manager)
		{
			if (this.ReturnValue != null)
			{
				((IBinaryProvider)this.ReturnValue).SaveBinary(manager);
			}

			if (this.ByRefParameters != null)
			{
				foreach (ParameterCarrier carrier in this.ByRefParameters)
				{
					if (carrier != null)
					{
						((IBinaryProvider)carrier).SaveBinary(manager);
					}
				}
			}
		}

		/// <summary>
		/// Loads use each carrier's stored index, and null entries skipped on save are skipped here
		/// as well.
		/// </summary>
		void IBinaryProvider.LoadBinary(IBinaryManager manager)
		{
			if (this.ReturnValue != null)
			{
				((IBinaryProvider)this.ReturnValue).LoadBinary(manager);
			}

			if (this.ByRefParameters != null)
			{
				foreach (ParameterCarrier carrier in this.ByRefParameters)
				{
					if (carrier != null)
					{
						((IBinaryProvider)carrier).LoadBinary(manager);
					}
				}
			}
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Request to call Method on the object identified by Target with the carried parameters.
	/// </summary>
	[DataContract]
	public sealed class InvokeMethodRequest : TransporterRequest, IBinaryProvider
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InvokeMethodRequest"/> class
		/// with the specified target, method, and parameter carriers.
		/// </summary>
		/// <param name="target">Object reference of target.</param>
		/// <param name="method">Method reference of the method to be invoked.</param>
		/// <param name="parameterCarriers">Invoking parameter carriers.</param>
		public InvokeMethodRequest(
			ObjectReference target,
			MethodReference method,
			IEnumerable<ParameterCarrier> parameterCarriers)
		{
			this.Target = target;
			this.Method = method;
			// Copied into a read-only list, so later changes to the caller's sequence do not
			// affect the request; null stays null.
			this.ParameterCarriers = parameterCarriers != null
				? new List<ParameterCarrier>(parameterCarriers).AsReadOnly()
				: null;
		}

		[DataMember]
		public ObjectReference Target { get; private set; }

		[DataMember]
		public MethodReference Method { get; private set; }

		[DataMember]
		public ReadOnlyCollection<ParameterCarrier> ParameterCarriers { get; private set; }

		/// <summary>
		/// Each carrier records the index the manager assigns to its binary data; null carriers are
		/// skipped.
		/// </summary>
		void IBinaryProvider.SaveBinary(IBinaryManager manager)
		{
			if (this.ParameterCarriers != null)
			{
				foreach (ParameterCarrier carrier in this.ParameterCarriers)
				{
					if (carrier != null)
					{
						((IBinaryProvider)carrier).SaveBinary(manager);
					}
				}
			}
		}

		/// <summary>
		/// Each carrier reads back by its own stored index, so the order here does not need to
		/// match SaveBinary.
		/// </summary>
		void IBinaryProvider.LoadBinary(IBinaryManager manager)
		{
			if (this.ParameterCarriers != null)
			{
				foreach (ParameterCarrier carrier in this.ParameterCarriers)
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

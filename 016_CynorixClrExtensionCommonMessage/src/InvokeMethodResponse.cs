/*
 * Response carrying the result of an invoked method; binary save and load are forwarded to that
 * result, so byte data rides beside the data contract.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public sealed class InvokeMethodResponse : TransporterResponse, IBinaryProvider
	{
		[DataMember]
		public InvokeResult InvokeResult { get; set; }

		void IBinaryProvider.SaveBinary(IBinaryManager manager)
		{
			// A response without a result has no binary data to save.
			if (this.InvokeResult != null)
			{
				((IBinaryProvider)this.InvokeResult).SaveBinary(manager);
			}
		}

		void IBinaryProvider.LoadBinary(IBinaryManager manager)
		{
			if (this.InvokeResult != null)
			{
				((IBinaryProvider)this.InvokeResult).LoadBinary(manager);
			}
		}
	}
}

using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Structure to carry serialized key value pair object.
	/// </summary>
	/// <remarks>
	/// The key and the value are carried with <see cref="ParameterCarrier"/>.
	/// The serialization of key value pair object is only a combination
	/// of the key and the value.
	/// </remarks>
	[DataContract]
	public sealed class KeyValuePairCarrier : IBinaryProvider
	{
		/// <summary>
		/// Gets or sets the type of the key value pair.
		/// </summary>
		/// <value>The type, which is an assembly qualified name.</value>
		[DataMember]
		public string KeyValuePairType { get; set; }

		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		/// <value>The key.</value>
		[DataMember]
		public ParameterCarrier Key { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		[DataMember]
		public ParameterCarrier Value { get; set; }

		/// <summary>
		/// Saves the binary.
		/// </summary>
		/// <param name="manager">Binary data manager.</param>
		void IBinaryProvider.SaveBinary(IBinaryManager manager)
		{
			// Key and value each register their own binary data with the shared manager; a null
			// side stores nothing.
			if (this.Key != null)
			{
				((IBinaryProvider)this.Key).SaveBinary(manager);
			}

			if (this.Value != null)
			{
				((IBinaryProvider)this.Value).SaveBinary(manager);
			}
		}

		/// <summary>
		/// Loads the binary.
		/// </summary>
		/// <param name="manager">Binary data manager.</param>
		void IBinaryProvider.LoadBinary(IBinaryManager manager)
		{
			// Each side reloads by the index it stored during save, so it gets back exactly what
			// it saved.
			if (this.Key != null)
			{
				((IBinaryProvider)this.Key).LoadBinary(manager);
			}

			if (this.Value != null)
			{
				((IBinaryProvider)this.Value).LoadBinary(manager);
			}
		}
	}
}

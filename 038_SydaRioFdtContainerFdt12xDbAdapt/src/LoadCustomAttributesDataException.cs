using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while loading Custom attributes data from store.
    /// </summary>
    [Serializable]
    public class LoadCustomAttributesDataException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected LoadCustomAttributesDataException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the description saved by GetObjectData; both methods must agree on the
            // "description" key or deserialization fails.
            description = info.GetString("description");

            // Reapplies formatting after deserialization so MessageText again equals the
            // description of the custom-attribute load failure.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public LoadCustomAttributesDataException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public LoadCustomAttributesDataException(string description)
            : base("LoadCustomAttributesDataException")
        {
            // Set before FormatException because that method copies this field into MessageText;
            // the reverse order would publish the initial empty string.
            this.description = description;
            FormatException();
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown
        /// and reference to exception that caused this exception
        /// to be raised.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        /// <param name="innerException">inner exception causing this exception</param>
        public LoadCustomAttributesDataException(string description,
            Exception innerException)
            : base("LoadCustomAttributesDataException", innerException)
        {
            this.description = description;
            FormatException();
        }

        /// <summary>
        /// This method will be used by the contructor to format the exception description and 
        /// appends any additional messages from the base class. 
        /// </summary>
        protected void FormatException()
        {
            // Base formatting is done first, and the line below then replaces MessageText.
            base.FormatException();

            // The description replaces the message text entirely; a null argument gives null, and
            // the parameterless constructor never calls this.
            MessageText = description;
        }

        /// <summary> 
        /// Gets exception's data. This member overrides the implementation coming from the 
        /// base class. 
        /// </summary> 
        /// <param name="info">storage place for serialization info</param>
        /// <param name="context">storage place for streaming context</param>                
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base state is written first, the same order the constructors use to restore it.
            base.GetObjectData(info, context);
            // Stored under the key expected by the deserialization constructor.
            info.AddValue("description", description);
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while saving Custom attributes to store.
    /// </summary>
    [Serializable]
    public class SaveCustomAttributesDataException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected SaveCustomAttributesDataException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description written by GetObjectData; the "description" key has to stay
            // identical in both places or deserialization fails.
            description = info.GetString("description");

            // Reruns formatting so MessageText matches the restored description of the
            // custom-attribute save failure.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public SaveCustomAttributesDataException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public SaveCustomAttributesDataException(string description)
            : base("SaveCustomAttributesDataException")
        {
            // Must be stored before FormatException, which copies this field into MessageText;
            // reversing the two lines would leave the message empty.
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
        public SaveCustomAttributesDataException(string description,
            Exception innerException)
            : base("SaveCustomAttributesDataException", innerException)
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
            // Base formatting first, so the assignment below determines the final MessageText.
            base.FormatException();

            // MessageText becomes exactly the description; a null description yields a null
            // MessageText, and the default constructor never runs this.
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
            // Base data is serialized before this class adds its own value.
            base.GetObjectData(info, context);
            // Written under the key the protected constructor reads back.
            info.AddValue("description", description);
        }
    }
}

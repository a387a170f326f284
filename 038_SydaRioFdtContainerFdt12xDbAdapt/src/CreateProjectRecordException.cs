using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while creating a project record at store.
    /// </summary>
    [Serializable]
    public class CreateProjectRecordException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected CreateProjectRecordException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description written by GetObjectData; both methods must use the same
            // "description" key.
            description = info.GetString("description");

            // Rebuilds MessageText so a deserialized CreateProjectRecordException reports the same
            // text as before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public CreateProjectRecordException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public CreateProjectRecordException(string description)
            : base("CreateProjectRecordException")
        {
            // Must be set before FormatException, which copies this field into MessageText;
            // reversing the two lines would lose the description.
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
        public CreateProjectRecordException(string description,
            Exception innerException)
            : base("CreateProjectRecordException", innerException)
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
            // Base formatting is applied first, and the line below then overrides MessageText.
            base.FormatException();

            // MessageText is replaced wholly by the description; null stays null, and the default
            // constructor does not call this.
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
            // Serializes base fields first, in the order the constructors restore them.
            base.GetObjectData(info, context);
            // Stored under the key read back by the protected constructor.
            info.AddValue("description", description);
        }
    }
}

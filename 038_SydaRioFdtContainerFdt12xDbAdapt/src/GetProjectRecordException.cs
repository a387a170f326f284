using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while retrieving a project record from store.
    /// </summary>
    [Serializable]
    public class GetProjectRecordException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected GetProjectRecordException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the description saved by GetObjectData; the "description" key must be kept
            // identical in both methods.
            description = info.GetString("description");

            // Formats again after deserialization so MessageText matches the description of the
            // failed record retrieval.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public GetProjectRecordException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public GetProjectRecordException(string description)
            : base("GetProjectRecordException")
        {
            // Assigned first because FormatException copies this field into MessageText; calling
            // it before the assignment would show an empty message.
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
        public GetProjectRecordException(string description,
            Exception innerException)
            : base("GetProjectRecordException", innerException)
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
            // Base formatting runs first so this class's assignment below wins.
            base.FormatException();

            // The description becomes the whole message text; a null argument gives a null
            // MessageText, and the parameterless constructor skips this.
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
            // Base state is written before this class's own field.
            base.GetObjectData(info, context);
            // Records the value explicitly as a string under the key the protected constructor
            // reads with GetString.
            info.AddValue("description", description, typeof(string));
        }
    }
}

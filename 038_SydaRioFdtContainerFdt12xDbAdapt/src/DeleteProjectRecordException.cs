using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while deleting a project record at store.
    /// </summary>
    [Serializable]
    public class DeleteProjectRecordException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected DeleteProjectRecordException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description written by GetObjectData; the key "description" must stay
            // identical in both methods.
            description = info.GetString("description");

            // Reapplies formatting after deserialization so MessageText again equals the restored
            // description of the failed delete.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public DeleteProjectRecordException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public DeleteProjectRecordException(string description)
            : base("DeleteProjectRecordException")
        {
            // Assigned before FormatException, which copies this field into MessageText; calling
            // FormatException first would publish the initial empty string instead.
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
        public DeleteProjectRecordException(string description,
            Exception innerException)
            : base("DeleteProjectRecordException", innerException)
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
            // Base formatting is applied first, and the line below then overwrites MessageText
            // with this class's description.
            base.FormatException();

            // MessageText becomes exactly the description; a null argument leads to a null
            // MessageText, while the parameterless constructor never sets it here.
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
            // Writes the base exception state before adding this class's own field.
            base.GetObjectData(info, context);
            // Key must match the one read in the serialization constructor.
            info.AddValue("description", description);
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while locking a project object.
    /// </summary>
    [Serializable]
    public class LockRecordException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected LockRecordException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description saved by GetObjectData; the "description" key must be kept
            // in step between the two methods.
            description = info.GetString("description");

            // Reruns formatting so a deserialized LockRecordException shows the same MessageText
            // as the instance that was serialized.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public LockRecordException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public LockRecordException(string description)
            : base("LockRecordException")
        {
            // Set before FormatException because that method copies the field into MessageText;
            // the reverse order would show an empty message.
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
        public LockRecordException(string description,
            Exception innerException)
            : base("LockRecordException", innerException)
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
            // Base formatting first, so the assignment below decides the final MessageText.
            base.FormatException();

            // The description becomes the whole message text; a null description leads to a null
            // MessageText, and the default constructor skips this step.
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
            // Base state goes into the serialization data before this class adds its own value.
            base.GetObjectData(info, context);
            // Same key as read back by the protected constructor.
            info.AddValue("description", description);
        }
    }
}

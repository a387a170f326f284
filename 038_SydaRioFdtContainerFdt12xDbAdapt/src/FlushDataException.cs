using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while updating store records.
    /// </summary>
    [Serializable]
    public class FlushDataException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected FlushDataException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description stored by GetObjectData; the "description" key must match
            // in both methods.
            description = info.GetString("description");

            // Formats again so a deserialized FlushDataException carries the same MessageText
            // about the failed update.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public FlushDataException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public FlushDataException(string description)
            : base("FlushDataException")
        {
            // Set first because FormatException copies this field into MessageText; calling
            // FormatException earlier would show an empty message.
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
        public FlushDataException(string description,
            Exception innerException)
            : base("FlushDataException", innerException)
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
            // Base formatting runs first, leaving the line below to overwrite MessageText.
            base.FormatException();

            // MessageText becomes the description alone; a null description yields null, and the
            // default constructor leaves it unset.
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
            // Base state goes into the serialization data before this class's own value.
            base.GetObjectData(info, context);
            // Records the value explicitly as a string under the key the deserialization
            // constructor reads.
            info.AddValue("description", description, typeof(string));
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while saving DTM data to store.
    /// </summary>
    [Serializable]
    public class SaveDTMDataException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected SaveDTMDataException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description stored by GetObjectData; the key must stay "description" in
            // both methods.
            description = info.GetString("description");

            // Rebuilds MessageText after deserialization so it again equals the saved description
            // of the DTM save failure.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public SaveDTMDataException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public SaveDTMDataException(string description)
            : base("SaveDTMDataException")
        {
            // Set before FormatException because that method copies it into MessageText; swapping
            // the two lines would lose the text.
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
        public SaveDTMDataException(string description,
            Exception innerException)
            : base("SaveDTMDataException", innerException)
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
            // Base formatting is applied first so this class's assignment below has the final say.
            base.FormatException();

            // MessageText is replaced wholly by the description; a null argument gives null, and
            // the default constructor does not reach this line.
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
            // Base exception data is written before this class's own field.
            base.GetObjectData(info, context);
            // Stored under the key that the protected constructor reads.
            info.AddValue("description", description);
        }
    }
}

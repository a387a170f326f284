using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while saving DTM catalog data to store.
    /// </summary>
    [Serializable]
    public class SaveDTMCatalogueException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected SaveDTMCatalogueException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the description saved by GetObjectData; the "description" key must stay
            // identical in both methods.
            description = info.GetString("description");

            // Reapplies formatting so MessageText again equals the restored description of the
            // catalogue save failure.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public SaveDTMCatalogueException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public SaveDTMCatalogueException(string description)
            : base("SaveDTMCatalogueException")
        {
            // Must precede FormatException, which copies this field into MessageText; swapping the
            // two lines would leave the message empty.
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
        public SaveDTMCatalogueException(string description,
            Exception innerException)
            : base("SaveDTMCatalogueException", innerException)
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
            // Base formatting first, then the assignment below sets the final MessageText.
            base.FormatException();

            // The description replaces the message text entirely; null passes through as null, and
            // the parameterless constructor skips this.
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
            // Base fields are written before this class's entry.
            base.GetObjectData(info, context);
            // Key must match the one read in the deserialization constructor.
            info.AddValue("description", description);
        }
    }
}

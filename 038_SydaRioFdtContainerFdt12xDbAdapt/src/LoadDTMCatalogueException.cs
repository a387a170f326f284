using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while loading DTM catalog data from store.
    /// </summary>
    [Serializable]
    public class LoadDTMCatalogueException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected LoadDTMCatalogueException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description stored by GetObjectData; the "description" key must match
            // in both places or deserialization fails.
            description = info.GetString("description");

            // Formats again so a deserialized LoadDTMCatalogueException carries the same
            // MessageText as before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public LoadDTMCatalogueException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public LoadDTMCatalogueException(string description)
            : base("LoadDTMCatalogueException")
        {
            // Assigned before FormatException, which copies this field into MessageText; reversing
            // the order would show the initial empty text.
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
        public LoadDTMCatalogueException(string description,
            Exception innerException)
            : base("LoadDTMCatalogueException", innerException)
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
            // Base formatting is applied first so the line below overrides MessageText.
            base.FormatException();

            // MessageText becomes exactly the description; a null description gives a null
            // MessageText, and the default constructor leaves it unset.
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
            // Base state is serialized ahead of this class's own value.
            base.GetObjectData(info, context);
            // Stored under the key the protected constructor expects.
            info.AddValue("description", description);
        }
    }
}

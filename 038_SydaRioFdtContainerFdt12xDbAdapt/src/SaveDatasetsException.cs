using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while saving Engineering and DTM datasets to store.
    /// </summary>
    [Serializable]
    public class SaveDatasetsException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected SaveDatasetsException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the description saved by GetObjectData; the "description" key must stay
            // identical between the two methods.
            description = info.GetString("description");

            // Rebuilds MessageText so a deserialized SaveDatasetsException reports the same text
            // it had before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public SaveDatasetsException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public SaveDatasetsException(string description)
            : base("SaveDatasetsException")
        {
            // Must precede FormatException, which copies this field into MessageText; swapping the
            // two lines would lose the description.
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
        public SaveDatasetsException(string description,
            Exception innerException)
            : base("SaveDatasetsException", innerException)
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
            // Base formatting is applied first so the assignment below decides MessageText.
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
            // Base fields are serialized before this class adds its own.
            base.GetObjectData(info, context);
            // Records the value explicitly as a string, matching the GetString call on
            // deserialization.
            info.AddValue("description", description, typeof(string));
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while loading DTM data from store.
    /// </summary>
    [Serializable]
    public class LoadDTMDataException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected LoadDTMDataException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the description saved by GetObjectData; the "description" key must match
            // between the two methods.
            description = info.GetString("description");

            // Formats again so a deserialized LoadDTMDataException carries the same MessageText it
            // had before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public LoadDTMDataException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public LoadDTMDataException(string description)
            : base("LoadDTMDataException")
        {
            // Assigned first because FormatException copies this field into MessageText; running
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
        public LoadDTMDataException(string description,
            Exception innerException)
            : base("LoadDTMDataException", innerException)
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
            // Base formatting runs first, then the line below overwrites MessageText.
            base.FormatException();

            // The description becomes the entire message text; null stays null, and the
            // parameterless constructor never sets it here.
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
            // Writes the base state first, matching the order in which it is restored.
            base.GetObjectData(info, context);
            // Same key as used by the deserialization constructor.
            info.AddValue("description", description);
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when Adapter capabilities for Add Row is not supported.
    /// </summary>
    [Serializable]
    public class AddDTMRowException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected AddDTMRowException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description saved by GetObjectData; the key "description" must match in
            // both methods.
            description = info.GetString("description");

            // Rebuilds MessageText so a deserialized AddDTMRowException reports the same text it
            // had before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public AddDTMRowException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public AddDTMRowException(string description)
            : base("AddDTMRowException")
        {
            // Assigned before FormatException, which copies this field into MessageText; calling
            // it first would show an empty message.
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
        public AddDTMRowException(string description,
            Exception innerException)
            : base("AddDTMRowException", innerException)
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
            // Base formatting first, so the line below decides MessageText.
            base.FormatException();

            // MessageText becomes exactly the description; null passes through as null, and the
            // default constructor leaves it unset here.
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
            // Serializes base fields before adding this class's entry.
            base.GetObjectData(info, context);
            // Key shared with the protected constructor.
            info.AddValue("description", description);
        }
    }
}

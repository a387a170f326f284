using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when item not found
    /// at the store for a given key.
    /// </summary>
    [Serializable]
    public class ProjectRecordNotFoundException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public ProjectRecordNotFoundException()
        {
        }

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected ProjectRecordNotFoundException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description written by GetObjectData; the "description" key has to
            // match between the two methods.
            description = info.GetString("description");

            // Rebuilds MessageText so a deserialized ProjectRecordNotFoundException shows the same
            // text as the instance that was serialized.
            FormatException();
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public ProjectRecordNotFoundException(string description)
            : base("ProjectRecordNotFoundException")
        {
            // Set before FormatException because that method copies this field into MessageText;
            // the opposite order would publish an empty string.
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
        public ProjectRecordNotFoundException(string description,
            Exception innerException)
            : base("ProjectRecordNotFoundException", innerException)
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
            // Base formatting is done first, and the line below then replaces MessageText.
            base.FormatException();

            // MessageText becomes the description alone; a null argument yields null, and the
            // default constructor never reaches this line.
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
            // Base exception data is serialized before this class adds its value.
            base.GetObjectData(info, context);
            // Same key as the protected constructor reads.
            info.AddValue("description", description);
        }
    }
}

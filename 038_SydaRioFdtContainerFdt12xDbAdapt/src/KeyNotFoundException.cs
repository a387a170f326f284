using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when item not found
    /// at the store for a given key.
    /// </summary>
    [Serializable]
    public class KeyNotFoundException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected KeyNotFoundException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description written by GetObjectData; the "description" key must match
            // in both places or deserialization fails.
            description = info.GetString("description");

            // Reruns formatting so MessageText again equals the restored description of the
            // missing key.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public KeyNotFoundException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public KeyNotFoundException(string description)
            : base("KeyNotFoundException")
        {
            // Assigned before FormatException because that method copies this field into
            // MessageText; reversing the order would publish an empty string.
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
        public KeyNotFoundException(string description,
            Exception innerException)
            : base("KeyNotFoundException", innerException)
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
            // Base formatting first; the line below then has the last word on MessageText.
            base.FormatException();

            // MessageText becomes exactly the description; a null argument gives null, and the
            // default constructor never calls this.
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
            // Writes base state before this class adds its own field.
            base.GetObjectData(info, context);
            // Records the value explicitly as a string under the key read by the protected
            // constructor.
            info.AddValue("description", description, typeof(string));
        }
    }
}

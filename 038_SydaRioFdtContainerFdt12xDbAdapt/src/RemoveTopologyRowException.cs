using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while remove a row.
    /// </summary>
    [Serializable]
    public class RemoveTopologyRowException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected RemoveTopologyRowException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the description saved by GetObjectData; both methods must use the same
            // "description" key or deserialization fails.
            description = info.GetString("description");

            // Rebuilds MessageText after deserialization so it again equals the description of the
            // failed topology row removal.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public RemoveTopologyRowException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public RemoveTopologyRowException(string description)
            : base("RemoveTopologyRowException")
        {
            // Set before FormatException because that method copies this field into MessageText;
            // calling it earlier would publish an empty message.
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
        public RemoveTopologyRowException(string description,
            Exception innerException)
            : base("RemoveTopologyRowException", innerException)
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
            // Base formatting first; the assignment below then has the last word on MessageText.
            base.FormatException();

            // The description becomes the entire message text; a null argument yields null, and
            // the parameterless constructor never calls this.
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
            // Same key as the deserialization constructor reads.
            info.AddValue("description", description);
        }
    }
}

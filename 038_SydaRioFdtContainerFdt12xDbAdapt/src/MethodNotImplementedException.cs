using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when a functionality
    /// is not implemented by this adapter library.
    /// </summary>
    [Serializable]
    public class MethodNotImplementedException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected MethodNotImplementedException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the description saved by GetObjectData; the "description" key must stay
            // identical in both methods.
            description = info.GetString("description");

            // Formats again so a deserialized MethodNotImplementedException shows the same
            // MessageText it had before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public MethodNotImplementedException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public MethodNotImplementedException(string description)
            : base("MethodNotImplementedException")
        {
            // Set before FormatException, which copies this field into MessageText; swapping the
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
        public MethodNotImplementedException(string description,
            Exception innerException)
            : base("MethodNotImplementedException", innerException)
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
            // Base formatting is done first, and the assignment below then replaces MessageText.
            base.FormatException();

            // The description becomes the whole message text; null stays null, and the
            // parameterless constructor does not reach this line.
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
            // Base exception data is serialized before this class's entry.
            base.GetObjectData(info, context);
            // Records the value explicitly as a string, matching the GetString call in the
            // deserialization constructor.
            info.AddValue("description", description, typeof(string));
        }
    }
}

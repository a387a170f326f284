using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when Adapter capabilities for Add Row is not supported.
    /// </summary>
    [Serializable]
    public class AddRowException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected AddRowException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the value that GetObjectData stored under the "description" key; the key
            // string must match in both methods.
            description = info.GetString("description");

            // Rebuilds MessageText from the restored description, so a deserialized
            // AddRowException reports the same text it had before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public AddRowException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public AddRowException(string description)
            : base("AddRowException")
        {
            // Must be set before FormatException runs, because FormatException copies this field
            // into MessageText; swapping these two lines would leave the old empty text.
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
        public AddRowException(string description,
            Exception innerException)
            : base("AddRowException", innerException)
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
            // Runs the base formatting first so that the assignment below has the last word on
            // MessageText.
            base.FormatException();

            // The description replaces the message text outright; a null description gives a null
            // MessageText, while the default constructor never reaches this line.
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
            // Base state is written first; the base deserialization constructor reads its own
            // values before this class reads "description".
            base.GetObjectData(info, context);
            // Stored under the same key that the protected constructor reads back.
            info.AddValue("description", description);
        }
    }
}

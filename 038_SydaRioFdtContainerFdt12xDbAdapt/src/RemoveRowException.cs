using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while remove a row.
    /// </summary>
    [Serializable]
    public class RemoveRowException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected RemoveRowException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the value that GetObjectData stored under the "description" key; renaming
            // the key in only one of the two places makes deserialization fail.
            description = info.GetString("description");

            // Rebuilds MessageText from the restored description, so a deserialized
            // RemoveRowException reports the same text it had before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public RemoveRowException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public RemoveRowException(string description)
            : base("RemoveRowException")
        {
            // Must be set before FormatException runs, because FormatException copies this field
            // into MessageText; reversing the order would lose the description.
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
        public RemoveRowException(string description,
            Exception innerException)
            : base("RemoveRowException", innerException)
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
            // Base formatting runs first so that the assignment below overrides any MessageText
            // the base produced.
            base.FormatException();

            // The description replaces the message text entirely; passing null yields a null
            // MessageText, and the default constructor leaves it untouched.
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
            // Base data is written first, matching the order in which the deserialization
            // constructors restore it.
            base.GetObjectData(info, context);
            // Uses the same "description" key that the protected constructor reads.
            info.AddValue("description", description);
        }
    }
}

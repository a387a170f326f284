using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while remove a row.
    /// </summary>
    [Serializable]
    public class RemoveDTMRowException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected RemoveDTMRowException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the description stored by GetObjectData; renaming the "description" key
            // in only one method breaks deserialization.
            description = info.GetString("description");

            // Formats again so a deserialized RemoveDTMRowException shows the same MessageText it
            // had before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public RemoveDTMRowException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public RemoveDTMRowException(string description)
            : base("RemoveDTMRowException")
        {
            // Must be set before FormatException, which copies this field into MessageText;
            // swapping the two lines would lose the description.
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
        public RemoveDTMRowException(string description,
            Exception innerException)
            : base("RemoveDTMRowException", innerException)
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
            // Base formatting is applied first, and the assignment below then overrides
            // MessageText.
            base.FormatException();

            // The description becomes the whole message text; a null argument gives a null
            // MessageText, and the parameterless constructor skips this step.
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
            // Base exception state is written before this class's own value.
            base.GetObjectData(info, context);
            // Uses the same key that the deserialization constructor reads.
            info.AddValue("description", description);
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while saving Engineering data to store.
    /// </summary>
    [Serializable]
    public class SaveEngineeringDataException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected SaveEngineeringDataException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the description saved by GetObjectData; renaming the "description" key in only
            // one place breaks deserialization.
            description = info.GetString("description");

            // Reapplies formatting so the deserialized exception shows the same MessageText about
            // the failed save.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public SaveEngineeringDataException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public SaveEngineeringDataException(string description)
            : base("SaveEngineeringDataException")
        {
            // Must precede FormatException, which copies this field into MessageText; the opposite
            // order would show the initial empty text.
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
        public SaveEngineeringDataException(string description,
            Exception innerException)
            : base("SaveEngineeringDataException", innerException)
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
            // Base formatting first; the assignment below then overrides MessageText.
            base.FormatException();

            // The message text becomes exactly the description; a null argument gives a null
            // MessageText, and the default constructor leaves it unset here.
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
            // Serializes base state first, in the same order the constructors restore it.
            base.GetObjectData(info, context);
            // Key shared with the protected deserialization constructor.
            info.AddValue("description", description);
        }
    }
}

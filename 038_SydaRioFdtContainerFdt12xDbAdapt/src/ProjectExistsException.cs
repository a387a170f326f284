using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when a project with
    /// the given key already exists in store.
    /// </summary>
    [Serializable]
    public class ProjectExistsException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected ProjectExistsException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the description saved by GetObjectData; renaming the "description" key in
            // only one place breaks deserialization.
            description = info.GetString("description");

            // Reapplies formatting so a deserialized ProjectExistsException shows the same
            // MessageText it had before serialization.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public ProjectExistsException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public ProjectExistsException(string description)
            : base("ProjectExistsException")
        {
            // Assigned before FormatException, which copies this field into MessageText; the
            // reverse order would show the initial empty string.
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
        public ProjectExistsException(string description,
            Exception innerException)
            : base("ProjectExistsException", innerException)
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
            // Base formatting first, so the assignment below sets the final MessageText.
            base.FormatException();

            // The description becomes exactly the message text; a null argument gives null, and
            // the parameterless constructor never runs this.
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
            // Base data is written before this class adds its entry.
            base.GetObjectData(info, context);
            // Records the value explicitly as a string, matching the GetString call in the
            // protected constructor.
            info.AddValue("description", description, typeof(string));
        }
    }
}

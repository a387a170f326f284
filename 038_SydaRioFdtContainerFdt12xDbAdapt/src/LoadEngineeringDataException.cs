using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when internal error occurs 
    /// while loading Engineering data from store.
    /// </summary>
    [Serializable]
    public class LoadEngineeringDataException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected LoadEngineeringDataException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the description stored by GetObjectData; both methods must use the same
            // "description" key.
            description = info.GetString("description");

            // Formats again after deserialization so MessageText matches the restored description
            // of the failed load.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public LoadEngineeringDataException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public LoadEngineeringDataException(string description)
            : base("LoadEngineeringDataException")
        {
            // Assigned first because FormatException copies this field into MessageText; calling
            // it before the assignment would publish an empty string.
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
        public LoadEngineeringDataException(string description,
            Exception innerException)
            : base("LoadEngineeringDataException", innerException)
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
            // Base formatting runs first, leaving the line below to overwrite MessageText with the
            // description.
            base.FormatException();

            // MessageText is replaced by the description alone; a null argument yields null, and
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
            // Base fields are serialized before this class adds its own entry.
            base.GetObjectData(info, context);
            // Written under the key that the deserialization constructor expects.
            info.AddValue("description", description);
        }
    }
}

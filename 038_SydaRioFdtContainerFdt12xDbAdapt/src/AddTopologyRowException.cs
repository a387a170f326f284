using System;
using System.Runtime.Serialization;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// This is the exception thrown when Adapter capabilities for Add Row is not supported.
    /// </summary>
    [Serializable]
    public class AddTopologyRowException : DBAdapterException
    {
        /// <summary> 
        /// Holds a message providing additional details about why this exception was thrown. 
        /// </summary>
        private string description = string.Empty;

        /// <summary> 
        /// The constructor which is used during deerialization.  
        /// This constructor is protected should not be accessed by user. 
        /// </summary> 
        protected AddTopologyRowException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the description written by GetObjectData; the "description" key must be
            // kept identical in both methods.
            description = info.GetString("description");

            // Reruns formatting so MessageText matches the restored description of the failed
            // topology row add.
            FormatException();
        }

        /// <summary>
        /// Default constructor creates an instance of this
        /// exception class with no additional details about 
        /// the exception being provided.
        /// </summary>
        public AddTopologyRowException()
        {
        }

        /// <summary>
        /// Constructor creates an instance of this class with
        /// provided additional details about exception thrown.
        /// </summary>
        /// <param name="description">description of raised condition</param>
        public AddTopologyRowException(string description)
            : base("AddTopologyRowException")
        {
            // Stored first because FormatException copies this field into MessageText; the reverse
            // order would show the initial empty string.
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
        public AddTopologyRowException(string description,
            Exception innerException)
            : base("AddTopologyRowException", innerException)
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
            // Base formatting runs first, leaving the line below to set the final MessageText.
            base.FormatException();

            // MessageText is replaced by the description alone; null stays null, and the default
            // constructor never reaches this line.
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
            // Base data is serialized first, in the order the constructors restore it.
            base.GetObjectData(info, context);
            // Written under the key read by the protected constructor.
            info.AddValue("description", description);
        }
    }
}

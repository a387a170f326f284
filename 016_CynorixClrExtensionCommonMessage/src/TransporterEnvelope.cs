namespace Cynorix.ClrExtension.Common.Messages
{
    #region Type Imports

    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;

    #endregion

    /// <summary>
    /// Contains a transporter message and some meta data.
    /// </summary>
    [Serializable]
    public sealed class TransporterEnvelope
    {
        #region Fields

        /// <summary>
        /// The message type identifier.
        /// </summary>
        private readonly String _messageType;

        /// <summary>
        /// The message serialized as text.
        /// </summary>
        private readonly String _messageData;

        /// <summary>
        /// The optional binary manager.
        /// </summary>
        private readonly BinaryManager _binaryManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TransporterEnvelope"/> class.
        /// </summary>
        /// <param name="messageType">The message type identifier.</param>
        /// <param name="messageData">The message serialized as text.</param>
        /// <param name="binaryManager">The optional binary manager.</param>
        private TransporterEnvelope(String messageType,
            String messageData,
            BinaryManager binaryManager)
        {
            _messageType = messageType;
            _messageData = messageData;
            _binaryManager = binaryManager;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Packages a transporter message into an transporter envelope.
        /// </summary>
        /// <param name="transporterMessage">The transporter message being packaged.</param>
        /// <returns>
        /// The transporter envelope containing the given transporter message.
        /// </returns>
        public static TransporterEnvelope Package(TransporterMessage transporterMessage)
        {
            if (transporterMessage == null)
            {
                throw new ArgumentNullException("transporterMessage");
            }

            // Stays null for messages that are not an IBinaryProvider, so only binary-carrying
            // messages pay for a manager and Unpackage hands null to LoadBinary only when the
            // sender had none.
            BinaryManager binaryManager = null;

            IBinaryProvider binaryProvider = transporterMessage as IBinaryProvider;

            if (binaryProvider != null)
            {
                binaryManager = new BinaryManager();
                // Binary data is pulled out before XML serialization so large blobs travel beside
                // the text instead of inside it.
                binaryProvider.SaveBinary(binaryManager);
            }

            // The serializer is built for the runtime type, not TransporterMessage, so derived
            // members are written without a known-types list.
            DataContractSerializer serializer = new DataContractSerializer(transporterMessage.GetType());
            StringBuilder builder = new StringBuilder();

            using (XmlWriter xmlWriter = XmlWriter.Create(builder))
            {
                serializer.WriteObject(xmlWriter, transporterMessage);
            }

            // Done
            return new TransporterEnvelope(transporterMessage.GetType().AssemblyQualifiedName, builder.ToString(), binaryManager);
        }

        /// <summary>
        /// Unpackages the transporter message from the data in the transporter envelope.
        /// </summary>
        /// <returns>The transporter message.</returns>
        public TransporterMessage Unpackage()
        {
            // A type name that cannot be resolved leaves the serializer constructor with a null
            // type, and one that names no transporter message is refused, so unpackaging fails
            // before any XML is read.
            Type messageType = TypeParser.GetType(_messageType);
            if (messageType != null && !typeof(TransporterMessage).IsAssignableFrom(messageType))
            {
                throw new SerializationException("The envelope carries no transporter message: " + _messageType);
            }

            DataContractSerializer serializer = new DataContractSerializer(messageType);

            StringReader stringReader = null;

            TransporterMessage transporterMessage;

            try
            {
                stringReader = new StringReader(_messageData);
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    // Once XmlReader.Create succeeds the reader owns the string reader and
                    // disposes it, so the local is cleared to keep the finally block from
                    // disposing it a second time.
                    stringReader = null;
                    transporterMessage = (TransporterMessage)serializer.ReadObject(xmlReader);
                }
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Dispose();
                }
            }

            IBinaryProvider binaryProvider = transporterMessage as IBinaryProvider;

            if (binaryProvider != null)
            {
                // Binary data is restored only after the XML body is read, because the message
                // object must exist before it can take its binary parts back.
                binaryProvider.LoadBinary(_binaryManager);
            }

            return transporterMessage;
        }

        #endregion
    }
}

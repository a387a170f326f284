/*
 * Exception type for CANopen failures with the standard constructor set; the Serializable
 * attribute and the protected SerializationInfo constructor let instances be serialized and
 * restored.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class CanOpenException : Exception
    {
        public CanOpenException()
        {
        }

        public CanOpenException(string message) : base(message)
        {
        }

        public CanOpenException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected CanOpenException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

/*
 * A serializable exception that carries the id of the missing parameter alongside the message and
 * optional inner exception; the id is exposed through ParameterId.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Exceptions
{
    [Serializable()]
    public class ParameterNotFoundException : Exception
    {
        #region Fields
        private string _parameterId;
        #endregion

        #region Constructor
        public ParameterNotFoundException()
            : base()
        {
            // The parameterless form stores an empty id rather than null.
            _parameterId = string.Empty;
        }


        public ParameterNotFoundException(string parameterId, string message)
            : base(message)
        {
            _parameterId = parameterId;
        }


        public ParameterNotFoundException(string parameterId, string message, Exception reason)
            : base(message, reason)
        {
            _parameterId = parameterId;
        }


        /// <summary>
        /// Only the base Exception fields are restored here; _parameterId keeps its default of
        /// null, so ParameterId is null after deserialization.
        /// </summary>
        protected ParameterNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Properties
        public string ParameterId
        {
            get { return _parameterId; }
        }

        #endregion
    }
}

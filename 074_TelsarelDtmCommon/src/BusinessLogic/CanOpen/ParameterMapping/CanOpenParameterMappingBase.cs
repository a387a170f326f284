using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping
{
    /// <summary>
    /// This class is the base class used for providing 
    /// all sdo data information for behaviour describing automation component devices.
    /// </summary>
    public class CanOpenParameterMappingBase : IComparer<CanOpenParameterMappingBase>, IEquatable<CanOpenParameterMappingBase>
    {
        /// <summary>
        /// Initializes a new instance of the CanOpenParameterMappingBase class.
        /// </summary>
        /// <param name="parameterId">identifies the parameter</param>
        /// <param name="index">index for CANopen</param>
        /// <param name="subIndex">sub index for CANopen</param>
        /// <param name="length">data length</param>
        /// <param name="startAddress">start address</param>
        /// <param name="encodedData">Encoded data information</param>
        public CanOpenParameterMappingBase(string parameterId, ushort index, byte subIndex, uint length, uint startAddress, byte encodedData)
        {
            // A null or empty id throws, so Equals can call ParameterId.Equals without a null
            // check.
            if (string.IsNullOrEmpty(parameterId))
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Invalid parameterId.");
                throw new ArgumentException(message, "parameterId");
            }

            ParameterId = parameterId;
            Index = index;
            SubIndex = subIndex;
            Length = length;
            StartAddress = startAddress;
            EncodedData = encodedData;
        }

        /// <summary>
        /// Gets mapping job length.
        /// </summary>
        public uint Length { get; private set; }

        /// <summary>
        /// Gets mapping job subindex
        /// </summary>
        public byte SubIndex { get; private set; }

        /// <summary>
        /// Gets mapping job index
        /// </summary>
        public ushort Index { get; private set; }

        /// <summary>
        /// Gets mapping job parameter id
        /// </summary>
        public string ParameterId { get; private set; }

        /// <summary>
        /// Gets mapping job Start address
        /// </summary>
        public uint StartAddress { get; private set; }

        /// <summary>
        /// Gets mapping job Encoded data
        /// </summary>
        public byte EncodedData { get; private set; }

        public int Compare(CanOpenParameterMappingBase x, CanOpenParameterMappingBase y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            // CompareTo returns 0 for any non-null pair, so sorting keeps no meaningful order. A
            // non-null x with a null y gives 1.
            return x.CompareTo(y);
        }

        public bool Equals(CanOpenParameterMappingBase other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Mappings of different subclasses are never equal, even when id, index and subindex
            // match. Length, start address and encoded data are ignored.
            if (GetType() != other.GetType())
            {
                return false;
            }

            if (ParameterId.Equals(other.ParameterId) == false)
            {
                return false;
            }

            if (Index != other.Index)
            {
                return false;
            }

            if (SubIndex != other.SubIndex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Implementation of IComparable interface.
        /// </summary>
        /// <param name="other">Object to compare.</param>
        /// <returns>Object derefs compare. 0 - equal</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Implementation of IComparer do not accept static member")]
        public int CompareTo(CanOpenParameterMappingBase other)
        {
            if (other == null)
            {
                return 1;
            }

            return 0;
        }

        public void SetErrorInfo(string internalError, IParameterAccess parameterAccess)
        {
            if (parameterAccess == null)
            {
                throw new ArgumentNullException("parameterAccess");
            }

            // Only an OnlineValueParameter with a matching id is updated; otherwise the error is
            // dropped silently.
            var parameter = parameterAccess.AllParameters.FirstOrDefault(it => it.Id == this.ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                parameter.ErrorInfo = internalError;
                // The parameter is marked insecure along with the error text.
                parameter.IsInsecure = true;
            }
        }
    }
}

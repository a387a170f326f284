using System;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Online;
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping
{
    /// <summary>
    /// Represents a mapping between CANopen data and the parameters.
    /// </summary>
    public class CanOpenParameterMappingBase : IComparer<CanOpenParameterMappingBase>,IEquatable<CanOpenParameterMappingBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenParameterMappingBase"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="index">The index of the CANopen object.</param>
        /// <param name="subIndex">The subIndex of the CANopen object.</param>
        /// <param name="length">The length of the CANopen object.</param>
        /// <param name="startAddress">The start address in the CANopen device.</param>
        /// <param name="encodedData">The format of the CANopen data.</param>
        public CanOpenParameterMappingBase(
            string parameterId,
            ushort index,
            byte subIndex,
            uint length,
            uint startAddress,
            byte encodedData)
        {
            // A null or empty id is rejected, but an id made only of whitespace is accepted.
            if (string.IsNullOrEmpty(parameterId))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Invalid parameterId.", Array.Empty<object?>()),
                    nameof(parameterId));
            }

            this.ParameterId = parameterId;
            this.Index = index;
            this.SubIndex = subIndex;
            this.Length = length;
            this.StartAddress = startAddress;
            this.EncodedData = encodedData;
        }

        /// <summary>
        /// Length and StartAddress are uint here, while the SDO request builders take ushort, so
        /// values passed on there must stay within 0 to 65535.
        /// </summary>
        public uint Length { get; private set; }

        public byte SubIndex { get; private set; }

        public ushort Index { get; private set; }

        public string ParameterId { get; private set; }

        public uint StartAddress { get; private set; }

        public byte EncodedData { get; private set; }

        /// <summary>
        /// Compares the current CanOpenMappingBase with another mapping and
        /// returns an integer that indicates whether the current mapping precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="other">An other CanOpenMapping to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared.
        /// The return value has these meanings: Value Meaning Less than zero
        /// This object is less than the other parameter.
        /// Zero - This object is equal to other. Greater than zero
        /// This object is greater than other.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Implementation of IComparer do not accept static member")]
        public int CompareTo(CanOpenParameterMappingBase other)
        {
            // Any two non-null mappings rank as equal; only a null other ranks below this one.
            if (other == null)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Compares the x with y and
        /// returns an integer that indicates whether the x precedes, follows, or occurs in the same position in the sort order as the y.
        /// </summary>
        /// <param name="x">An  CanOpenMapping.</param>
        /// <param name="y">An other CanOpenMapping to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared.
        /// The return value has these meanings: Value Meaning Less than zero
        /// This object is less than the other parameter.
        /// Zero - This object is equal to other. Greater than zero
        /// This object is greater than other.</returns>
        public int Compare(CanOpenParameterMappingBase x, CanOpenParameterMappingBase y)
        {
            // Reference check first, so two nulls or the same instance give 0. A null x sorts
            // first, and a null y reaches CompareTo and gives 1.
            if (x == y)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            return x.CompareTo(y);
        }

        /// <summary>
        /// Indicates whether the current CanOpenMappingBase is equal to another mapping.
        /// </summary>
        /// <param name="other">A CanOpenMapping to compare with this instance.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(CanOpenParameterMappingBase other)
        {
            // Equality needs the same runtime type, an ordinal, case-sensitive match of the
            // parameter id, and the same index and sub index. Length, start address and encoded
            // data are ignored, so mappings differing only in those count as duplicates.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Exact type match, so a base instance never equals a derived one with the same
            // fields.
            if (this.GetType() != other.GetType())
            {
                return false;
            }

            if (!this.ParameterId.Equals(other.ParameterId))
            {
                return false;
            }

            if (!this.Index.Equals(other.Index))
            {
                return false;
            }

            if (!this.SubIndex.Equals(other.SubIndex))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the parameter error info in the <see cref="OnlineParameter"/> based on the parameters id.
        /// </summary>
        /// <param name="internalError">The internal error.</param>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="parameterAccess"/> is <c>null</c>.</exception>
        public void SetErrorInfo(string internalError, IParameterAccess parameterAccess)
        {
            if (parameterAccess == null)
            {
                throw new ArgumentNullException(nameof(parameterAccess));
            }

            // Only the first parameter with this id is marked, and only if it is an
            // OnlineValueParameter. Otherwise nothing happens and no error is raised. The marked
            // parameter is also flagged as insecure.
            var parameter = parameterAccess.AllParameters.FirstOrDefault(
                   it => it.Id == this.ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                parameter.ErrorInfo = internalError;
                parameter.IsInsecure = true;
            }
        }
    }
}

using System;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace SydaRio.DtmManager.Communication.Modbus.ParameterMapping
{
    /// <summary>
    /// Modbus parameter mapping base class.
    /// </summary>
    public abstract class ModbusParameterMappingBase : IComparable<ModbusParameterMappingBase>, IEquatable<ModbusParameterMappingBase>
    {
        #region Protected constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusParameterMappingBase"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="address">The register address.</param>
        /// <param name="bitPosition">The bit position.</param>
        /// <param name="bitLength">The bit length.</param>
        /// <exception cref="ArgumentException">When something is wrong.</exception>
        protected ModbusParameterMappingBase(String parameterId, UInt16 address, Int32 bitPosition, Int32 bitLength)
        {
            if (String.IsNullOrEmpty(parameterId))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Argument parameterId can't be null or empty."), "parameterId");
            }
            if (!IsValidBitPosition(bitPosition))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The bitPosition should be within 0 ~ 15."), "bitPosition");
            }
            if (!IsValidBitLength(bitLength))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Invalid bitLength."), "bitLength");
            }
            // The constructor checks the bit position and length before they are stored. A mapping
            // fits in one register or fills whole registers from bit 0. Example: bit position 0
            // with length 32 is valid; bit position 8 with length 16 throws.
            if (!IsCorrectParameterMapping(bitPosition, bitLength))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Invalid combination of bitPosition and bitLength. The parameter should either can be accommodated in one register or fully occupies multiple of registers."));
            }
            Address = address;
            ParameterId = parameterId;
            BitPosition = bitPosition;
            BitLength = bitLength;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets parameter id.
        /// </summary>
        public String ParameterId { get; private set; }

        /// <summary>
        /// Gets the memory address.
        /// </summary>
        /// <remarks>Either coil address, holding/input register address.</remarks>
        public UInt16 Address { get; private set; }

        /// <summary>
        /// Gets the bit poistion.
        /// </summary>
        public Int32 BitPosition { get; private set; }

        /// <summary>
        /// Gets the bit length.
        /// </summary>
        public Int32 BitLength { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the error info to specified parameter access.
        /// </summary>
        /// <param name="errorInfo">The error info.</param>
        /// <param name="parameterAccess">The parameter access.</param>
        public void SetErrorInfo(String errorInfo,  SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess)
        {
            if (parameterAccess == null)
            {
                throw new System.ArgumentNullException("parameterAccess");
            }
            // Unlike the value methods, this searches AllParameters by id instead of calling
            // GetParameter.
            OnlineValueParameter parameter = parameterAccess.AllParameters.FirstOrDefault(it => it.Id == ParameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                parameter.ErrorInfo = errorInfo;
                // An error mark sets the value as insecure until the next valid read clears it.
                parameter.IsInsecure = true;
            }
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="leftOperand">The left operand.</param>
        /// <param name="rightOperand">The right operand.</param>
        /// <returns>True if left operand equals to right operand, false otherwise.</returns>
        public static Boolean operator ==(ModbusParameterMappingBase leftOperand, ModbusParameterMappingBase rightOperand)
        {
            // The casts to Object compare references, because this operator is overloaded and
            // would otherwise call itself.
            if (((Object)leftOperand) == null)
            {
                return ((Object)rightOperand) == null;
            }
            return leftOperand.Equals(rightOperand);
        }

        /// <summary>
        /// Non-equality operator.
        /// </summary>
        /// <param name="leftOperand">The left operand.</param>
        /// <param name="rightOperand">The right operand.</param>
        /// <returns>True if left operand doesn't equal to right operand, false otherwise.</returns>
        public static Boolean operator !=(ModbusParameterMappingBase leftOperand, ModbusParameterMappingBase rightOperand)
        {
            return !(leftOperand == rightOperand);
        }

        /// <summary>
        /// Greater than operator.
        /// </summary>
        /// <param name="leftOperand">The left operand.</param>
        /// <param name="rightOperand">The right operand.</param>
        /// <returns>True if left operand greater than right operand, false otherwise.</returns>
        public static Boolean operator >(ModbusParameterMappingBase leftOperand, ModbusParameterMappingBase rightOperand)
        {
            return Compare(leftOperand, rightOperand) > 0;
        }

        /// <summary>
        /// Less than operator.
        /// </summary>
        /// <param name="leftOperand">The left operand.</param>
        /// <param name="rightOperand">The right operand.</param>
        /// <returns>True if left operand less than right operand, false otherwise.</returns>
        public static Boolean operator <(ModbusParameterMappingBase leftOperand, ModbusParameterMappingBase rightOperand)
        {
            return Compare(leftOperand, rightOperand) < 0;
        }

        /// <summary>
        /// Compares the specified left operand.
        /// </summary>
        /// <param name="leftOperand">The left operand.</param>
        /// <param name="rightOperand">The right operand.</param>
        /// <returns>A signed integer that indicates the relationship between leftOperand and rightOperand.</returns>
        public static Int32 Compare(ModbusParameterMappingBase leftOperand, ModbusParameterMappingBase rightOperand)
        {
            if (Object.ReferenceEquals(leftOperand, rightOperand))
            {
                return 0;
            }
            if (((Object)leftOperand) == null)
            {
                // A null value sorts before any mapping; two nulls are equal through the reference
                // check above.
                return -1;
            }
            return leftOperand.CompareTo(rightOperand);
        }

        /// <summary>
        /// System.Object equality.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>True if objective equals to this object, false otherwise.</returns>
        public override Boolean Equals(Object obj)
        {
            ModbusParameterMappingBase other = obj as ModbusParameterMappingBase;
            // The cast to Object makes this a reference check and not a call to the overloaded
            // operator.
            if (other == (Object)null)
            {
                return false;
            }
            else
            {
                return this.Equals(other);
            }
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override Int32 GetHashCode()
        {
            // This uses the same fields as Equals, except the type, so equal mappings always give
            // the same hash.
            return ParameterId.GetHashCode() ^ Address ^ BitPosition ^ BitLength;
        }

        /// <summary>
        /// IEquatable equality.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>True if other object equals to this object, false otherwise.</returns>
        public Boolean Equals(ModbusParameterMappingBase other)
        {
            // This goes through the overloaded == operator, whose left-null branch only compares
            // references, so it cannot loop.
            if (other == null)
            {
                return false;
            }
            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }
            // A coil and a discrete input with the same id, address and bits are not equal,
            // because the type is compared too.
            if (this.GetType() != other.GetType())
            {
                return false;
            }
            if (!this.ParameterId.Equals(other.ParameterId))
            {
                return false;
            }
            if (this.Address != other.Address)
            {
                return false;
            }
            if (this.BitPosition != other.BitPosition)
            {
                return false;
            }
            if (this.BitLength != other.BitLength)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares with other object for ordering.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>A signed integer that indicates the relationship between this object and other object.</returns>
        public Int32 CompareTo(ModbusParameterMappingBase other)
        {
            // A null value sorts after this mapping, matching the static Compare method.
            if (other == (ModbusParameterMappingBase)(null))
            {
                return 1;
            }
            // The sort order is address, then bit position, which is the order that the
            // multiple-register split needs. The parameter id is not compared, so a result of 0
            // does not mean the two are equal.
            if (Address > other.Address)
            {
                return 1;
            }
            if (Address < other.Address)
            {
                return -1;
            }
            if (BitPosition > other.BitPosition)
            {
                return 1;
            }
            if (BitPosition < other.BitPosition)
            {
                return -1;
            }
            return 0;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Judges whether a given bit position is valid.
        /// </summary>
        /// <param name="bitPosition">The specified position.</param>
        /// <returns>Valid/Invalid</returns>
        private Boolean IsValidBitPosition(Int32 bitPosition)
        {
            if ((bitPosition < 0) || (bitPosition > 15))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Judges whether bit length is valid.
        /// </summary>
        /// <param name="bitLength">The specified bit length.</param>
        /// <returns>Valid/Invalid</returns>
        private Boolean IsValidBitLength(Int32 bitLength)
        {
            if (bitLength <= 0)
            {
                return false;
            }
            // A coil or a discrete input is one bit, so only a length of 1 is allowed for them.
            // This check runs in the base constructor, but a type test on this already sees the
            // derived type.
            if (this is CoilParameterMapping || this is DiscreteInputParameterMapping)
            {
                if (bitLength != 1)
                {
                    return false;
                }
            }
            // There is no upper limit here; a long length is only limited by the whole-register
            // rule.
            return true;
        }

        /// <summary>
        /// Judges whether a pair of bit position and bit length is a correct parameter mapping.
        /// </summary>
        /// <param name="bitPosition">The bit position.</param>
        /// <param name="bitLength">The bit length.</param>
        /// <returns>True if correct, false otherwise.</returns>
        private Boolean IsCorrectParameterMapping(Int32 bitPosition, Int32 bitLength)
        {
            if (DoesOccupyMoreThanOneRegister(bitPosition, bitLength) && DoesNotFullyOccpyMultipleRegisters(bitPosition, bitLength))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Judges whether occupy more than one register.
        /// </summary>
        /// <param name="bitPosition">The bit position.</param>
        /// <param name="bitLength">The bit length.</param>
        /// <returns>True if occupy more than one register, false otherwise.</returns>
        private Boolean DoesOccupyMoreThanOneRegister(Int32 bitPosition, Int32 bitLength)
        {
            // Example: bit position 8 with length 8 ends at 16 and fits; bit position 8 with
            // length 9 does not fit.
            return ((bitPosition + bitLength) > ModbusMappingConstants.BitCountOfOneRegister);
        }

        /// <summary>
        /// Judges whether not fully occpy multiple registers.
        /// </summary>
        /// <param name="bitPosition">The bit position.</param>
        /// <param name="bitLength">The bit length.</param>
        /// <returns>True if not fully occpy, false otherwise.</returns>
        private Boolean DoesNotFullyOccpyMultipleRegisters(Int32 bitPosition, Int32 bitLength)
        {
            // A mapping that spans registers must start at bit 0 and end on a register boundary.
            // Example: bit position 0 with length 48 is valid.
            if (bitPosition != 0)
            {
                return true;
            }
            if ((bitPosition + bitLength) % ModbusMappingConstants.BitCountOfOneRegister != 0)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}

using System;
using System.IO;
using System.Linq;

using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This type represents the common parameter type for all offline off parameter types.
    /// </summary>
    public abstract class OfflineParameter : ParameterCore
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueSource"> Value source of the parameter. </param>
        protected OfflineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        #region Common Properties

        /// <summary>
        /// Get or set whether the parameter is editable or will be read only via user interface.
        /// </summary>
        public bool IsEditable
        {
            get { return GetInternalValue<bool>((int) OfflinePropertyId.IsEditable); }
            set { SetValueByConstant((int)OfflinePropertyId.IsEditable, value, true); }
        }

        /// <summary>
        /// Gets or sets whether the parameter is valid.
        /// </summary>
        /// <remarks>
        /// IsValid = false indicates an error that this offline parameter published to the user interface device.
        /// In that scenario typically the device failed to manipulate the parameter due to an error.
        /// </remarks>
        public bool IsValid
        {
            get { return GetInternalValue<bool>((int)OfflinePropertyId.IsValid); }
            set { SetValueByConstant((int)OfflinePropertyId.IsValid, value, true); }
        }

        /// <summary>
        /// Gets or sets the label of this parameter.
        /// </summary>
        /// <remarks>
        /// The label is a short text which could be displayed along with the parameter value.
        /// </remarks>
        public ResourceToken Label
        {
            get { return GetInternalValue<ResourceToken>((int)OfflinePropertyId.Label); }
            set { SetValueByConstant((int)OfflinePropertyId.Label, value, true); }
        }

        /// <summary>
        /// Gets or sets the description of this parameter.
        /// </summary>
        /// <remarks>
        /// The description is a longer text describing the parameter in more detail.
        /// </remarks>
        public ResourceToken Description
        {
            get { return GetInternalValue<ResourceToken>((int)OfflinePropertyId.Description); }
            set { SetValueByConstant((int)OfflinePropertyId.Description, value, true); }
        }

        /// <summary>
        /// Gets or sets the unit of the value stored in this parameter.
        /// </summary>
        /// <remarks>
        /// If the parameter doesn't represent a physical value typically <see cref="ResourceToken.Empty"/> is used.
        /// </remarks>
        public ResourceToken Unit
        {
            get { return GetInternalValue<ResourceToken>((int)OfflinePropertyId.Unit); }
            set { SetValueByConstant((int)OfflinePropertyId.Unit, value, true); }
        }

        /// <summary>
        /// Gets the state of the parameter.
        /// </summary>
        /// <returns> The parameter state. </returns>
        public ParameterState GetState()
        {
            // IsValid is checked first, so an invalid parameter reports Invalid even when it is
            // also dirty.
            return IsValid
                       ?
                           (IsDirty ? ParameterState.Modified : ParameterState.Normal)
                       : ParameterState.Invalid;
        }

        /// <summary>
        /// Gets or sets the validation error code of this parameter if the parameter is in an invalid state.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The error code is a static resource which can be read from the functional device type description.
        /// The error code typically represents the reason why the parameter state is invalid.
        /// </para>
        /// <para>
        /// Setting the <see cref="ValidationError"/> does not cause a validation error state.
        /// Use <see cref="IsValid"/> to indicate an invalid state.
        /// </para>
        /// </remarks>
        public ResourceToken ValidationError
        {
            get { return GetInternalValue<ResourceToken>((int)OfflinePropertyId.ValidationError); }
            set { SetValueByConstant((int)OfflinePropertyId.ValidationError, value, true); }
        }

        /// <summary>
        /// Gets or sets whether this parameter should be shown to the user.
        /// </summary>
        /// <remarks>
        /// <c>IsVisible</c> should be <see langword="false"/> if the parameter should not be shown to the user at all.
        /// In such case the parameter should not be displayed neither to a device control nor to a device user interface.
        /// However internally it is still exposed by the FDT interfaces and typically resides obscured in the parameter
        /// tree.
        /// How the user interface should represents invisible parameters is out of scope of this
        /// component.
        /// </remarks>
        public bool Visible
        {
            get { return GetInternalValue<bool>((int)OfflinePropertyId.Visible); }
            set { SetValueByConstant((int)OfflinePropertyId.Visible, value, true); }
        }

        /// <summary>
        /// Serializes the offline parameter
        /// </summary>
        /// <returns> Byte array with serialized parameter. It should be used with method Deserialize(byte[] data). </returns>
        public byte[] Serialize()
        {
            // Any exception thrown by WriteData propagates and no partial array is returned.
            using (var memoryStream = new MemoryStream())
            {
                var outWriter = new BinaryWriter(memoryStream);
                WriteData(outWriter);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Deserializes offline parameter
        /// </summary>
        /// <param name="data"> Byte array with serialized parameter (created by method Serialize()) </param>
        public void Deserialize(byte[] data)
        {
            // The stream is opened read-only over the caller's array; a null array makes the
            // MemoryStream constructor throw ArgumentNullException.
            using (var memoryStream = new MemoryStream(data, false))
            {
                var inputReader = new BinaryReader(memoryStream);
                ReadData(inputReader);
            }
        }

        #endregion

        #region IO / Serialization

        /// <summary>
        /// Write parameter data.
        /// </summary>
        /// <param name="binaryWriter"> Binary writer interface used for writing the data. </param>
        /// <exception cref="ArgumentNullException"> A parameter is null. </exception>
        /// <exception cref="IOException"> Unable to write into the binary writer interface (e.g. stream is closed). </exception>
        protected virtual void WriteData(BinaryWriter binaryWriter)
        {
            if (binaryWriter == null)
            {
                throw new ArgumentNullException("binaryWriter");
            }

            // The field order written here is the wire format; ReadData must read the same fields
            // in the same order, and subclasses append their own data after this block.
            binaryWriter.Write(IsEditable);
            binaryWriter.Write(IsValid);
            binaryWriter.Write(Visible);
            // WriteToken throws ArgumentNullException for a null token, so Label must be set before
            // serializing; a missing Unit or Description is written as an empty constant token,
            // which ReadToken reads back. Only ValidationError is written as nullable.
            WriteToken(binaryWriter, Label);
            WriteToken(binaryWriter, Unit ?? new ResourceToken(string.Empty));
            WriteToken(binaryWriter, Description ?? new ResourceToken(string.Empty));
            WriteNullableToken(binaryWriter, ValidationError);
        }

        /// <summary>
        /// Read parameter data.
        /// </summary>
        /// <param name="binaryReader"> Binary reader interface use for reading the data. </param>
        /// <exception cref="ArgumentNullException"> A parameter is null. </exception>
        /// <exception cref="IOException"> Unable to read from the binary reader interface (e.g. stream is closed). </exception>
        protected virtual void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null)
            {
                throw new ArgumentNullException("binaryReader");
            }

            // The third argument is false here while the property setters pass true, so restoring
            // does not go through the same path as a user edit.
            SetValueByConstant((int)OfflinePropertyId.IsEditable, binaryReader.ReadBoolean(), false);
            SetValueByConstant((int)OfflinePropertyId.IsValid, binaryReader.ReadBoolean(), false);
            SetValueByConstant((int)OfflinePropertyId.Visible, binaryReader.ReadBoolean(), false);
            // The three tokens and the nullable token restore Label, Unit, Description and
            // ValidationError in the order WriteData wrote them.
            SetValueByConstant((int)OfflinePropertyId.Label, ReadToken(binaryReader), false);
            SetValueByConstant((int)OfflinePropertyId.Unit, ReadToken(binaryReader), false);
            SetValueByConstant((int)OfflinePropertyId.Description, ReadToken(binaryReader), false);
            // The nullable token is read last, matching WriteNullableToken in WriteData; moving
            // either call shifts every field a subclass reads after it.
            SetValueByConstant((int)OfflinePropertyId.ValidationError, ReadNullableToken(binaryReader), false);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Read a resource token.
        /// </summary>
        /// <param name="binaryReader"> Binary reader interface use for reading the data. </param>
        /// <returns> Deserialized resource token. </returns>
        /// <exception cref="ArgumentNullException"> A parameter is null. </exception>
        /// <exception cref="IOException"> Unable to read from the binary reader interface (e.g. stream is closed). </exception>
        protected static ResourceToken ReadToken(BinaryReader binaryReader)
        {
            if (binaryReader == null)
            {
                throw new ArgumentNullException("binaryReader");
            }
            return ResourceToken.Deserialize(binaryReader);
        }

        /// <summary>
        /// Read a nullable resource token.
        /// </summary>
        /// <param name="binaryReader"> Binary reader interface use for reading the data. </param>
        /// <returns> Deserialized resource token. Can be <see langword="null"/>. </returns>
        /// <exception cref="ArgumentNullException"> A parameter is null. </exception>
        /// <exception cref="IOException"> Unable to read from the binary reader interface (e.g. stream is closed). </exception>
        protected static ResourceToken ReadNullableToken(BinaryReader binaryReader)
        {
            if (binaryReader == null)
            {
                throw new ArgumentNullException("binaryReader");
            }
            // The flag is true when the token is null, the opposite of a "has value" marker; it
            // must match WriteNullableToken.
            bool isNull = binaryReader.ReadBoolean();
            return isNull ? null : ResourceToken.Deserialize(binaryReader);
        }

        /// <summary>
        /// Write a resource token.
        /// </summary>
        /// <param name="binaryWriter"> Binary writer interface use for writing the data. </param>
        /// <param name="value"> Resource token which should be serialized. </param>
        /// <exception cref="ArgumentNullException"> A parameter is null. </exception>
        /// <exception cref="IOException"> Unable to write into the binary writer interface (e.g. stream is closed). </exception>
        protected static void WriteToken(BinaryWriter binaryWriter, ResourceToken value)
        {
            if (binaryWriter == null)
            {
                throw new ArgumentNullException("binaryWriter");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            value.Serialize(binaryWriter);
        }

        /// <summary>
        /// Write a nullable resource token.
        /// </summary>
        /// <param name="binaryWriter"> Binary writer interface use for writing the data. </param>
        /// <param name="value"> Resource token which should be serialized. Can be <see langword="null"/>. </param>
        /// <exception cref="ArgumentNullException"> A parameter is null. </exception>
        /// <exception cref="IOException"> Unable to write into the binary writer interface (e.g. stream is closed). </exception>
        protected static void WriteNullableToken(BinaryWriter binaryWriter, ResourceToken value)
        {
            if (binaryWriter == null)
            {
                throw new ArgumentNullException("binaryWriter");
            }
            // Writes a one-byte flag, then the token only when present, so a null token costs one
            // byte.
            bool isNull = (value == null);
            binaryWriter.Write(isNull);
            if (!isNull)
            {
                value.Serialize(binaryWriter);
            }
        }

        /// <summary>
        /// Write a nullable string
        /// </summary>
        /// <param name="binaryWriter"> Binary writer interface use for writing the data. </param>
        /// <param name="value"> String which should be serialized. Can be <see langword="null"/>. </param>
        /// <exception cref="ArgumentNullException"> A parameter is null. </exception>
        /// <exception cref="IOException"> Unable to write into the binary writer interface (e.g. stream is closed). </exception>
        protected static void WriteNullable(BinaryWriter binaryWriter, string value)
        {
            if (binaryWriter == null)
            {
                throw new ArgumentNullException("binaryWriter");
            }
            // Same layout as WriteNullableToken: a true flag means null, otherwise BinaryWriter
            // writes a length-prefixed string.
            bool isNull = (value == null);
            binaryWriter.Write(isNull);
            if (!isNull)
            {
                binaryWriter.Write(value);
            }
        }

        /// <summary>
        /// Read a nullable string
        /// </summary>
        /// <param name="binaryReader"> Binary reader interface use for reading the data. </param>
        /// <returns> Deserialized string. Can be <see langword="null"/>. </returns>
        /// <exception cref="ArgumentNullException"> A parameter is null. </exception>
        /// <exception cref="IOException"> Unable to read from the binary reader interface (e.g. stream is closed). </exception>
        protected static string ReadNullable(BinaryReader binaryReader)
        {
            if (binaryReader == null)
            {
                throw new ArgumentNullException("binaryReader");
            }
            bool isNull = binaryReader.ReadBoolean();
            return isNull ? null : binaryReader.ReadString();
        }

        #endregion
    }
}

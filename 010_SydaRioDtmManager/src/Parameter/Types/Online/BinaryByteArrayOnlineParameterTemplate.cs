/*
 * Defines a parameter template whose values are byte arrays, and the value handling those values
 * need. The template's constructor passes the byte array parameter's type id to the base class,
 * and CreateProperties adds three dynamically stored properties. The nested type copies and
 * compares values element by element, gives an empty array as the default, and refuses stream
 * reading and writing.
 */
using System;
using System.IO;

using SydaRio.DtmManager.Parameter;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;


namespace SydaRio.DtmManager.Parameter.Types.Online {
  /// <summary>
  /// Template for parameters of type byte array.
  /// </summary>
  public class BinaryByteArrayOnlineParameterTemplate : OnlineParameterTemplateBase<BinaryByteArrayOnlineParameter> {
    #region Constructors

    /// <summary>
    /// The type id comes from the parameter class, so the template and its parameter are tied to
    /// the same id.
    /// </summary>
    public BinaryByteArrayOnlineParameterTemplate()
      : base(BinaryByteArrayOnlineParameter.ParameterTypeId) {
    }

    #endregion

    #region Methods

    /// <summary>
    /// The base properties are created first, so the three constraint properties below are added
    /// alongside them.
    /// </summary>
    protected override void CreateProperties() {
      base.CreateProperties();
      AddProperty(Core.ConstraintId.StringLength, null, StorageClass.Dynamic, new BinaryByteArrayType(), null);
      AddProperty(Core.ConstraintId.BinaryData, null, StorageClass.Dynamic, new BinaryByteArrayType(), null);
      AddProperty(Core.ConstraintId.ValidationType, null, StorageClass.Dynamic, new DistinctValuesType(), null);
    }

    #endregion

    #region Fields

    /// <summary>
    /// Marked mutable because a byte array can be changed in place, so stored values are copied
    /// with CreateDeepCopy rather than shared.
    /// </summary>
    internal class BinaryByteArrayType : TypeInfoBase {
      public override bool IsMutableType {
        get { return true; }
      }

      /// <summary>
      /// Creates a full copy of the stored value object.
      /// </summary>
      /// <returns>
      /// Full copy of this instance.
      /// </returns>
      public override object CreateDeepCopy(object value) {
        // bytes are immutable, so a copy of the array is sufficient
        return ((byte[])value).Clone();
      }

      /// <summary>
      /// Values of this type cannot go through the stream path: both directions throw
      /// NotSupportedException.
      /// </summary>
      public override void WriteValueToStream(object value, Stream outStream) {
        throw new NotSupportedException();
      }

      public override object ReadValueFromStream(Stream inStream) {
        throw new NotSupportedException();
      }

      /// <summary>
      /// The constraints argument is ignored, and each call returns a new zero-length array.
      /// </summary>
      public override object GetDefaultValue(object constraints) {
        return new Byte[] { };
      }

      /// <summary>
      /// Equality is by content: {1,2} and a separate {1,2} are equal, {1,2} and {1,3} differ at
      /// index 1, and null equals only null.
      /// </summary>
      public override bool AreEquals(object value1, object value2) {
        if (value1 == null) {
          return value2 == null;
        }
        // same instance
        if (ReferenceEquals(value1, value2)) {
          return true;
        }
        // A non-array of the same runtime type as the other value still fails at the casts below
        // and returns false.
        if (value2 == null || value1.GetType() != value2.GetType()) {
          return false;
        }
        var composite1 = value1 as Byte[];
        var composite2 = value2 as Byte[];
        if (composite1 == null || composite2 == null) {
          return false;
        }
        if (composite1.Length != composite2.Length) {
          return false;
        }
        for (var i = 0; i < composite1.Length; i++) {
          if (composite1[i] != composite2[i]) {
            return false;
          }
        }
        return true;
      }
    }

    #endregion

  }
}

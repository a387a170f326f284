/*
 * Describes an offline parameter that holds a byte array. The template registers its value,
 * default value and distinct values properties, and the nested type tells the property system how
 * byte arrays are copied, defaulted and compared. Because arrays can be changed in place, the type
 * is marked mutable and copies are made by cloning the array.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.ParameterDataBinding;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    public class BinaryByteArrayOfflineParameterTemplate : OfflineParameterTemplateBase<BinaryByteArrayOfflineParameter>
    {
        public BinaryByteArrayOfflineParameterTemplate()
            : base(BinaryByteArrayOfflineParameter.ParameterTypeId)
        {
        }

        protected override void CreateProperties()
        {
            base.CreateProperties();

            // All three properties start as null with dynamic storage. Value and default value
            // share the byte array type, while distinct values use the list comparison of
            // DistinctValuesType.
            AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new BinaryByteArrayType());
            AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new BinaryByteArrayType());
            AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType());
        }

        internal class BinaryByteArrayType : TypeInfoBase
        {
            public override bool IsMutableType
            {
                get
                { 
                    return true;
                }
            }

            public override object CreateDeepCopy(object value)
            {
                return ((byte[]) value).Clone();
            }

            public override object GetDefaultValue(object constraints)
            {
                // Returns a new empty array on every call, so no two callers share one default
                // instance.
                return new byte[] {};
            }

            /// <summary>
            /// Nulls are handled first, then identical references, then runtime types and lengths,
            /// and finally the bytes in order. For example, {1, 2} against {1, 3} passes the length
            /// check and fails at index 1.
            /// </summary>
            public override bool AreEquals(object value1, object value2)
            {
                if (value1 == null)
                {
                    return value2 == null;
                }

                if (ReferenceEquals(value1, value2))
                {
                    return true;
                }

                if (value2 == null)
                {
                    return false;
                }

                if (value1.GetType() != value2.GetType())
                {
                    return false;
                }

                var byteArray1 = value1 as byte[];
                var byteArray2 = value2 as byte[];

                if (byteArray1 == null || byteArray2 == null)
                {
                    return false;
                }

                if (byteArray1.Length != byteArray2.Length)
                {
                    return false;
                }

                for (var i = 0; i < byteArray1.Length; i++)
                {
                    if (byteArray1[i] != byteArray2[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }
}

/*
 * Describes the float-array online parameter to the framework. CreateProperties declares Value,
 * DefaultValue and an optional DisplayFormat, and the nested type info supplies copying, defaults
 * and comparison for float arrays. Passing the parameter's type id to the base constructor binds
 * this template to BinaryFloatArrayOnlineParameter.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Online;
using System;
using System.IO;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Online
{
    public class BinaryFloatArrayOnlineParameterTemplate : OnlineParameterTemplateBase<BinaryFloatArrayOnlineParameter>
    {
        #region Constructors

        public BinaryFloatArrayOnlineParameterTemplate() : base(BinaryFloatArrayOnlineParameter.ParameterTypeId)
        {
            // Nothing to do
        }

        #endregion

        #region Overrides of OnlineParameterTemplateBase<BinaryFloatArrayOnlineParameter>
        
        protected override void CreateProperties()
        {
            // Base properties come first. The DisplayFormat property added here is the one that
            // the parameter's DisplayFormat accessor reads.
            base.CreateProperties();

            // Properties that are a must have for uID
            AddProperty(PropertyIds.Value, null,StorageClass.Static, new BinaryFloatArrayType());
            // The default value uses the same array type as Value.
            AddProperty(PropertyIds.DefaultValue, null,StorageClass.Static, new BinaryFloatArrayType());

            //(optional) Properties that display format information
            AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Static, new StringType());
        }

        internal class BinaryFloatArrayType : TypeInfoBase
        {
            #region Overrides of TypeInfoBase

            public override bool IsMutableType
            {
                get { return true; }
            }


            public override object CreateDeepCopy(object value)
            {
                // A null or non-float[] value throws; otherwise Clone yields a separate array
                // whose elements are copied by value.
                return ((float[])value).Clone();
            }

            public override void WriteValueToStream(object value, Stream outStream)
            {
                throw new NotImplementedException();
            }

            public override object ReadValueFromStream(Stream inStream)
            {
                throw new NotImplementedException();
            }

            public override object GetDefaultValue(object constraints)
            {
                // Each call allocates its own empty array, whatever constraints are passed.
                return new float[0];
            }

            public override bool AreEquals(object value1, object value2)
            {
                if (value1 == null)
                {
                    return (value2 == null);
                }
                // Reference equality short-circuits, so an array is always equal to itself, NaN
                // elements included.
                if (value1 == value2) return true;
                if (value2 == null) return false;
                if (value1.GetType() != value2.GetType()) return false;

                var data1 = value1 as float[];
                var data2 = value2 as float[];

                if (data1 == null || data2 == null) return false;
                if (data1.Length != data2.Length) return false;
                for (int i = 0; i < data1.Length; i++)
                {
                    // Compares with float !=, so NaN at the same index makes two separate arrays
                    // unequal, and 0f equals -0f. {1f, 2f} against {1f, 2f} gives true; against
                    // {1f, 3f} it stops at index 1 with false.
                    if (data1[i] != data2[i]) return false;
                }

                return true;
            }

            #endregion
        }

        #endregion
    }
}

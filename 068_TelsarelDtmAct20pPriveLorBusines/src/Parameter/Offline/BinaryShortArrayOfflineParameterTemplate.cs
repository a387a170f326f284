/*
 * Describes the ushort-array offline parameter to the framework. CreateProperties declares Value
 * and DefaultValue with a nested type info that copies, defaults and compares ushort arrays. No
 * DisplayFormat property is declared, which matches a parameter class that has none. The base
 * constructor gets the parameter's type id, which links the two classes.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Types.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;
using System;
using System.IO;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Offline
{
    public class BinaryShortArrayOfflineParameterTemplate : OfflineParameterTemplateBase<BinaryShortArrayOfflineParameter>
    {

        #region Constructors

        public BinaryShortArrayOfflineParameterTemplate() :
            base(BinaryShortArrayOfflineParameter.ParameterTypeId)
        {
            // Nothing to do
        }

        #endregion

        #region Overrides of OfflineParameterTemplateBase<BinaryShortArrayOfflineParameter>

        protected override void CreateProperties()
        {
            // The base properties go in before Value and DefaultValue, and both of those use the
            // ushort-array type info.
            base.CreateProperties();

            // Properties that are a must have for uID
            AddProperty(PropertyIds.Value, null,StorageClass.Static, new BinaryShortArrayType());
            // The default value uses the same array type as Value.
            AddProperty(PropertyIds.DefaultValue, null,StorageClass.Static, new BinaryShortArrayType());
        }

        internal class BinaryShortArrayType : TypeInfoBase
        {

            public override bool IsMutableType
            {
                get { return true; }
            }


            /// <summary>
            /// Needs a non-null ushort[]; the clone is fully independent because its elements are
            /// values.
            /// </summary>
            public override object CreateDeepCopy(object value)
            {
                return ((ushort[])value).Clone();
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
                // Returns a fresh empty array on each call; constraints are ignored.
                return new ushort[0];
            }

            public override bool AreEquals(object value1, object value2)
            {
                if (value1 == null)
                {
                    return (value2 == null);
                }
                // Null pairs and identical references are settled before the element loop; values
                // of different runtime types are unequal.
                if (value1 == value2) return true;
                if (value2 == null) return false;
                if (value1.GetType() != value2.GetType()) return false;

                var data1 = value1 as ushort[];
                var data2 = value2 as ushort[];

                if (data1 == null || data2 == null) return false;
                if (data1.Length != data2.Length) return false;
                for (int i = 0; i < data1.Length; i++)
                {
                    // Compares elements as unsigned values: {3, 7} against a separate {3, 7}
                    // returns true, and against {3, 8} it returns false at index 1.
                    if (data1[i] != data2[i]) return false;
                }

                return true;
            }
        }

        #endregion
    }
}

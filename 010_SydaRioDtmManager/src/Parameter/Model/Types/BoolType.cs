/*
 * Boolean type descriptor whose constraints object is simply the boxed default value.
 * GetDefaultValue returns true only when the constraints are a boxed true; null or any other
 * object gives false.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types
{
    using System;
    using System.IO;

    using SydaRio.DtmManager.Parameter.Model.Types.Common;

    public class BoolType : TypeInfoBase
    {
        public static object Constraints(bool defaultValue)
        {
            return defaultValue;
        }

        public static object DefaultConstraints()
        {
            return Constraints(false);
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
            return constraints is bool && ((bool)constraints);
        }
    }
}

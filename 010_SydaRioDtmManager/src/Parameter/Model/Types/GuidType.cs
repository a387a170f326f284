/*
 * Guid type descriptor whose default is always Guid.Empty, whatever constraints are passed, and
 * whose validation accepts any value.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types
{
    using System;
    using System.IO;

    using SydaRio.DtmManager.Parameter.Model.Types.Common;

    public class GuidType : TypeInfoBase
    {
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
            return Guid.Empty;
        }

        public override void Validate(object value, object constraints)
        {    
        }
    }
}

/*
 * Shared defaults for type descriptors. TypeId is the runtime type's assembly-qualified name, so
 * each subclass gets its own id. Values are treated as immutable, so CreateDeepCopy returns the
 * same reference. Equality is null-safe, and Validate accepts everything unless overridden.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Common
{
    using System;
    using System.IO;
    
    using SydaRio.DtmManager.Parameter.Model.Core.Common;

    public abstract class TypeInfoBase : ITypeInfo
    {
        public abstract void WriteValueToStream(object value, Stream outStream);
        public abstract object ReadValueFromStream(Stream inStream);
        public abstract object GetDefaultValue(object constraints);

        public virtual string TypeId
        {
            get
            {
                return GetType().AssemblyQualifiedName;
            }
        }

        public virtual bool IsMutableType
        {
            get
            {
                return false;
            }
        }

        public virtual object CreateDeepCopy(object value)
        {
            return value;
        }

        public virtual bool AreEquals(object value1, object value2)
        {
            if (value1 == null)
            {
                // Two nulls are equal, and null never equals a non-null value.
                return value2 == null;
            }

            return value1.Equals(value2);
        }

        public virtual void Validate(object value, object constraints)
        {
        }

        public string ToString(object value)
        {
            if (value == null)
            {
                // Unlike AreEquals, this rejects null instead of returning a placeholder text.
                throw new ArgumentNullException("value");
            }
            
            return value.ToString();
        }
    }
}

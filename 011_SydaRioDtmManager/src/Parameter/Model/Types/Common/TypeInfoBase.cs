/*
 * Gives type descriptions defaults that treat values as immutable. The deep copy returns the same
 * reference, equality uses Equals with null equal only to null, validation accepts everything, and
 * ToString uses the value's own ToString. Derived types must supply stream reading and writing and
 * the default value.
 */
using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Types.Common
{
    public abstract class TypeInfoBase : ITypeInfo
    {
        /// <summary>
        /// Taken from the runtime type, so each derived class gets its own id without overriding
        /// this.
        /// </summary>
        public virtual string TypeId => GetType().AssemblyQualifiedName;

        public virtual bool IsMutableType => false;

        public virtual object CreateDeepCopy(object value)
        {
            return value;
        }

		public abstract void WriteValueToStream(object value, Stream outStream);

        public abstract object ReadValueFromStream(Stream inStream);

        /// <summary>
        /// For example, AreEquals(null, null) is true, while AreEquals(null, 5) and AreEquals(5,
        /// null) are both false.
        /// </summary>
        public virtual bool AreEquals(object value1, object value2)
		{
            if (value1 == null)
            {
                return value2 == null;
            }

            return value1.Equals(value2);
		}

        public virtual void Validate(object value, object constraints)
        {
        }

        public abstract object GetDefaultValue(object constraints);

        /// <summary>
        /// Not virtual, and a null value throws ArgumentNullException instead of giving an empty
        /// string.
        /// </summary>
        public string ToString(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            return value.ToString();
        }
    }
}

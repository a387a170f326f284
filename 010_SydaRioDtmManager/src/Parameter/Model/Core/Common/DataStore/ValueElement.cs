/*
 * Holds one typed value together with its ITypeInfo and constraints, starting from the type's
 * default and tracking whether it has changed since the last load or save. The setter skips a
 * value equal to the current one and validates any other value against the constraints. For
 * mutable types the value is copied with CreateDeepCopy on every read and write. WriteTo and
 * ReadFrom use the type info's stream format, and both clear IsDirty.
 */
using System.IO;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common.DataStore
{
    internal class ValueElement : ElementBase, IPersistentObject
    {
        #region Fields
        private readonly ITypeInfo _typeInfo;
        private readonly object _constraints;
        private object _value;
        #endregion


        #region Constructors
        public ValueElement(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints)
            : base(path, tag, storageClass)
        {
            _constraints = constraints;
            _typeInfo = typeInfo;
            // The default is not passed through Validate, and IsDirty stays false, so an untouched
            // value is not reported as changed.
            _value = _typeInfo.GetDefaultValue(_constraints);
            IsDirty = false;
        }

        #endregion


        #region Type
        public override ElementType Type
        {
            get
            {
                return ElementType.Value;
            }
        }
        #endregion


        #region Properties
        public ITypeInfo TypeInfo
        {
            get
            {
                return _typeInfo;
            }
        }


        public object Constraints
        {
            get
            {
                return _constraints;
            }
        }


        public object Value
        {
            get
            {
                // Only make a Deep copy if mutable type
                if (_typeInfo.IsMutableType)
                {
                    return _typeInfo.CreateDeepCopy(_value);
                }

                return _value;
            }

            set
            {
                // If value and current value equals, we dont have to validate or set it
                if (_typeInfo.AreEquals(_value, value))
                    return;

                // validate new value with the constraint
                _typeInfo.Validate(value, _constraints);

                // If Validate throws, nothing below runs, and the old value and IsDirty are kept.
                object newValue = value;
                if (_typeInfo.IsMutableType)
                {
                    // Only make a Deep copy if mutable type
                    newValue = _typeInfo.CreateDeepCopy(value);
                }

                _value = newValue;
                // This is set only on an actual change; assigning an equal value leaves IsDirty as
                // it was.
                IsDirty = true;
            }
        }


        public bool IsDirty { get; private set; }
        #endregion


        #region Persistence
        public void WriteTo(Stream outStream)
        {
            // The stored instance is written directly, without a copy, and the value is then
            // marked clean.
            _typeInfo.WriteValueToStream(_value, outStream);
            IsDirty = false;
        }


        public void ReadFrom(Stream inStream)
        {
            // The value is replaced without the AreEquals or Validate checks, and IsDirty is
            // cleared because the value now matches what was read.
            _value = _typeInfo.ReadValueFromStream(inStream);
            IsDirty = false;
        }
        #endregion
    }
}

/*
 * Base class for parameters whose properties live in a data model under a base path and are
 * described by a template. Initialize must run before any property access, because reads, writes,
 * HasProperty, Id and IsAvailable all dereference the base path, template and data model it
 * stores. Reads go through the template property's Read with the model's read access. Writes go
 * through Write with the write access and are tagged with the value source fixed at construction.
 * Group membership is recorded by ParameterGroupImpl through AssignGroup, and the primary group is
 * stored as an ordinary property.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Parameter.Exceptions;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Parameter
{
    using System;
    using System.Collections.Generic;

    using SydaRio.DtmManager.Parameter.Model.ParameterGroups;

    public abstract class ParameterCore : IParameter
    {
        private readonly ValueSource _valueSource;
        private ElementPath _basePath;
        private IParameterTemplate _template;
        private IDataModel _dataModel;
        private Predicate<ElementPath> _checkWorkingCopyDirty;
        private readonly List<ParameterGroupImpl> _groups;

        protected ParameterCore(ValueSource valueSource)
        {
            _valueSource = valueSource;
            _groups = new List<ParameterGroupImpl>();
        }

        public T GetProperty<T>(ushort propertyId)
        {
            return this.GetInternalValue<T>(propertyId);
        }

        public void SetProperty<T>(ushort propertyId, T value)
        {
            this.SetInternalValue(propertyId, value);
        }

        public bool HasProperty(ushort propertyId)
        {
            return _template.Properties.Any(it => it.Id == propertyId);
        }

        /// <summary>
        /// An unset property reads as null. For a value type that throws PropertyNotSetException,
        /// while for a reference type it returns null. A stored value is unboxed with a direct
        /// cast, so reading a stored int as long throws InvalidCastException.
        /// </summary>
        protected T GetInternalValue<T>(ushort id)
        {
            var value = _template.GetProperty(id).Read(_basePath, _dataModel.ReadAccess);
            if (value == null)
            {
                if (typeof(T).IsValueType)
                {
                    throw new PropertyNotSetException();
                }

                return default(T);
            }

            return (T)value;
        }

        protected ElementPath GetPropertyPath(int propertyId)
        {
            return PathFactory.Create(_basePath, propertyId);
        }

        protected void SetInternalValue<T>(ushort id, T value)
        {
            _template.GetProperty(id).Write(_basePath, value,_dataModel.WriteAccess, _valueSource);
        }

        protected void SetValueByConstant<T>(ushort propertyId, T value, bool deleteRule)
        {
            SetInternalValue(propertyId, value);
        }

        /// <summary>
        /// Only records the group; preventing duplicates is left to
        /// ParameterGroupImpl.AddParameter, which checks its own id list first.
        /// </summary>
        internal void AssignGroup(ParameterGroupImpl parameterGroup, bool isPrimary)
        {
            if (parameterGroup == null)
            {
                throw new ArgumentNullException("parameterGroup");
            }

            _groups.Add(parameterGroup);
            if (isPrimary)
            {
                PrimaryGroup = parameterGroup.Id;
            }
        }

        public void Initialize(ElementPath basePath, IParameterTemplate template, IDataModel dataModel, Predicate<ElementPath> checkWorkingCopyDirty)
        {
            this._basePath = basePath;
            this._template = template;
            this._dataModel = dataModel;
            this._checkWorkingCopyDirty = checkWorkingCopyDirty;
        }

        public bool IsDirty
        {
            get
            {
                // Without a dirty predicate, for example before Initialize or when null was
                // passed, the parameter reports itself clean instead of asking the template.
                if (_checkWorkingCopyDirty == null)
                {
                    return false;
                }

                return _template.Properties.Any(property => property.IsDirty(BasePath, _checkWorkingCopyDirty));
            }
        }

        public string Id
        {
            get
            {
                // The parameter id is the string form of the base path's own Id.
                return _basePath.Id.ToString();
            }
        }

        public bool IsAvailable {
            get
            {
                // Availability is decided by the read access, so filtering rules in the data model
                // chain can make a parameter unavailable.
                return _dataModel.ReadAccess.IsValidPath(this.BasePath);
            }
        }

        internal ElementPath BasePath
        {
            get
            {
                return _basePath;
            }
        }

        #region Implementation of IParameter

        public Guid PrimaryGroup
        {
            get
            {
                // The primary group property throws when it has never been
                // assigned.
                return GetInternalValue<Guid>(PropertyIds.PrimaryGroup);
            }

            private set
            {
                SetInternalValue<Guid>(PropertyIds.PrimaryGroup, value);
            }
        }

        public ReadOnlyCollection<IParameterGroup> GetGroups()
        {
            throw new NotImplementedException();
        }

        #endregion

        protected internal virtual void ValidateInternal(ushort propertyId)
        {
        }

        /// <summary>
        /// Casts directly, so a path whose Id is not a string throws InvalidCastException.
        /// </summary>
        internal static string GetIdFromPath(ElementPath path)
        {
            return (string)path.Id;
        }
    }
}

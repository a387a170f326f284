/*
 * A parameter object that stores no values itself: once Initialize binds it to a base path, a
 * template and a data model, each property read or write passes through the template's property
 * object to the data model's read or write access at that path. Group assignment appends to a
 * private list and remembers the primary group. Initialize must run before any property access,
 * IsDirty, Id or IsAvailable, because all of them use the fields it sets.
 */
using SydaRio.DtmManager.Parameter.Exceptions;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Parameter
{
    public abstract class ParameterCore : IParameter
    {
        #region Constructors.

        /// <summary>
        /// Parameterless so that a template can build a derived parameter with new(); all other
        /// state arrives later through Initialize.
        /// </summary>
        protected ParameterCore()
        {
            _groups = new List<ParameterGroupImpl>();
        }

        #endregion

        #region Type specific methods.

        public T GetProperty<T>(ushort propertyId)
        {
            return GetInternalValue<T>(propertyId);

        }
        public void SetProperty<T>(ushort propertyId, T value)
        {
            SetInternalValue(propertyId, value);
        }

        public bool HasProperty(ushort propertyId)
        {
            // Scans the template's property list, not the stored data, so this is true for a
            // declared property even if its value was never written.
            return _template.Properties.Any(it => it.Id == propertyId);
        }

        /// <summary>
        /// A null from the store cannot become a value type, so for value types this throws
        /// PropertyNotSetException; for reference types it returns null. For example, reading an
        /// unset int property throws, while reading an unset string property returns null. The
        /// final cast unboxes, so a stored int read as long throws InvalidCastException.
        /// </summary>
        protected T GetInternalValue<T>(ushort id)
        {
            object objectValue = _template.GetProperty(id).Read(_basePath, _dataModel.ReadAccess);
            if (objectValue == null)
            {
                if (typeof(T).IsValueType)
                {
                    throw new PropertyNotSetException();
                }
                else
                {
                    return default(T);
                }
            }
            return (T)objectValue;
        }

        /// <summary>
        /// Builds the same child path (base path plus property id) that the template's Property
        /// uses for its reads and writes.
        /// </summary>
        protected ElementPath GetPropertyPath(int propertyId)
        {
            return PathFactory.Create(_basePath, propertyId);
        }

        protected void SetInternalValue<T>(ushort id, T value)
        {
            // With ParameterTemplateBase as the template, an id that was never added throws
            // KeyNotFoundException from the dictionary lookup.
            _template.GetProperty(id).Write(_basePath, value, _dataModel.WriteAccess);
        }

        protected void SetValueByConstant<T>(ushort propertyId, T value, bool deleteRule)
        {
            SetInternalValue(propertyId, value);
        }

        #endregion

        #region Group related methods.

        /// <summary>
        /// Each call appends, with no duplicate check, and when several calls pass isPrimary the
        /// last one becomes PrimaryGroup.
        /// </summary>
        internal void AssignGroup(ParameterGroupImpl parameterGroup, bool isPrimary)
        {
            if (parameterGroup == null)
            {
                throw new ArgumentNullException(nameof(parameterGroup));
            }

            _groups.Add(parameterGroup);

            if (isPrimary)
            {
                PrimaryGroup = parameterGroup;
            }
        }

        #endregion

        #region Internal methods.

        /// <summary>
        /// Only stores the references, so a later call rebinds the parameter to a new path or
        /// model; checkWorkingCopyDirty may be null.
        /// </summary>
        public void Initialize(ElementPath basePath, IParameterTemplate template, IDataModel dataModel, Predicate<ElementPath> checkWorkingCopyDirty)
        {
            _basePath = basePath;
            _template = template;
            _dataModel = dataModel;
            _checkWorkingCopyDirty = checkWorkingCopyDirty;
        }

        #endregion

        /// <summary>
        /// False when no predicate was given; otherwise true as soon as any property's path
        /// satisfies the predicate.
        /// </summary>
        public bool IsDirty => _checkWorkingCopyDirty != null &&
                               _template.Properties.Any(property => property.IsDirty(_basePath, _checkWorkingCopyDirty));

        public string Id => _basePath.Id.ToString();

        /// <summary>
        /// Becomes false once the node at the base path is gone, for example after
        /// ParameterAccessor.RemoveParameter.
        /// </summary>
        public bool IsAvailable => _dataModel.ReadAccess.IsValidPath(_basePath);

        internal ElementPath BasePath => _basePath;

        public IParameterGroup PrimaryGroup { get; private set; }

        public ReadOnlyCollection<IParameterGroup> GetGroups()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// An empty hook that derived parameters may override.
        /// </summary>
        protected internal virtual void ValidateInternal(ushort propertyId)
        {
        }

        #region Fields.

        private ElementPath _basePath;
        private IParameterTemplate _template;
        private IDataModel _dataModel;
        private Predicate<ElementPath> _checkWorkingCopyDirty;

        private readonly List<ParameterGroupImpl> _groups;

        #endregion
    }
}

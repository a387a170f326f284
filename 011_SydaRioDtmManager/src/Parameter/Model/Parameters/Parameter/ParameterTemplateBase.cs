/*
 * Describes one parameter type as a named set of properties keyed by ushort id, each with a tag,
 * storage class, type info and constraints. Derived classes register properties in
 * CreateProperties through AddProperty; Initialize runs that step once and then locks the set.
 * CreateData lays out the stored form: one node tagged with the template name, plus one value per
 * property under it. CreateParameter builds a TParameterType bound to this template, and it
 * reaches its data through the shared Property objects at base path plus property id. Initialize
 * must run first, or the property dictionary is empty.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using System;
using System.Collections.Generic;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Parameter
{
    public abstract class ParameterTemplateBase<TParameterType> : IParameterTemplate
        where TParameterType : IParameter, new()
    {
        /// <summary>
        /// Serves both as Name and as the tag of the node that CreateData writes; ParameterAccessor
        /// reads that tag back to pick this template again.
        /// </summary>
        private readonly string _id;
        private readonly Dictionary<ushort, IProperty> _properties;
        /// <summary>
        /// Set by Initialize; after that, AddProperty refuses new entries.
        /// </summary>
        private bool _initComplete;

        protected ParameterTemplateBase(string id)
        {
            _id = id;
            _properties = new Dictionary<ushort, IProperty>();
            _initComplete = false;
        }

        protected abstract void CreateProperties();

        public string Name
        {
            get { return _id; }
        }

        /// <summary>
        /// Calling this twice fails with InvalidOperationException if CreateProperties adds any
        /// property, because the flag is already set on the second run.
        /// </summary>
        public void Initialize()
        {
            CreateProperties();
            _initComplete = true;
        }

        /// <summary>
        /// Yields lazily, in the dictionary's enumeration order, which is not guaranteed to match
        /// the order of AddProperty calls.
        /// </summary>
        public IEnumerable<IProperty> Properties
        {
            get
            {
                foreach (IProperty property in _properties.Values)
                {
                    yield return property;
                }
            }
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unknown id.
        /// </summary>
        public IProperty GetProperty(ushort id)
        {
            return _properties[id];
        }

        /// <summary>
        /// Creates only the object, not the stored data; for a new parameter, CreateData has to run
        /// as well, as ParameterAccessor.AddParameter does.
        /// </summary>
        public IParameter CreateParameter(ElementPath basePath, IDataModel dataModel, Predicate<ElementPath> checkWorkingCopyDirty)
        {
            var result = new TParameterType();
            result.Initialize(basePath, this, dataModel, checkWorkingCopyDirty);
            return result;
        }

        public void CreateData(ElementPath basePath, IDataModel dataModel)
        {
            // The node must exist before the property values beneath it are created.
            dataModel.WriteAccess.CreateNode(basePath, _id, StorageClass.Static);
            // The cast to Property holds, because AddProperty is the only code that fills the
            // dictionary.
            foreach (Property property in _properties.Values)
            {
                property.Create(basePath, dataModel.WriteAccess);
            }
        }

        protected void AddProperty(ushort id, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints)
        {
            if (_initComplete)
            {
                throw new InvalidOperationException("Cannot add Properties after initialization.");
            }
            // The indexer replaces silently: adding id 3 twice keeps only the second definition.
            _properties[id] = new Property(id, tag, storageClass, typeInfo, constraints);
        }

        /// <summary>
        /// Holds no per-parameter state; one instance serves every parameter of this template, and
        /// basePath selects which stored value is touched.
        /// </summary>
        protected class Property : IProperty
        {
            #region Constructors.

            public Property(ushort id, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints)
            {
                _id = id;
                _tag = tag;
                _storageClass = storageClass;
                _typeInfo = typeInfo;
                _constraints = constraints;
            }

            #endregion

            #region Implementation of IProperty.

            public ushort Id => _id;

            public ITypeInfo GetTypeInfo(ElementPath basePath, IReadAccess readAccess)
            {
                if (readAccess == null)
                {
                    throw new ArgumentNullException(nameof(readAccess));
                }

                // Asks the store for the type info at the value's path rather than returning the
                // _typeInfo given at definition time.
                return readAccess.GetTypeInfo(PathFactory.Create(basePath, _id));
            }

            public void Create(ElementPath basePath, IWriteAccess writeAccess)
            {
                if (writeAccess == null)
                {
                    throw new ArgumentNullException(nameof(writeAccess));
                }

                writeAccess.CreateValue(PathFactory.Create(basePath, _id), _tag, _storageClass, _typeInfo, _constraints);
            }

            public object Read(ElementPath basePath, IReadAccess readAccess)
            {
                if (readAccess == null)
                {
                    throw new ArgumentNullException(nameof(readAccess));
                }

                return readAccess.GetValue(PathFactory.Create(basePath, _id));
            }

            public void Write(ElementPath basePath, object value, IWriteAccess writeAccess)
            {
                if (writeAccess == null)
                {
                    throw new ArgumentNullException(nameof(writeAccess));
                }

                writeAccess.SetValue(PathFactory.Create(basePath, _id), value);
            }

            public bool IsDirty(ElementPath basePath, Predicate<ElementPath> checkWorkingCopyDirty)
            {
                // A null predicate means nothing counts as dirty.
                return checkWorkingCopyDirty != null && checkWorkingCopyDirty(PathFactory.Create(basePath, Id));
            }

            public void Validate(object value)
            {
                // For example, with IntType and Constraints(0, 10, 0, false), validating 11 throws
                // ArgumentOutOfRangeException.
                _typeInfo.Validate(value, _constraints);
            }

            public string ToString(object value)
            {
                return _typeInfo.ToString(value);
            }

            #endregion

            #region Fields.

            private readonly ushort _id;
            private readonly object _tag;
            private readonly StorageClass _storageClass;
            private readonly ITypeInfo _typeInfo;
            private readonly object _constraints;

            #endregion
        }
    }
}

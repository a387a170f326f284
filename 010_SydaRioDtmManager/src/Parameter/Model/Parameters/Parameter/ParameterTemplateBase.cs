using System;
using System.Collections.Generic;
using System.Reflection;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Parameter
{
    /// <summary>
    /// Base class for parameter templates. This is only a default implementation. 
    /// Custom Parameters may override and opt to not use the default properties const id.
    /// </summary>
    /// <typeparam name="TParameterType"></typeparam>
    public abstract class ParameterTemplateBase<TParameterType> : IParameterTemplate
        where TParameterType : IParameter
    {
        #region Private Fields

        /// <summary>
        /// Serves as both the template name under which TypeContextBase registers this template and
        /// the tag CreateData writes on the parameter root node. ParameterAccessor reads that tag
        /// back to pick the template, so the two must stay equal.
        /// </summary>
        private readonly string _id;
        /// <summary>
        /// Keyed by property id. A second AddProperty with the same id replaces the earlier entry
        /// instead of throwing, so an override can redefine id 23.
        /// </summary>
        private readonly Dictionary<ushort, IProperty> _properties;
        /// <summary>
        /// Set once by Initialize. After that AddProperty throws, so the property set is fixed
        /// before any parameter or data is created from this template.
        /// </summary>
        private bool _initComplete;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameter templates need to identify the parameter they represent
        /// </summary>
        /// <param name="id">Indentifies the parameter type</param>
        protected ParameterTemplateBase(string id)
        {
            _id = id;
            _properties = new Dictionary<ushort, IProperty>();
            _initComplete = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called by the Type Context after all templates are created.
        /// </summary>
        public void Initialize()
        {
            // CreateProperties must run before the flag is set, or the AddProperty calls made from
            // it would throw. A second Initialize throws as soon as CreateProperties adds a
            // property.
            CreateProperties();
            _initComplete = true;
        }

        /// <summary>
        /// Create all parameter properties.
        /// Every property must have a storage class (fixed for every instance) or can be dynamic
        /// </summary>
        protected virtual void CreateProperties()
        {
            // An override that does not call the base method drops this property from the
            // template.
            var guidType = new GuidType();

            // Dynamic storage here, while CreateData creates the root node as Static.
            AddProperty(PropertyIds.PrimaryGroup,
                        null,
                        StorageClass.Dynamic,
                        guidType,
                        null);
        }

        #endregion

        #region IParameterTemplate Members

        /// <summary>
        /// Gets the name of the datatype (useful for serialization).
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public IEnumerable<IProperty> Properties
        {
            // Lazy iterator over the live dictionary. Order follows Dictionary enumeration, not
            // any guaranteed insertion order.
            get
            {
                foreach (var prop in _properties.Values)
                {
                    yield return prop;
                }
            }
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public IProperty GetProperty(ushort id)
        {
            // An unknown id throws KeyNotFoundException rather than returning null.
            return _properties[id];
        }

        /// <summary>
        /// Creates the full path to the element, if the element exists.
        /// </summary>
        /// <param name="basePath">Path to the base element.</param>
        /// <param name="dataModel">The dataModel.</param>
        /// <param name="checkWorkingCopyDirty">Predicate that actually checks, if an element is in working copy
        /// list or not.</param>
        /// <param name="valueSource">The value source.</param>
        /// <returns></returns>
        public IParameter CreateParameter(ElementPath basePath, IDataModel dataModel, Predicate<ElementPath> checkWorkingCopyDirty, ValueSource valueSource)
        {
            if (basePath == null)
            {
                throw new ArgumentNullException("basePath");
            }
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // Create parameter
            ConstructorInfo constructor = typeof(TParameterType).GetConstructor(new[] { typeof(ValueSource) });
            // GetConstructor(Type[]) searches only public instance constructors. TParameterType
            // therefore needs a public constructor taking exactly one ValueSource, and this is
            // only detected when the first parameter is created.
            if (constructor == null)
            {
                throw new ApplicationException("Could not find asuitable c'tor in class " + typeof(TParameterType).FullName);
            }
            var parameter = (TParameterType)constructor.Invoke(new[] { (object)valueSource });
            // checkWorkingCopyDirty may be null. Property.IsDirty then reports every property as
            // not dirty.
            parameter.Initialize(basePath, this, dataModel, checkWorkingCopyDirty);
            return parameter;
        }


        /// <summary>
        /// Creates the data.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="dataModel">The data model.</param>
        public void CreateData(ElementPath basePath, IDataModel dataModel)
        {
            // The root node is created before the property values because each value path is
            // basePath plus the property id. The cast to Property holds because AddProperty is the
            // only way entries enter _properties.
            if (basePath == null)
            {
                throw new ArgumentNullException("basePath");
            }
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            //Create parameter root node
            dataModel.WriteAccess.CreateNode(basePath, _id, StorageClass.Static);

            //Create parameter properties
            foreach (var property in _properties.Values)
            {
                ((Property)property).Create(basePath, dataModel.WriteAccess);
            }
        }


        #endregion

        #region Protected Methods

        /// <summary>
        /// The derived classes interface to create parameter properties
        /// after the base Parameter object is created.
        /// </summary>
        /// <param name="id">The id for later accessing the property.</param>
        /// <param name="storageClass">The storage class.</param>
        /// <param name="typeInfo">The type info.</param>
        /// <param name="tag">Tag containing additional (free) information.</param>
        /// <param name="constraints"></param>
        protected void AddProperty(ushort id,
            object tag,
            StorageClass storageClass,
            ITypeInfo typeInfo,
            object constraints)
        {
            // Keeps templates immutable once initialized, since parameters and stored data already
            // rely on this property set.
            if (_initComplete)
            {
                throw new InvalidOperationException("Cannot add Properties after initialization.");
            }

            //register property
            _properties[id] = new Property(id, tag, storageClass, typeInfo, constraints);
        }

        /// <summary>
        /// Adds a property without constraints.
        /// </summary>
        protected void AddProperty(ushort id, object tag, StorageClass storageClass, ITypeInfo typeInfo)
        {
            AddProperty(id, tag, storageClass, typeInfo, null);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Class for a parameter property.
        /// </summary>
        protected class Property : IProperty
        {
            /// <summary>
            /// Holds no value of its own. Every access builds the path from basePath plus _id, so
            /// one Property instance is shared by all parameters created from the template.
            /// </summary>
            private readonly ushort _id;
            private readonly object _tag;
            private readonly StorageClass _storageClass;
            private readonly ITypeInfo _typeInfo;
            private readonly object _constraints;

            /// <summary>
            /// 
            /// </summary>
            /// <param name="id">The id for later accessing the property</param>
            /// <param name="storageClass"></param>
            /// <param name="typeInfo"></param>
            /// <param name="tag">Tag containing additional (free) information.</param>
            /// <param name="constraints"></param>
            public Property(ushort id,
                object tag,
                StorageClass storageClass,
                ITypeInfo typeInfo,
                object constraints)
            {
                _id = id;
                _tag = tag;
                _storageClass = storageClass;
                _typeInfo = typeInfo;
                _constraints = constraints;
            }

            #region IProperty Members

            /// <summary>
            /// Gets the id.
            /// </summary>
            /// <value>The id.</value>
            public ushort Id
            {
                get { return _id; }
            }


            /// <summary>
            /// Gets the type info.
            /// </summary>
            /// <param name="basePath">The base path.</param>
            /// <param name="readAccess">The read access.</param>
            /// <returns></returns>
            public ITypeInfo GetTypeInfo(ElementPath basePath, IReadAccess readAccess)
            {
                if (readAccess == null)
                {
                    throw new ArgumentNullException("readAccess");
                }
                // Type info is read from the data model at the value path. Validate and ToString
                // use the template's _typeInfo instead.
                return readAccess.GetTypeInfo(PathFactory.Create(basePath, _id));
            }

            /// <summary>
            /// Creates the specified base path.
            /// </summary>
            /// <param name="basePath">The base path.</param>
            /// <param name="writeAccess">The write access.</param>
            public void Create(ElementPath basePath, IWriteAccess writeAccess)
            {
                if (writeAccess == null)
                {
                    throw new ArgumentNullException("writeAccess");
                }
                writeAccess.CreateValue(PathFactory.Create(basePath, _id),
                    _tag,
                    _storageClass,
                    _typeInfo,
                    _constraints);
            }

            /// <summary>
            /// Reads the property value.
            /// </summary>
            /// <param name="basePath">The base path.</param>
            /// <param name="readAccess">The read access.</param>
            /// <returns></returns>
            public object Read(ElementPath basePath, IReadAccess readAccess)
            {
                if (readAccess == null)
                {
                    throw new ArgumentNullException("readAccess");
                }
                return readAccess.GetValue(PathFactory.Create(basePath, _id));
            }

            /// <summary>
            /// Writes the specified base path.
            /// </summary>
            /// <param name="basePath">The base path.</param>
            /// <param name="value">The value.</param>
            /// <param name="writeAccess">The write access.</param>
            /// <param name="valueSource"></param>
            public void Write(ElementPath basePath, object value, IWriteAccess writeAccess, ValueSource valueSource)
            {
                if (writeAccess == null)
                {
                    throw new ArgumentNullException("writeAccess");
                }
                writeAccess.SetValue(PathFactory.Create(basePath, _id), value, valueSource);
            }

            /// <summary>
            /// Determines whether [is dirty] [the specified base path].
            /// </summary>
            /// <param name="basePath">The base path.</param>
            /// <param name="checkWorkingCopyDirty">Predicate that actually checks, if an element is in working copy
            /// list or not.</param>
            public bool IsDirty(ElementPath basePath, Predicate<ElementPath> checkWorkingCopyDirty)
            {
                // A null predicate means no working copy is tracking changes, so the property is
                // never dirty.
                if (checkWorkingCopyDirty == null)
                {
                    return false;
                }
                return checkWorkingCopyDirty(PathFactory.Create(basePath, Id));
            }

            /// <summary>
            /// Validates the specified value.
            /// </summary>
            /// <param name="value">The value.</param>
            public void Validate(object value)
            {
                _typeInfo.Validate(value, _constraints);
            }

            /// <summary>
            /// Tos the string.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <returns></returns>
            public string ToString(object value)
            {
                return _typeInfo.ToString(value);
            }

            #endregion
        }
        #endregion
    }
}

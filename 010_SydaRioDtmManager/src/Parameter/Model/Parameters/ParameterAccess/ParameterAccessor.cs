using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess
{
    /// <summary>
    /// Access to parameter in a data model.
    /// </summary>
    public class ParameterAccessor : IParameterAccess
    {
        #region Private Fields

        private readonly IDataModel _dataModel;
        private readonly Predicate<ElementPath> _checkWorkingCopyDirty;
        private readonly ITypeContext _context;
        private readonly ValueSource _valueSource;
        /// <summary>
        /// Lookups rely on ElementPath's own equality and hashing. Parameters created by
        /// GetParameter or AddParameter are kept here for the accessor's lifetime.
        /// </summary>
        private readonly Dictionary<ElementPath, IParameter> _parameterCache;

        #endregion

        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataModel">The dataModel.</param>
        /// <param name="checkWorkingCopyDirty">Predicate that actually checks, if an element is in working copy
        /// list or not.</param>
        /// <param name="context"></param>
        /// <param name="valueSource"></param>
        public ParameterAccessor(IDataModel dataModel, Predicate<ElementPath> checkWorkingCopyDirty, ITypeContext context, ValueSource valueSource)
        {
            _dataModel = dataModel;
            _checkWorkingCopyDirty = checkWorkingCopyDirty;
            _context = context;
            _valueSource = valueSource;
            _parameterCache = new Dictionary<ElementPath, IParameter>();
        }

        /// <summary>
        /// Creates an accessor with an unspecified value source.
        /// </summary>
        /// <param name="dataModel">The dataModel.</param>
        /// <param name="checkWorkingCopyDirty">Predicate that actually checks, if an element is in working copy
        /// list or not.</param>
        /// <param name="context"></param>
        public ParameterAccessor(IDataModel dataModel, Predicate<ElementPath> checkWorkingCopyDirty, ITypeContext context)
            : this(dataModel, checkWorkingCopyDirty, context, ValueSource.Unspecified)
        {
        }

        #endregion

        #region IParameterAccess Members

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public IParameter GetParameter(string id)
        {
            ElementPath parameterPath = ParameterPathFromId(id);
            return GetParameter(parameterPath);
        }

        /// <summary>
        /// Parameter path only constists of one element, its ID.
        /// </summary>
        /// <param name="id">The id.</param>
        private static ElementPath ParameterPathFromId(string id)
        {
            return PathFactory.CreatePartial(id);
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public IParameter GetParameter(ElementPath path)
        {
            // A cached parameter is returned without consulting the data model again.
            if (_parameterCache.ContainsKey(path))
                return _parameterCache[path];

            // A path not present in the data model yields null rather than an exception.
            if (_dataModel.ReadAccess.IsValidPath(path))
            {
                // Determine parameter type from storage
                var parameterType = (string)_dataModel.ReadAccess.GetTag(path);
                // The root node's tag is the template name written by CreateData, and path.Id is
                // cast to string as the parameter id.
                string parameterId = ParameterIdFromPath(path);

                IParameter parameter = _context.CreateParameter(parameterId, parameterType, _dataModel, _checkWorkingCopyDirty, _valueSource);

                _parameterCache[path] = parameter;
                return parameter;
            }

            return null;
        }

        /// <summary>
        /// In our case, the Id equals the path to the parameter.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        private string ParameterIdFromPath(ElementPath path)
        {
            // return ONLY the ID of the parameter
            return (string)path.Id;
        }

        /// <summary>
        /// Gets all parameters.
        /// </summary>
        /// <value>All parameters.</value>
        public IEnumerable<IParameter> AllParameters
        {
            get
            {
                // First get all ids:
                var ids = new List<ElementPath>();
                // Ids are collected first because a callback cannot yield. Since the property is
                // lazy, the snapshot is taken when enumeration starts.
                _dataModel.ReadAccess.ForEachNode(ids.Add);

                // Only single-element paths are parameter roots. Property values live one level
                // deeper under basePath plus property id and are skipped.
                foreach (var elementPath in ids)
                {
                    // Only get partial paths (with leaves at root level):
                    if (elementPath.Length != 1)
                        continue;

                    yield return GetParameter(elementPath);
                }
            }
        }

        /// <summary>
        /// Adds a parameter
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <returns></returns>
        public IParameter AddParameter(string id, string parameterType)
        {
            // Create parameter path ...
            ElementPath parameterPath = ParameterPathFromId(id);

            // ... and see, if this element exists
            if (_dataModel.ReadAccess.IsValidPath(parameterPath))
            {
                // The duplicate check goes against the data model, not the cache, so an existing
                // node of any origin blocks the add.
                throw new ArgumentException("A Parameter with this name is already defined.", "id");
            }

            // Create the data structure
            _context.GetTemplate(parameterType).CreateData(parameterPath, _dataModel);

            // Create an instance of this 
            IParameter parameter = _context.CreateParameter(id, parameterType, _dataModel, _checkWorkingCopyDirty, _valueSource);

            // Primes the cache so a later GetParameter(id) returns this same instance.
            _parameterCache[parameterPath] = parameter;
            return parameter;
        }

        /// <summary>
        /// Removes a parameter
        /// </summary>
        /// <param name="id">The id.</param>
        public void RemoveParameter(string id)
        {
            ElementPath parameterPath = PathFactory.CreatePartial(id);
            _dataModel.WriteAccess.Remove(parameterPath);
            _parameterCache.Remove(parameterPath);
        }

        #endregion

    }
}

/*
 * Entry point for reaching parameters stored in a data model. Each parameter lives at a
 * single-segment path built from its id, and that node's tag names its parameter type; the type
 * context turns the tag into a template-built parameter object. Objects are cached by id, so
 * repeated lookups return the same instance. AddParameter writes the data and then creates and
 * caches the object; RemoveParameter deletes the data and the cache entry.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using System;
using System.Collections.Generic;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess
{
    public class ParameterAccessor : IParameterAccess
    {
        #region Constructors.

        /// <summary>
        /// checkWorkingCopyDirty may be null, as the second constructor passes; parameters created
        /// then always report IsDirty false.
        /// </summary>
        public ParameterAccessor(IDataModel dataModel, Predicate<ElementPath> checkWorkingCopyDirty, ITypeContext context)
        {
            _dataModel = dataModel;
            _checkWorkingCopyDirty = checkWorkingCopyDirty;
            _context = context;

            _parameterCache = new Dictionary<string, IParameter>();
        }

        public ParameterAccessor(IDataModel dataModel, ITypeContext context)
            : this(dataModel, null, context)
        {
        }

        #endregion

        public IParameter GetParameter(string id)
        {
            // A cache hit returns without consulting the data model.
            if (_parameterCache.ContainsKey(id))
            {
                return _parameterCache[id];
            }

            ElementPath path = PathFactory.CreatePartial(id);

            if (_dataModel.ReadAccess.IsValidPath(path))
            {
                // The node tag must be a type name registered in the context; with
                // TypeContextBase, an unknown name throws KeyNotFoundException.
                string parameterType = (string)_dataModel.ReadAccess.GetTag(path);
                IParameter result = _context.CreateParameter(id, parameterType, _dataModel, _checkWorkingCopyDirty);
                _parameterCache[id] = result;
                return result;
            }
            else
            {
                throw new ArgumentException("No Parameter found for the given Id.");
            }
        }

        /// <summary>
        /// Only length-1 paths are top-level parameters; deeper nodes are skipped.
        /// </summary>
        public IEnumerable<IParameter> AllParameters
        {
            get
            {
                // All paths are gathered before iteration, so GetParameter runs after ForEachNode
                // has returned rather than inside its callback.
                var elementPaths = new List<ElementPath>();
                _dataModel.ReadAccess.ForEachNode(elementPaths.Add);
                foreach (ElementPath path in elementPaths)
                {
                    if (path.Length == 1)
                    {
                        yield return GetParameter((string)path.Id);
                    }
                }
            }
        }

        public IParameter AddParameter(string id, string parameterType)
        {
            ElementPath path = PathFactory.CreatePartial(id);
            if (_dataModel.ReadAccess.IsValidPath(path))
            {
                throw new ArgumentException("A Parameter with this name is already defined.", nameof(id));
            }

            // The template is looked up before anything is written, so an unknown type fails with
            // nothing stored.
            IParameterTemplate template = _context.GetTemplate(parameterType);
            template.CreateData(path, _dataModel);

            IParameter result = _context.CreateParameter(id, parameterType, _dataModel, _checkWorkingCopyDirty);
            _parameterCache[id] = result;
            return result;
        }

        /// <summary>
        /// This removes the stored data and the cached instance in _parameterCache.
        /// </summary>
        public void RemoveParameter(string id)
        {
            _dataModel.WriteAccess.Remove(PathFactory.CreatePartial(id));
            _parameterCache.Remove(id);
        }

        #region Fields.

        private readonly IDataModel _dataModel;
        private readonly Predicate<ElementPath> _checkWorkingCopyDirty;
        private readonly ITypeContext _context;

        private readonly Dictionary<string, IParameter> _parameterCache;

        #endregion
    }
}

using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess
{
    /// <summary>
    /// Base class for type contexts.
    /// </summary>
    public abstract class TypeContextBase : ITypeContext
    {
        #region Private Fields

        /// <summary>
        /// Keyed by template Name. Dictionary.Add throws ArgumentException on a duplicate name.
        /// </summary>
        private readonly Dictionary<string, IParameterTemplate> _templates;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeContextBase"/> class.
        /// </summary>
        protected TypeContextBase()
        {
            _templates = new Dictionary<string, IParameterTemplate>();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Adds the template.
        /// </summary>
        /// <param name="template">The template.</param>
        protected void AddTemplate(IParameterTemplate template)
        {
            // Initialize runs before the template is added, so only initialized templates are ever
            // visible. If the name is a duplicate, Initialize has already run on the rejected
            // template.
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }

            //initialize template
            template.Initialize();

            //append to template list
            _templates.Add(template.Name, template);
        }

        #endregion

        #region ITypeContext Members

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <param name="parameterType">Type of the data.</param>
        /// <returns></returns>
        public IParameterTemplate GetTemplate(string parameterType)
        {
            // An unregistered type name throws KeyNotFoundException.
            return _templates[parameterType];
        }

        /// <summary>
        /// Creates the parameter.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="parameterType">Type of the data.</param>
        /// <param name="dataModel">The data model.</param>
        /// <param name="checkWorkingCopyDirty">Predicate that actually checks, if an element is in working copy
        /// list or not.</param>
        /// <param name="valueSource"></param>
        /// <returns></returns>
        public IParameter CreateParameter(string id, string parameterType, IDataModel dataModel, 
            Predicate<ElementPath> checkWorkingCopyDirty, ValueSource valueSource)
        {
            // The id becomes a single-element partial path, matching
            // ParameterAccessor.ParameterPathFromId.
            return GetTemplate(parameterType).CreateParameter(PathFactory.CreatePartial(id), dataModel, checkWorkingCopyDirty, valueSource);
        }

        #endregion
    }
}

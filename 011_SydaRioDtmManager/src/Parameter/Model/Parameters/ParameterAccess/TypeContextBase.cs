/*
 * Maps parameter type names to templates. Derived classes call AddTemplate, which initializes the
 * template and stores it under its Name. CreateParameter looks up the template and builds a
 * parameter at the single-segment path for the id, without writing any data.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using System;
using System.Collections.Generic;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess
{
    public abstract class TypeContextBase : ITypeContext
    {
        #region Constructors.

        protected TypeContextBase()
        {
            _templates = new Dictionary<string, IParameterTemplate>();
        }

        #endregion

        #region Implementation of ITypeContext.

        public IParameterTemplate GetTemplate(string parameterType)
        {
            // The dictionary indexer throws KeyNotFoundException for an unregistered name.
            return _templates[parameterType];
        }

        public IParameter CreateParameter(string id, string parameterType, IDataModel dataModel, Predicate<ElementPath> checkWorkingCopyDirty)
        {
            return GetTemplate(parameterType).CreateParameter(PathFactory.CreatePartial(id), dataModel, checkWorkingCopyDirty);
        }

        #endregion

        protected void AddTemplate(IParameterTemplate template)
        {
            if (template == null)
            {
                throw new ArgumentNullException(nameof(template));
            }
            // Initialization runs before insertion, so adding a second template with an existing
            // Name throws ArgumentException only after that template has been initialized.
            template.Initialize();
            _templates.Add(template.Name, template);
        }

        #region Fields.

        private readonly Dictionary<string, IParameterTemplate> _templates;

        #endregion
    }
}

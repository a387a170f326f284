using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Parameter
{
    /// <summary>
    /// Describes a template from which parameter instances can be created, created in the code.
    /// </summary>
    public interface IParameterTemplate
    {
        /// <summary>
        /// Initializes this parameter template.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The <see cref="IProperty"/></returns>
        IProperty GetProperty(ushort id);

        /// <summary>
        /// Creates the parameter.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="dataModel">The data model.</param>
        /// <param name="checkWorkingCopyDirty">The Working Copy as predicate</param>
        /// <param name="valueSource"></param>
        /// <returns>The <c>IParameter</c> object as <see cref="IParameter"/></returns>
        IParameter CreateParameter(
            ElementPath basePath,
            IDataModel dataModel,
            Predicate<ElementPath> checkWorkingCopyDirty,
            ValueSource valueSource);

        /// <summary>
        /// Creates the data.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="dataModel">The data model.</param>
        void CreateData(ElementPath basePath, IDataModel dataModel);

        /// <summary>
        /// Gets the unique name found by the parameter type namespace.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        IEnumerable<IProperty> Properties { get; }
    }
}

using System;
using System.Collections.ObjectModel;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Parameter
{
    /// <summary>
    /// Describes a user visible, data based parameter which is composed upon a number of <see
    /// cref="IProperty"/>.
    /// </summary>
    /// <remarks>
    /// The <c>IParameter</c> should be created by a <see cref="IParameterTemplate"/>.
    /// </remarks>
    public interface IParameter
    {
        /// <summary>
        /// Initializes the parameter.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="template">The template.</param>
        /// <param name="dataModel">The data model.</param>
        /// <param name="checkWorkingCopyDirty">The working copy dirty method</param>
        void Initialize(
            ElementPath basePath,
            IParameterTemplate template,
            IDataModel dataModel,
            Predicate<ElementPath> checkWorkingCopyDirty);

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        string Id { get; }

        /// <summary>
        /// Gets a value indicating whether [is dirty].
        /// </summary>
        /// <value><c>true</c> if [is dirty]; otherwise, <c>false</c>.</value>
        bool IsDirty { get; }

        /// <summary>
        /// Gets a value indicating whether this <c>IParameter</c> is available.
        /// </summary>
        /// <value><c>true</c> if available; otherwise, <c>false</c>.</value>
        bool IsAvailable { get; }

        /// <summary>
        /// Gets the primary group.
        /// </summary>
        /// <value>The primary group.</value>
        Guid PrimaryGroup { get; }

        /// <summary>
        /// Gets the groups.
        /// </summary>
        /// <returns>A collection of Parametergroups<see cref="IParameterGroup"/></returns>
        ReadOnlyCollection<IParameterGroup> GetGroups();
    }
}

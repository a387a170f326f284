using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Dependencies;
using Fdt.Frame.Storage;

namespace SydaRio.DtmManager.Parameter.Model.ParameterGroups
{
    /// <summary>
    /// Describes a group of parameters as a way to categorize parameters and also to create working copies
    /// related to a group, which will update only the parameters in the group.
    /// </summary>
    public interface IParameterGroup : IParameterModel
    {
        /// <summary>
        /// Gets the unque identifier of this parameter group.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets or sets the label shown to header the parameter group and identify it to user.
        /// </summary>
        ResourceToken Label { get; set; }

        /// <summary>
        /// Gets the list of child groups. These are subcategories of the group.
        /// </summary>
        IList<IParameterGroup> ChildGroups { get; }

        /// <summary>
        /// Gets the ids of the parameters that are part of this group.
        /// </summary>
        IList<string> ParameterIds { get; }

        /// <summary>
        /// Adds the parameter to the parameter group.
        /// </summary>
        void AddParameter(Parameters.Parameter.ParameterCore parameter, bool isPrimaryGroup);

        /// <summary>
        /// Adds the parameter identified by its id to the parameter group.
        /// </summary>
        void AddParameter(string parameterId, bool isPrimaryGroup);

        /// <summary>
        /// Creates the working copy. The new working copy works on the parameters in this group only.
        /// </summary>
        IWorkingCopy CreateWorkingCopy();

        /// <summary>
        /// Creates the working copy from the passed in value source.
        /// </summary>
        IWorkingCopy CreateWorkingCopy(ValueSource valueSource);

        /// <summary>
        /// Creates the working copy from the valuesource and the policy passed in. The new working
        /// copy works on the parameters in this group only.
        /// </summary>
        IWorkingCopy CreateWorkingCopy(WorkingCopyPolicy policy, ValueSource valueSource);

        /// <summary>
        /// Loads the primary group.
        /// </summary>
        void Load(IDataset dataset);

        /// <summary>
        /// Saves the primary group.
        /// </summary>
        void Save(IDataset dataset);

        /// <summary>
        /// Associates a filter with one property of one parameter.
        /// </summary>
        void AddPropertyAccessFilter(string parameterId, ushort propertyId, FilterAction filterAction, object state);

        /// <summary>
        /// Associates a filter with one property of all parameters of this parameter model.
        /// </summary>
        /// <param name="propertyId">The property id.</param>
        /// <param name="filterAction"> </param>
        /// <param name="state"> </param>
        void AddPropertyAccessFilter(ushort propertyId, FilterAction filterAction, object state);
    }
}

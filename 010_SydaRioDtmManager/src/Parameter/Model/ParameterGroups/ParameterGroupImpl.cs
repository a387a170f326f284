/*
 * Groups a subset of a parameter model's parameters behind a filtered data-access layer and
 * persists the group's offline parameters. The group keeps a list of member ids and a list of
 * property-access filters, and both lists are shared by reference with the rules in _groupRules.
 * As a result, AddParameter and AddPropertyAccessFilter change what the filtering admits without
 * rebuilding anything. Data access and working copies stack these group rules on top of the
 * model-wide rules passed in at construction. Load and Save exchange one length-prefixed binary
 * record per parameter, stored in the dataset under the group's Id string.
 */
namespace SydaRio.DtmManager.Parameter.Model.ParameterGroups
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    using Fdt.Frame.Storage;

    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Dependencies;
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
    using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
    using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using SydaRio.DtmManager.Parameter.Types.Offline;
    using SydaRio.DtmManager.Utils;

    class ParameterGroupImpl : ParameterModelBase, IParameterGroup
    {
        public static readonly Guid DefaultGroupId = new Guid("{52A1201C-2DD9-4B0A-9D29-A43CBE0AB023}");

        /// <summary>
        /// Member parameter ids in insertion order; AddParameter keeps them unique, and
        /// ParameterGroupFilterRule reads this same list instance.
        /// </summary>
        private readonly List<string> _parameterIDs;
        /// <summary>
        /// Property-access filters added through AddPropertyAccessFilter; the FilterRule built in
        /// the constructor holds this same list, so later additions take effect immediately.
        /// </summary>
        private readonly List<FilterRuleInfo> _filterRuleInfos;
        private readonly ParameterModelCore _parameterModel;
        private readonly RulesCollection _rules;
        /// <summary>
        /// Rules specific to this group, layered over _rules whenever a data model is built for the
        /// group or for one of its working copies.
        /// </summary>
        private readonly RulesCollection _groupRules;

        internal ParameterGroupImpl(ParameterModelCore parameterModel, RulesCollection rules, Guid id) : base(parameterModel, ValueSource.Unspecified)
        {
            Id = id;
            _parameterModel = parameterModel;
            _rules = rules;
            _parameterIDs = new List<string>();
            _filterRuleInfos = new List<FilterRuleInfo>();

            // Both rules receive the live lists rather than copies, which is why an empty group
            // starts out admitting no parameter paths.
            var groupFilterRule = new ParameterGroupFilterRule(_parameterIDs);
            var filterRule = new FilterRule(parameterModel.TypeContext, _filterRuleInfos, 100, true);
            _groupRules = new RulesCollection
                              {
                                  groupFilterRule,
                                  filterRule
                              };

            ChildGroups = new List<IParameterGroup>();
            Label = new ResourceToken(string.Empty);
        }


        /// <summary>
        /// Builds the access chain in two layers: the base data model is wrapped by the model-wide
        /// rules, and that workflow is then wrapped by the group rules, so group filtering sits
        /// outermost.
        /// </summary>
        protected override IDataModel CreateParameterAccessDataModel()
        {
            var dataModelWorkflow = new DataModelWorkflow(BaseDataModel, _rules);
            return new DataModelWorkflow(dataModelWorkflow, _groupRules);
        }

        /// <summary>
        /// The predicate reports no path as dirty, so parameters reached through the group itself,
        /// rather than through a working copy, are given no dirty paths.
        /// </summary>
        protected override Predicate<ElementPath> GetWorkingCopyDirtyCheck()
        {
            return path => false;
        }

        internal RulesCollection Rules
        {
            get
            {
                return _rules;
            }
        }

        internal RulesCollection GroupRules
        {
            get
            {
                return _groupRules;
            }
        }

        #region Implementation of IParameterGroup

        public Guid Id { get; private set; }

        public ResourceToken Label { get; set; }

        public IList<IParameterGroup> ChildGroups { get; private set; }

        public IList<string> ParameterIds
        {
            get
            {
                return this._parameterIDs;
            }
        }

        /// <summary>
        /// Resolves the id through the parameter model's access rather than this group's filtered
        /// access, and throws ArgumentException when it does not resolve to a ParameterCore.
        /// </summary>
        public void AddParameter(string parameterId, bool isPrimaryGroup)
        {
            var parameter = this._parameterModel.ParameterAccess.GetParameter(parameterId) as ParameterCore;
            if (parameter == null)
            {
                throw new ArgumentException(string.Format("The parameter with id {0} does not exist in the parameter model.", parameterId), "parameterId");
            }

            this.AddParameter(parameter, isPrimaryGroup);
        }

        public void AddParameter(ParameterCore parameter, bool isPrimaryGroup)
        {
            var parameterId = parameter.Id;
            // A second add of the same id throws before any state changes, so the parameter's own
            // group list never gets this group twice through this path.
            if (this._parameterIDs.Any(id => id == parameterId))
            {
                throw new ArgumentException(string.Format("A parameter with id {0} already exists in this parameter group.", parameterId), "parameter");
            }

            this._parameterIDs.Add(parameterId);
            // With isPrimaryGroup true this writes the group Id into the parameter's PrimaryGroup
            // property, replacing any earlier primary group; Save depends on that value.
            parameter.AssignGroup(this, isPrimaryGroup);
        }

        public IWorkingCopy CreateWorkingCopy()
        {
            return CreateWorkingCopy(WorkingCopyPolicy.DoNothing, ValueSource.Unspecified);
        }

        public IWorkingCopy CreateWorkingCopy(ValueSource valueSource)
        {
            return this.CreateWorkingCopy(WorkingCopyPolicy.DoNothing, valueSource);
        }

        /// <summary>
        /// Hands both rule collections to the working copy, so its data access is filtered the same
        /// way as the group's own access.
        /// </summary>
        public IWorkingCopy CreateWorkingCopy(WorkingCopyPolicy policy, ValueSource valueSource)
        {
            return new ParameterGroupWorkingCopy(this, this._rules, this._groupRules, policy, valueSource);
        }

        /// <summary>
        /// Reads the records written by Save until the data runs out; a missing entry leaves every
        /// parameter untouched.
        /// </summary>
        public void Load(IDataset dataset)
        {
            var id = this.Id.ToString();
            var data = PersistHelper.LoadPersistentData(dataset, id);
            if (data == null)
            {
                return;
            }

            using (var stream = new MemoryStream(data, false))
            {
                while (true)
                {
                    // Each record is a 4-byte id length, the UTF-16 id bytes, a 4-byte data length
                    // and the data. Any short read ends loading silently, while parameters already
                    // deserialized keep their new values.
                    var idLength = new byte[4];
                    var currentPosition = stream.Read(idLength, 0, idLength.Length);
                    if (currentPosition < idLength.Length)
                    {
                        return;
                    }

                    var idSize = BitConverter.ToInt32(idLength, 0);
                    // Checking the declared size against the bytes left rejects negative or
                    // oversized lengths before the buffer is allocated, so corrupt data ends the
                    // loop instead of allocating a huge array.
                    if (idSize < 0 || idSize > stream.Length - stream.Position)
                    {
                        return;
                    }

                    var idBytes = new byte[idSize];
                    currentPosition = stream.Read(idBytes, 0, idBytes.Length);
                    if (currentPosition < idBytes.Length)
                    {
                        return;
                    }

                    var parameterId = Encoding.Unicode.GetString(idBytes);

                    var sizeBytes = new byte[4];
                    currentPosition = stream.Read(sizeBytes, 0, sizeBytes.Length);
                    if (currentPosition < sizeBytes.Length)
                    {
                        return;
                    }

                    var datasize = BitConverter.ToInt32(sizeBytes, 0);
                    if (datasize < 0 || datasize > stream.Length - stream.Position)
                    {
                        return;
                    }

                    var parameterData = new byte[datasize];
                    currentPosition = stream.Read(parameterData, 0, datasize);
                    if (currentPosition < parameterData.Length)
                    {
                        return;
                    }


                    // Ids that no longer resolve to an OfflineParameter are skipped, but their
                    // bytes have already been consumed, so the next record still starts at the
                    // right offset.
                    var parameter = ParameterAccess.GetParameter(parameterId) as OfflineParameter;
                    if (parameter != null)
                    {
                        parameter.Deserialize(parameterData);
                    }
                }
            }
        }

        /// <summary>
        /// Serializes every offline parameter whose primary group is this group and replaces the
        /// dataset entry stored under the group's Id string.
        /// </summary>
        public void Save(IDataset dataset)
        {
            var id = this.Id.ToString();
            byte[] data;
            using (var stream = new MemoryStream())
            {
                // Filtering on PrimaryGroup means a parameter that belongs to several groups is
                // written only by its primary group.
                var parameters = this.ParameterAccess.AllParameters.Where(p => p is OfflineParameter && p.PrimaryGroup == Id).Cast<OfflineParameter>();
                foreach (var parameter in parameters)
                {
                    var parameterData = parameter.Serialize();
                    var idBytes = Encoding.Unicode.GetBytes(parameter.Id);
                    var idLengthBytes = BitConverter.GetBytes(idBytes.Length);
                    var sizeBytes = BitConverter.GetBytes(parameterData.Length);

                    // The length field counts bytes, not characters: the id "P1" encodes to 4
                    // UTF-16 bytes, so its record starts with the value 4, followed by those 4
                    // bytes, the data length and the data. BitConverter uses the platform byte
                    // order on both sides.
                    stream.Write(idLengthBytes, 0, idLengthBytes.Length);                    
                    stream.Write(idBytes, 0, idBytes.Length);
                    stream.Write(sizeBytes, 0, sizeBytes.Length);
                    stream.Write(parameterData, 0, parameterData.Length);
                }

                data = stream.ToArray();
            }

            PersistHelper.SavePersistentData(dataset, id, data, false);
        }


        /// <summary>
        /// Adds a filter that applies only to paths under one parameter's base path; an id that
        /// does not resolve to a ParameterCore throws ArgumentException and adds nothing.
        /// </summary>
        public void AddPropertyAccessFilter(string parameterId, ushort propertyId, FilterAction filterAction, object state)
        {
            var parameter = this.ParameterAccess.GetParameter(parameterId) as ParameterCore;
            if (parameter == null)
            {
                throw new ArgumentException("Invalid parameter id", "parameterId");
            }

            var ruleInfo = new FilterRuleInfo(parameter.BasePath, propertyId, filterAction, state);
            this._filterRuleInfos.Add(ruleInfo);
        }

        /// <summary>
        /// The wildcard path makes this filter apply to the given property of every parameter
        /// reached through the group.
        /// </summary>
        public void AddPropertyAccessFilter(ushort propertyId, FilterAction filterAction, object state)
        {
            var ruleInfo = new FilterRuleInfo(PathFactory.WildcardPath(), propertyId, filterAction, state);
            this._filterRuleInfos.Add(ruleInfo);
        }

        #endregion

        /// <summary>
        /// Rule that confines operations to paths whose top-level element is a member parameter of
        /// the group. It reads the id list on every check, so membership changes apply at once.
        /// </summary>
        internal class ParameterGroupFilterRule : IRule
        {
            private readonly IEnumerable<string> _parameterIDs;
            public ParameterGroupFilterRule(IEnumerable<string> parameterIDs)
            {
                this._parameterIDs = parameterIDs;
            }

            public int Precedence
            {
                // int.MinValue is the smallest precedence value a rule can report.
                get { return int.MinValue; }
            }

            public bool EnableRules
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Applies only to operations that have not yet run.
            /// </summary>
            public bool Matches(IOperation operation)
            {
                return !operation.IsRun;
            }

            public void Execute(IOperation operation, IDataModel dataModel)
            {
                var operationWithPath = operation as IOperationWithPath;
                // Path-targeted operations outside the group fail with KeyNotFoundException, as if
                // the element did not exist.
                if (operationWithPath != null && !this.IsValidPath(operationWithPath.Path))
                {
                    throw new KeyNotFoundException("No Element at Path: " + operationWithPath.Path);
                }

                var operationWithAction = operation as IOperationWithAction;
                if (operationWithAction != null)
                {
                    var originalAction = operationWithAction.PathAction;
                    // Operations that visit many paths keep running, but the original callback is
                    // wrapped so it is invoked only for paths inside the group.
                    operationWithAction.PathAction = path =>
                        {
                            if (this.IsValidPath(path))
                            {
                                originalAction(path);
                            }
                        };
                }
            }

            /// <summary>
            /// Walks up to the ancestor directly below the empty root and treats its Id as the
            /// parameter id; for a property path under "P1", that ancestor's Id is "P1".
            /// </summary>
            private bool IsValidPath(ElementPath path)
            {
                var parentPath = path;
                while (!parentPath.Parent.IsEmptyPath)
                {
                    parentPath = parentPath.Parent;
                }

                // A top-level Id that is not a string never matches, so such paths are treated as
                // outside the group.
                var parameterName = parentPath.Id as string;
                return parameterName != null && this._parameterIDs.Any(id => id == parameterName);
            }
        }
    }
}

/*
 * Working copy for a parameter group that applies the model-wide rules and then the group's
 * filtering rules over the copied data. Edits made through it therefore see the same member and
 * property restrictions as the group's own data access.
 */
namespace SydaRio.DtmManager.Parameter.Model.ParameterGroups
{
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
    using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Types.Core;

    class ParameterGroupWorkingCopy : WorkingCopyImpl
    {
        private readonly RulesCollection _groupRules;

        public ParameterGroupWorkingCopy(ParameterModelBase baseParameterModel, RulesCollection rules, RulesCollection groupRules, WorkingCopyPolicy policy, ValueSource valueSource) : base(baseParameterModel, rules, policy, valueSource)
        {
            this._groupRules = groupRules;
        }

        protected override IDataModel CreateParameterAccessDataModel()
        {
            // Same two-layer chain as the group itself, but built over the working copy's data
            // rather than the base model.
            var dataModelWorkflow = new DataModelWorkflow(WorkingCopys, Rules);
            return new DataModelWorkflow(dataModelWorkflow, _groupRules);
        }
    }
}

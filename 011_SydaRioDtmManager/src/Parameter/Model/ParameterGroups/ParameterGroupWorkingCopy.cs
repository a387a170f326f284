/*
 * A working copy for a parameter group that stacks the group's own rules above the working-copy
 * layer and the model-wide rules. Reads and edits are filtered the same way as on the group
 * itself, while changes stay pending until committed.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.ParameterGroups
{
  internal class ParameterGroupWorkingCopy : WorkingCopyImpl
  {
    private readonly RulesCollection _groupRules;

    public ParameterGroupWorkingCopy(ParameterModelBase baseParameterModel, RulesCollection rules, RulesCollection groupRules, WorkingCopyPolicy policy)
      : base(baseParameterModel, rules, policy)
    {
      _groupRules = groupRules;
    }

    protected override IDataModel CreateParameterAccessDataModel()
    {
      // WorkingCopys and Rules come from the base constructor, which has finished by the time
      // ParameterAccess lazily calls this.
      return new DataModelWorkflow(new DataModelWorkflow(WorkingCopys, Rules), _groupRules);
    }
  }
}

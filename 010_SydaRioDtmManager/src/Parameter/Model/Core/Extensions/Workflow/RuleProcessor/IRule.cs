/*
 * A rule has a precedence and an enable flag, tests whether it matches an operation, and executes
 * an operation against a data model.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor
{
    public interface IRule
    {
        int Precedence { get; }

        bool EnableRules { get; }

        bool Matches(IOperation operation);

        void Execute(IOperation operation, IDataModel dataModel);
    }
}

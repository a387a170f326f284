/*
 * Tracks a chain of change sources on a stack: the direct source is the most recently pushed
 * entry, the original source is the first one pushed, and the dependency level is the stack count.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class ChangeInfo : IChangeInfo
    {
        public ChangeInfo()
        {
            IsActive = false;
            ChangeStack = new Stack<string>();
        }

        public bool IsActive { get; set; }

        public string OriginalSourceOfChange => ChangeStack.LastOrDefault();
        public string DirectSourceOfChange => ChangeStack.FirstOrDefault();
        public int DependencyLevel => ChangeStack.Count;

        public Stack<string> ChangeStack { get; private set; }
    }
}

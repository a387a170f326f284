/*
 * Passes every IWorkingCopy call through to a wrapped working copy while recording which parameter
 * ids have been committed. CommitChanges reads the ids of the dirty parameters before it delegates
 * the commit. It then merges them into the accumulated set exposed by CommittedParameterChanges.
 */
using System.Collections.Generic;
using System.Linq;

using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Wrapper around the <see cref="IWorkingCopy"/> in order to be able to
    /// calculate the <see cref="CommittedParameterChanges"/>.
    /// </summary>
    internal class WorkingCopyWrapper : IWorkingCopy
    {
        private readonly IWorkingCopy _wrappedWorkingCopy;
        /// <summary>
        /// Starts empty and only grows; UndoChanges does not remove ids from it.
        /// </summary>
        private IEnumerable<string> _committedParameterChanges = new string[] {};

        public WorkingCopyWrapper(IWorkingCopy wrappedWorkingCopy)
        {
            _wrappedWorkingCopy = wrappedWorkingCopy;
        }

        public IEnumerable<string> CommittedParameterChanges
        {
            get { return _committedParameterChanges; }
        }

        public bool IsDirty
        {
            get { return _wrappedWorkingCopy.IsDirty; }
        }

        public IParameterAccess ParameterAccess
        {
            get { return _wrappedWorkingCopy.ParameterAccess; }
        }

        public bool AllParametersValid()
        {
            return _wrappedWorkingCopy.AllParametersValid();
        }

        public void CommitChanges()
        {
            var dirtyParameterIds = ParameterAccess.AllParameters.Where(parameter => parameter.IsDirty).Select(parameter => parameter.Id).ToArray();
            _wrappedWorkingCopy.CommitChanges();
            // Union drops duplicates: committing ids {a,b} and later {b,c} leaves {a,b,c}. ToArray
            // materializes the result so the sequence is not re-evaluated lazily.
            _committedParameterChanges = _committedParameterChanges.Union(dirtyParameterIds).ToArray();
        }

        public void UndoChanges()
        {
            _wrappedWorkingCopy.UndoChanges();
        }
    }
}

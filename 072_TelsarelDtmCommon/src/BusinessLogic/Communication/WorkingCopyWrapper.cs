namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    using System.Collections.Generic;
    using System.Linq;
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

    /// <summary>
    /// This is a wrapper for the working copy.
    /// </summary>
    internal class WorkingCopyWrapper : IWorkingCopy
    {
        /// <summary>
        /// The object wrapped by this wrapper.
        /// </summary>
        private readonly IWorkingCopy _wrappedWorkingCopy;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkingCopyWrapper"/> class.
        /// </summary>
        /// <param name="wrappedWorkingCopy">The working copy to be wrapped.</param>
        public WorkingCopyWrapper(IWorkingCopy wrappedWorkingCopy)
        {
            _wrappedWorkingCopy = wrappedWorkingCopy;
        }

        /// <summary>
        /// Gets the access to the parameters
        /// </summary>
        public IParameterAccess ParameterAccess => _wrappedWorkingCopy.ParameterAccess;

        /// <summary>
        /// Gets a value indicating whether gets the dirty state. The dirty flag is true if
        /// the state of the model has changed since loading it or the last commit.
        /// </summary>
        public bool IsDirty => _wrappedWorkingCopy.IsDirty;

        /// <summary>
        /// Gets the committed parameter changes.
        /// </summary>
        public IEnumerable<string> CommittedParameterChanges => _committedParameterChanges;

        /// <summary>
        /// The committed parameter changes.
        /// </summary>
        private IEnumerable<string> _committedParameterChanges = new string[0];

        /// <summary>
        /// This method is called when the changes should be applied.
        /// </summary>
        public void CommitChanges()
        {
            // Dirty ids are collected before the wrapped commit, because dirty state refers to
            // changes since the last commit.
            var commitedParameterIds = ParameterAccess.AllParameters.Where(parameter => parameter.IsDirty).Select(parameter => parameter.Id).ToArray();
            _wrappedWorkingCopy.CommitChanges();
            // Union accumulates ids across every commit of this wrapper without duplicates, and
            // ToArray freezes the result rather than keeping a lazy query. Nothing is recorded if
            // the wrapped commit throws.
            _committedParameterChanges = _committedParameterChanges.Union(commitedParameterIds).ToArray();
        }

        /// <summary>
        /// This method is called when the changes should be undone.
        /// </summary>
        public void UndoChanges()
        {
            // Ids already recorded as committed are kept after an undo.
            _wrappedWorkingCopy.UndoChanges();
        }

        /// <summary>
        /// Should return a validity state in regards to validity of all parameters, e.g. different values in different branches
        /// like device and port branch in the port modes dtm.
        /// </summary>
        /// <returns>Returns a validity state in regards to validity of all parameters.
        /// </returns>
        public bool AllParametersValid()
        {
            return _wrappedWorkingCopy.AllParametersValid();
        }
    }
}

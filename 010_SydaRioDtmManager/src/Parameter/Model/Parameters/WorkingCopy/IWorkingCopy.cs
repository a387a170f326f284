using SydaRio.DtmManager.Parameter.Model.Parameters.Common;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy
{
    /// <summary>
    /// How a working copy reacts when the underlying parameters change; passed to
    /// IParameterGroup.CreateWorkingCopy with a value source.
    /// </summary>
    public enum WorkingCopyPolicy
    {
        DoNothing,
        PreventChangeIfDirty,
        UpdateWorkingCopy,
        ClearWorkingCopyOnChange
    }

    /// <summary>
    /// A parameter model holding uncommitted edits. Groups create one that covers only their own
    /// parameters.
    /// </summary>
    public interface IWorkingCopy : IParameterModel
    {
        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        bool IsDirty { get; }

        /// <summary>
        /// Commits the changes.
        /// </summary>
        void CommitChanges();

        /// <summary>
        /// Undoes the changes.
        /// </summary>
        void UndoChanges();

        /// <summary>
        /// Determines whether all parameters  are valid.
        /// </summary>
        /// <returns><c>true</c> if all parameters are valid; otherwise, <c>false</c>.</returns>
        bool AllParametersValid();
    }
}

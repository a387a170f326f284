using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy
{
    /// <summary>
    /// A working copy over the data model that tracks which element paths were edited, then commits
    /// or undoes them. IsPathDirty is the per-path check that parameters receive as their dirty
    /// predicate.
    /// </summary>
    public interface IDataModelWorkingCopy
    {
        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        bool IsDirty { get; }

        /// <summary>
        /// Determines whether the specified path is dirty.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// <c>true</c> if the specified path is dirty; otherwise, <c>false</c>.
        /// </returns>
        bool IsPathDirty(ElementPath path);

        /// <summary>
        /// Undoes the changes.
        /// </summary>
        void UndoChanges();

        /// <summary>
        /// Commits the changes.
        /// </summary>
        void CommitChanges();
    }
}

using System;

namespace Telsarel.Core.DataAccess.Interfaces
{
    /// <summary>
    /// Interface wrapper for data.
    /// </summary>
    public interface ICoreData
    {
        /// <summary>
        /// Indicates if changes have been made to data.
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        /// Indicates if data has errors.
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// Accepts all changes made before call.
        /// </summary>
        void AcceptChanges();

        /// <summary>
        /// Reject all changes made before call.
        /// </summary>
        void CancelChanges();

        /// <summary>
        /// Returns the time of the last modification.
        /// </summary>
        DateTime LastModifiedDateTime { get; }

        /// <summary>
        /// Indicated that at least one data item is in edit mode.
        /// </summary>
        bool IsEditMode { get; set; }

        /// <summary>
        /// Indicates that at least one data item has uncertain values.
        /// </summary>
        bool HasUncertains { get; set; }
    }
}

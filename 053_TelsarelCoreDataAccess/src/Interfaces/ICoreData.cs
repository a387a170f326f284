using System;

namespace Telsarel.Core.DataAccess.Interfaces
{
    /// <summary>
    ///     Describes common properties of all coreData model (parameter, functionData, processData, bitmaps).
    /// </summary>
    public interface ICoreData
    {
        /// <summary>
        ///     Gets a value indicating whether has changes.
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        ///     Gets a value indicating whether has errors.
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        ///     Accept all changes.
        /// </summary>
        void AcceptChanges();

        /// <summary>
        ///     Cancel all changes.
        /// </summary>
        void CancelChanges();

        /// <summary>
        ///     Gets the last modified date time.
        /// </summary>
        DateTime LastModifiedDateTime { get; }

        /// <summary>
        ///     Gets or sets a value indicating whether edit mode is enabled.
        /// </summary>
        bool IsEditMode { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether has uncertains.
        /// </summary>
        bool HasUncertains { get; set; }
    }
}

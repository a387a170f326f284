using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.DataAccess
{
    /// <inheritdoc cref="Interfaces.ICoreData" />
    public abstract class CoreData : CoreNotifyPropertyChanged, Interfaces.ICoreData, IDataErrorInfo
    {
        /// <summary>
        ///   The logger
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreData>.GetLogger();

        /// <summary>
        ///   Initializes a new instance of the <see cref="CoreData" /> class.
        /// </summary>
        public CoreData()
        {
            // According to this http://feedback.wpdev.uservoice.com/forums/240936-general/suggestions/3212806-culture-support-for-wpf
            // The new Globalisation-Fwk creates copies of these at each new Thread ot ThreadPool call.
            // This causes a fallback to Invariant Culture at April Data Services with its wierd thread concept!
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture;
            // Both defaults are process-wide and are reset from the constructing thread's UI
            // culture on every construction. The formatting culture follows the UI language, not
            // CurrentCulture.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentUICulture;
        }

        #region Members

        /// <summary>
        ///   Indicates whether there are uncertain properties. <br />
        ///   <c>true</c>, if reading undesrlying value was not possible (timeout).
        /// </summary>
        private bool _hasUncertains;

        /// <summary>
        ///   Gets whether there are uncertain properties.<br />
        ///   <c>true</c>, if reading undesrlying value was not possible (timeout).
        /// </summary>
        /// <remarks>
        ///   Support for <b>Device Pull</b>.
        /// </remarks>
        public bool HasUncertains
        {
            get { return _hasUncertains; }
            set { OnPropertyChanged(ref _hasUncertains, value); }
        }

        #region Fields

        /// <summary>
        ///   Determines whether there are any changes on the data set.
        /// </summary>
        private bool _hasChanges;

        /// <summary>
        ///   Determines whether there are any errors on the data set.
        /// </summary>
        private bool _hasErrors;

        /// <summary>
        ///   Flag to show if operation is in edit mode.
        /// </summary>
        private bool _isEditMode;


        /// <summary>
        ///   The date and time the configuration was modified that never changes while session is running <br />
        ///   Timestamp information for serialization.
        /// </summary>
        [XmlIgnore]
        public DateTime LastModifiedDateTime { get; protected set; }
        #endregion

        #region Properites

        /// <summary>
        ///   Gets or sets a value indicating whether this instance has changes.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has changes; otherwise, <c>false</c>.
        /// </value>
        public bool HasChanges
        {
            get { return _hasChanges; }
            set { OnPropertyChanged(ref _hasChanges, value); }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether this instance has errors.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasErrors
        {
            get { return _hasErrors; }
            set { OnPropertyChanged(ref _hasErrors, value); }
        }


        /// <summary>
        ///   Gets or sets a value indicating whether this instance is in edit mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is edit mode; otherwise, <c>false</c>.
        /// </value>
        [DataItem("special:iseditmode")]
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { OnPropertyChanged(ref _isEditMode, value); }
        }

        /// <summary>
        ///   Indexer for direct field validation access.
        /// </summary>
        /// <value>
        ///   The <see cref="System.String" />.
        /// </value>
        /// <param name="columnName">
        ///   Name of the column.
        /// </param>
        /// <returns>
        ///   Always <c>null</c>. Unless there is an error, then it returns the
        ///   error message as a string.
        /// </returns>
        public string this[string columnName]
        {
            // The column name is ignored, as in CoreDataProperty: every column reports the same
            // Error.
            get { return Error; }
        }

        /// <summary>
        ///   Gets - as a <b>validation result</b> to be set in
        ///   <see cref="CoreDataProperty" /> callback
        ///   This validation Error shows what is wrong with this object.
        ///   <seealso cref="IDataErrorInfo.Error" />
        /// </summary>
        [XmlIgnore]
        public string Error { get; protected set; }
        #endregion
        #endregion

        #region Methods

        /// <summary>
        ///   Accepts all changes made to the <see cref="CoreData" /> object since creation or, if
        ///   <see cref="CoreData.AcceptChanges" /> was called: All changes since the last time values have been accepted.
        /// </summary>
        public virtual void AcceptChanges()
        {
            // Only the flag is cleared here. HasErrors is kept, and derived classes handle the
            // values themselves.
            HasChanges = false;
        }

        /// <summary>
        ///   Reverts all changes made to the <see cref="CoreData" /> object since it was created and sets
        ///   <see cref="CoreData.HasErrors" /> to
        ///   <c>false</c>.
        /// </summary>
        public virtual void CancelChanges()
        {
            // This base only clears the flags and reverts no values. Overrides must restore the
            // values themselves.
            HasChanges = false;
            HasErrors = false;
        }
        #endregion
    }
}

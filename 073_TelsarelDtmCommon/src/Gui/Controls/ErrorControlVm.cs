/*
 * Exposes an error state for data binding: UpdateData copies every field of an ErrorData into five
 * properties, and each setter raises PropertyChanged only for values that actually change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// ErrorControlViewModel
    /// </summary>
    public class ErrorControlVm : INotifyPropertyChanged
    {
        private string _errorDescription;
        private string _errorHeading;
        private Uri _errorImagePath;
        private bool _isInErrorMode;
        private List<string> _recoverySteps;

        public bool IsInErrorMode
        {
            get { return _isInErrorMode; }
            set { ChangeProperty(ref _isInErrorMode, value); }
        }

        public string ErrorHeading
        {
            get { return _errorHeading; }
            set { ChangeProperty(ref _errorHeading, value); }
        }

        public string ErrorDescription
        {
            get { return _errorDescription; }
            set { ChangeProperty(ref _errorDescription, value); }
        }

        public Uri ErrorImagePath
        {
            get { return _errorImagePath; }
            set { ChangeProperty(ref _errorImagePath, value); }
        }

        public List<string> RecoverySteps
        {
            get { return _recoverySteps; }
            set { ChangeProperty(ref _recoverySteps, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigns the five properties one by one, so bindings get a separate notification for each
        /// changed property, not one for the whole update.
        /// </summary>
        public void UpdateData(ErrorData errorData)
        {
            IsInErrorMode = errorData.IsInError;
            ErrorHeading = errorData.ErrorHeading;
            ErrorDescription = errorData.ErrorDescription;
            ErrorImagePath = errorData.ErrorImagePath;
            RecoverySteps = errorData.RecoverySteps;
        }

        private void ChangeProperty<T>(ref T backingField, T value, [CallerMemberName] string propertyName = null)
        {
            // Equals on a List compares references, so assigning the same RecoverySteps list after
            // changing its contents raises no notification; null to null also counts as unchanged.
            if (Equals(backingField, value))
            {
                return;
            }

            backingField = value;
            // The null-conditional call skips raising when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

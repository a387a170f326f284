using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OEMFDTContainer.Runtime;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Manages common operations in multiple presentations or DTM specific plug-ins
    /// </summary>
    public class UtilityManager
    {
        /// <summary>
        /// These fields are shared by every dialog in the process, so SetHelpData replaces the help
        /// settings for all of them.
        /// </summary>
        protected static IHelpContextMap _helpMapper;
        protected static string _helpFile;
        protected static ResourceManager _stringTable;

        static UtilityManager()
        {
            _helpMapper = null;
            // Help stays unavailable until SetHelpData supplies a map and a help file that exists.
            _helpFile = "";
        }

        /// <summary>
        /// Defines the help file and mapping to use to display help for controls
        /// </summary>
        /// <param name="helpFile">The full path name of the help file (with extension)</param>
        /// <param name="helpMap">An implementation of the <see cref="IHelpContextMap"/> that will return
        /// a valid context reference in the help file when passed the name of the control
        /// </param>
        public static void SetHelpData(string helpFile, IHelpContextMap helpMap)
        {
            _helpFile = helpFile;
            _helpMapper = helpMap;
        }

        /// <summary>
        /// Checks to see if help is available for a given help subject
        /// </summary>
        /// <param name="controlRequiringHelp">The name of the help subject to test</param>
        /// <returns>True if help is available for this subject, false otherwise</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="controlRequiringHelp"/> is null</exception>
        public static bool IsHelpAvailableForControl(Control controlRequiringHelp)
        {
            if (controlRequiringHelp == null)
            {
                throw new ArgumentNullException("controlRequiringHelp");
            }

            string helpFile = string.Empty;
            string helpContextId = string.Empty;

            // The control's Name is the only lookup key, so renaming a form changes which help
            // entry is found.
            return GetHelpData(controlRequiringHelp.Name, ref helpFile, ref helpContextId);
        }

        /// <summary>
        /// Shows help for the help subject
        /// </summary>
        /// <param name="helpSubjectType">The help subject to show help for</param>
        public static void ShowHelp(string helpSubjectType)
        {
            string helpFile = string.Empty;
            string helpContextId = string.Empty;

            GetHelpData(helpSubjectType, ref helpFile, ref helpContextId);

            Help.ShowHelp(new Form(), helpFile, HelpNavigator.Topic, helpContextId);
        }

        /// <summary>
        /// Loads text for display from the string resources of the module being invoked in context (GUI) layer
        /// </summary>
        /// <param name="resId">The resource id of the resource to load</param>
        /// <returns>The string associated with the resource identifier</returns>
        public static string LoadString(string resId)
        {
            if (_stringTable == null)
            {
               // The resource manager is created on first use. The base name must match the
               // embedded resource name in this assembly, or GetString throws
               // MissingManifestResourceException.
               _stringTable = new ResourceManager("OEMFDTContainer.Controls.Resources.VisualControls", Assembly.GetExecutingAssembly());
            }

            // This returns null when there is no entry for resId. The lookup follows
            // CurrentUICulture.
            return _stringTable.GetString(resId);
        }

        /// <summary>
        /// Displays a modal error reporting dialog box to report an exception reported by the FDT DTM.
        /// </summary>
        /// <param name="except">The exception to report.</param>
        /// <param name="owner">Manages the exception dialog
        /// </param>
        public static void LogEntryPointError(Exception except, IWin32Window owner)
        {
            ExceptionDialog.Show(except, owner);
        }

        /// <summary>
        /// Checks whether a parameter is null
        /// </summary>
        /// <param name="param">The parameter to check</param>
        /// <param name="paramName">The parameter name to return in the exception</param>
        /// <exception cref="ArgumentNullException">if the parameter is null</exception>
        public static void CheckForNullParameter(object param, string paramName)
        {
            if (param == null)
            {
                throw new ArgumentNullException(paramName);
            }
        }

        /// <summary>
        /// Retreives help data for a specified subject
        /// </summary>
        /// <param name="helpSubjectType">The help subject</param>
        /// <param name="helpFile">On return, contains the help file name</param>
        /// <param name="helpContextId">On return, contains the help context identifier</param>
        /// <returns>True if help was found</returns>
        private static bool GetHelpData(string helpSubjectType, ref string helpFile, ref string helpContextId)
        {
            // File.Exists runs on every call, so a help file removed after SetHelpData makes help
            // unavailable again.
            if (_helpMapper != null && File.Exists(_helpFile))
            {
                // Check if help item is provided by control first
                string hlpId = _helpMapper.GetContextId(helpSubjectType);

                // A null or empty context ID from the map means there is no help for that subject.
                if (hlpId != null && hlpId.Length > 0)
                {
                    helpFile = _helpFile;
                    helpContextId = hlpId;

                    return true;
                }
            }

            return false;
        }
    }

}

using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.Functions;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// Represents the view model of the UI of the DTM containing the offline or online parameters.
    /// </summary>
    public interface IUiFunctionViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether view is just initializing.
        /// </summary>
        /// <value>
        /// <c>true</c> if view model initialization is in progress; otherwise, <c>false</c>.
        /// </value>
        bool IsInitializing { get; }

        /// <summary>
        /// actionId identifies a custom action; predefined actions go through InvokeStandardAction
        /// instead.
        /// </summary>
        void InvokeCustomAction(int actionId);

        /// <summary>
        /// Executes a standard action.
        /// </summary>
        /// <param name="action">The action.</param>
        void InvokeStandardAction(StandardActionId action);

        /// <summary>
        /// Initializes the UI functionality before user content is shown
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The user interface function component which is used to open the UI.</param>
        /// <param name="progress">A Progress object for signalling progress to UI</param>
        /// <returns>A task to await asynchronous operation.</returns>
        Task InitializeAsync(
            IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent,
            IProgress<ProgressInfo>? progress);

        /// <summary>
        /// Runs the close work while reporting progress. Unlike InitializeAsync, progress is not
        /// nullable here, so callers must pass an instance.
        /// </summary>
        Task PerformCloseOperationAsync(IProgress<ProgressInfo> progress);
    }
}

using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Fdt;
using System;
using System.Linq;
using System.Windows;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Ui;
using Telsarel.Core.Ui.ViewModels;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;
using Telsarel.ModbusCouplerGtw.Dtm.Gui.Properties;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.ViewModel
{
    public class ModuleParameterizeModalViewModel : CoreViewModel
    {
        /// <summary>
        /// Holds an instance of the core data context class.
        /// </summary>
        private ICoreDataContext _dataContext;

        /// <summary>
        /// Constructor for the ModuleParameterizeModalViewModel.
        /// </summary>
        /// <param name="data">Form specific data context</param>
        public ModuleParameterizeModalViewModel(ICoreData data)
                  : base(data)
        {
            // Both button lists are cleared first so that only the buttons added below appear in
            // this dialog.
            CustomActionButtons.Clear();
            StandardActionButtons.Clear();

            //restore default values
            CustomActionButtons.Add(new CustomActionButton(() => true,
                                                            () => true,
                                                            (int)FunctionCode.Restore,
                                                            Resources.RestoreDefaultValues));
            //save valid values
            CustomActionButtons.Add(new CustomActionButton(() => true,
                                                            () => true,
                                                            (int)FunctionCode.Save,
                                                            Resources.SaveModuleParameters));

            //close the modal window
            StandardActionButtons.Add(new StandardActionButton(() => true,
                                                                () => true,
                                                                Cynorix.Dtm.Functions.StandardActionId.OkCancel,
                                                                Core.Ui.Properties.Resources.CloseButtonLabel));
        }

        /// <summary>
        /// Initializes the core data context.
        /// </summary>
        public override void Initialize()
        {
            // The data context needs UserInterfaceFunctionComponent, so it is created here in
            // Initialize and not in the constructor.
            _dataContext = new CoreDataContext(UserInterfaceFunctionComponent);
        }

        /// <summary>
        /// Called when a user interface specific action is triggered
        /// </summary>
        /// <param name="actionId">An integer identifying the action</param>
        public override void OnCustomActionInvoke(int actionId)
        {
            // The busy flag is set here and never cleared in this method, so clearing it depends
            // on the RefreshPage callback or the base class.
            IsPageBusy = true;
            CoreResponseMessage crs = null;

            switch (actionId)
            {
                case (int)FunctionCode.Restore:
                    // Result blocks the calling thread until the topic reply arrives, and only the
                    // first response is kept. FirstOrDefault gives null on an empty reply, and the
                    // check below reports that as a failure.
                    crs = UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage>
                    {
                        new CoreRequestMessage(ModbusCouplerGtwConstant.RestoreDefaultModuleParameterTopic, UserInterfaceFunctionComponent)
                    }, ar => RefreshPage()).Result.Cast<CoreResponseMessage>().FirstOrDefault();
                    break;

                case (int)FunctionCode.Save:
                    crs = UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage>
                    {
                        new CoreRequestMessage(ModbusCouplerGtwConstant.SaveModuleParameterTopic, UserInterfaceFunctionComponent)
                    }, ar => RefreshPage()).Result.Cast<CoreResponseMessage>().FirstOrDefault();
                    break;

                // An unknown action id leaves crs null, so the failure message box is still shown.
                default:
                    break;
            }

            // Success needs a response whose Error equals String.Empty exactly. A null response,
            // or a null or non-empty Error, counts as a failure.
            if (crs != null && crs.Error == String.Empty)
            {
                UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Core.Ui.Properties.Resources.Successful, Resources.ModuleParametersHeading, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(Core.Ui.Properties.Resources.Failed, Resources.ModuleParametersHeading, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Called when the modal window is to be closed
        /// </summary>
        /// <param name="cancellable">Indicates whether a cancel button was pressed or not</param>
        public override void OnClose(bool cancellable)
        {
            // A result with an empty parameter list is set as the modal result before base.OnClose
            // runs, so the dialog closes with no return values.
            var result = new FunctionResult();
            result.ResultParameters = new FdtList<FunctionArgument>();
            UserInterfaceFunctionComponent.Function.SetModalResult(result);
            base.OnClose(cancellable);
        }

        /// <summary>
        /// Writes data from DTM to device.
        /// </summary>
        /// <returns>True if write was successful.</returns>
        public override bool WriteData()
        {
            // This dialog never writes to the device this way and always reports that no write
            // took place.
            return false;
        }

        /// <summary>
        /// Reads data from device and updates the DTM if valid data has been placed.
        /// </summary>
        public override void ReadData()
        {
        }
    }
}

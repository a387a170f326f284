/*
 * Holds the display data for one diagnosis entry: texts, active flag, status icon and attached
 * commands. The scalar properties are plain auto-properties, so only changes to Commands raise
 * notifications.
 */
using System.Collections.ObjectModel;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.DiagnosisUi
{
    public class DiagnosisItemVm : ViewModelElement
    {
        public DiagnosisItemVm()
        {
            // Commands has a private setter and is created here, so AddCommand can append without
            // a null check.
            Commands = new ObservableCollection<CommandVm>();
        }

        public string Heading { get; set; }

        public string TextBody { get; set; }

        public string GroupHeading { get; set; }

        public ObservableCollection<CommandVm> Commands { get; private set; }

        public bool IsActive { get; set; }

        public ExtendedDiagnosisIconSet StatusIcon { get; set; }

        public void AddCommand(CommandVm commandVm)
        {
            Commands.Add(commandVm);
        }
    }
}

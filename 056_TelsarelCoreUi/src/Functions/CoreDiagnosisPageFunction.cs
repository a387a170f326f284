using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.Ui;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;
using Telsarel.Core.Ui.Views;

namespace Telsarel.Core.Ui.Functions
{
    /// <summary>
    /// The diagnosis page: the device's diagnosis values, read while the page is open. A DTM's page function names its data; it may give its own view model or view.
    /// </summary>
    public abstract class CoreDiagnosisPageFunction<T> : CoreUserInterfaceFunction<T> where T : IUserInterfaceFunction
    {
        /// <summary>The DTM's parameter data the page works on (a new instance per call).</summary>
        protected abstract ICoreParameterData Data { get; }

        protected virtual CoreViewModel ViewModel => new DiagnosisPageViewModel(Data);

        protected override ICoreView GetView()
        {
            return new DefaultParameterView(ViewModel);
        }
    }
}

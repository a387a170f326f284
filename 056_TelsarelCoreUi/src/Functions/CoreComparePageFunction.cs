using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.Ui;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;
using Telsarel.Core.Ui.Views;

namespace Telsarel.Core.Ui.Functions
{
    /// <summary>
    /// The compare page: the parameters whose values in the data set and in the device differ. A DTM's page function may give its own view model or view.
    /// </summary>
    public abstract class CoreComparePageFunction<T> : CoreUserInterfaceFunction<T> where T : IUserInterfaceFunction
    {
        /// <summary>The DTM's parameter data, as a DTM's page function names it (the page itself shows the comparison).</summary>
        protected virtual ICoreParameterData Data => null;

        /// <summary>The page works on the comparison the DTM's compare handler fills in.</summary>
        protected virtual CoreViewModel ViewModel => new CompareModalViewModel(new ComparisonData());

        protected override ICoreView GetView()
        {
            return new ComparePageView(ViewModel);
        }
    }
}

/*
 * Registers a modal ActiveX compare page through its two attributes. All of its behaviour comes
 * from the generic base class, which receives this type as its own type argument.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
	[DtmUserInterfaceFunction(FunctionType.ComparePage)]
	[DtmUserInterfaceFunctionControl(UiControlType.ActiveX, IsModal = true)]
	public class ComparePageFunction : CoreComparePageFunction<ComparePageFunction>
	{
	#region Construction and Destruction

		public ComparePageFunction()
		{
		}

	#endregion
    }
}

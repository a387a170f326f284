// Stand-in for the FDT 2 standard's ServiceModeActiveChangedHandler delegate.
namespace Cynorix.Dtm.Ui
{
    public delegate void ServiceModeActiveChangedHandler(bool serviceModeIsActive, string descriptor);
}

// Stand-in for the FDT 2 standard's CloseMeRequestHandler delegate: a user interface asks to be closed.
namespace Cynorix.Dtm.Ui
{
    public delegate void CloseMeRequestHandler();
}

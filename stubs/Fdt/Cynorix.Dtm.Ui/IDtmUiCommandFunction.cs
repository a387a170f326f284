// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiCommandFunction interface: a user interface
// function that can also be executed as a command.
using Cynorix.Dtm.Functions;

namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiCommandFunction : IDtmUiFunction, ICommandFunction
    {
    }
}

/*
 * Declares an ICommand whose CanExecuteChanged event is redeclared with new, hiding the inherited
 * event of the same name.
 */
using System;
using System.Windows.Input;

#pragma warning disable 1591
namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
#pragma warning disable 0067 //Die Ereignisvariable "INotifyCommand.CanExecuteChanged" wird niemals verwendet. Events already defined in interface.

    public interface INotifyCommand : ICommand
    {
        new event EventHandler CanExecuteChanged;
    }
}
#pragma warning restore 1591

/*
 * Wraps an execute delegate and a can-execute predicate as a WPF command, and SetCanExecute swaps
 * the predicate for a fixed answer and notifies listeners.
 */
using System;
using System.Windows.Input;

namespace Telsarel.Dtm.Common.Gui
{
    public class MyCommand : ICommand
    {
        readonly Action<object> _executeAction;
        Func<bool> _canExecuteAction;

        public MyCommand(Action<object> executeAction, Func<bool> canExecuteAction)
        {
            _executeAction = executeAction;
            _canExecuteAction = canExecuteAction;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            _executeAction(parameter);
        }

        public bool CanExecute(object parameter)
        {
            // The command parameter is ignored; only the stored predicate decides.
            return _canExecuteAction();
        }

        public void SetCanExecute(bool value)
        {
            _canExecuteAction = delegate { return value; };
            // Raising the event makes bound controls ask CanExecute again and pick up the new
            // value.
            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, new EventArgs());
            }
        }
    }
}

using System;
using System.Windows.Input;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// Wraps a parameterless action as a WPF ICommand whose enabled state is a stored flag changed
    /// through SetCanExecute, rather than being computed from the command parameter.
    /// </summary>
    public class SimpleCommand : ICommand
    {
        private readonly Action _executeAction;
        private bool _canExecute;

        public SimpleCommand(Action executeAction, bool canExecute = true)
        {
            _executeAction = executeAction;
            _canExecute    = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public void Execute(object parameter)
        {
            _executeAction.Invoke();
        }

        public void SetCanExecute(bool canExecute)
        {
            // The event fires only on an actual change, so setting false twice notifies once; it
            // is raised with null event arguments.
            if (_canExecute != canExecute)
            {
                _canExecute = canExecute;
                CanExecuteChanged?.Invoke( this, null );
            }
        }
    }
}

using System;
using System.Windows.Input;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// Implements a command for the view models.
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class with the specified actions.
        /// </summary>
        /// <param name="execute">Execution action.</param>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class with the specified actions.
        /// </summary>
        /// <param name="execute">Execution action.</param>
        /// <param name="canExecute">Check action to determine whether the command can executed or not.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // execute is required. canExecute may be null, which means the command is always
            // executable.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Can execute.
        /// </summary>
        /// <param name="parameter">Parameter.</param>
        /// <returns>true if can execute; false otherwise.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // A missing predicate means the command is always executable.
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Can execute handler,
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // This command never raises the event itself. Subscribers are forwarded to
                // CommandManager.RequerySuggested, so they are notified whenever WPF requeries
                // commands.
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// Executes a command.
        /// </summary>
        /// <param name="parameter">Parameter.</param>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}

/*
 * ICommand that passes Execute and CanExecute on to delegates given at construction; without a
 * predicate the command can always execute.
 */
using System;
using System.Windows.Input;

namespace Telsarel.Core.Ui
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        private readonly Func<object, bool> _canExecute;

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public RelayCommand(Action<object> execute) : this(execute, o => true)
        {
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate passed to the two-argument constructor also counts as executable.
            return _canExecute?.Invoke(parameter) ?? true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        /// <summary>
        /// Handlers are attached to CommandManager.RequerySuggested, so WPF raises the event
        /// whenever it decides to re-query commands.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }
}

/*
 * Implements ICommand over an action that gets the parameter cast to T. CanExecute always returns
 * true, and CanExecuteChanged never fires because its add and remove ignore every handler. A
 * parameter of another type throws at the cast in Execute.
 */
using System;
using System.Windows.Input;

namespace Welletec.Pilot.SDK.Controls3.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public DelegateCommand(Action<T> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}

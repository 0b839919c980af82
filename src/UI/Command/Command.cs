/*
 * Wraps an action as a WPF ICommand: Execute passes the command parameter to the action, and does
 * nothing if the action is null; CanExecute returns true, and subclasses override it together with
 * CanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace FileShredder.UI.Command
{
    public class Command : ICommand
    {
        public Command(Action<object> execute)
        {
            m_execute = execute;
        }

        public void Execute(object parameter)
        {
            if (m_execute != null)
            {
                m_execute(parameter);
            }
        }

        public virtual event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        protected readonly Action<object> m_execute;
    }
}

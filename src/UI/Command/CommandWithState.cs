/*
 * Adds a predicate that decides whether the command can run; a null predicate counts as always
 * runnable. CanExecuteChanged handlers are forwarded to CommandManager.RequerySuggested, so WPF
 * asks CanExecute again each time it requeries its commands.
 */
using System;
using System.Windows.Input;

namespace FileShredder.UI.Command
{
    public class CommandWithState : Command
    {
        public CommandWithState(Action<object> executeAction, Func<object, bool> canExecuteFunc) : base(executeAction)
        {
            m_canExecute = canExecuteFunc;
        }

        public override event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public override bool CanExecute(object parameter)
        {
            return m_canExecute == null || m_canExecute(parameter);
        }

        private readonly Func<object, bool> m_canExecute;
    }
}

/*
 * Adapts delegates to WPF's ICommand so view-model actions can be bound to controls. The
 * non-generic form takes an optional enable predicate, and the generic form passes the command
 * parameter through to its action.
 */
using System;
using System.Windows.Input;

namespace IconMaker
{
    public class DelegateCommand : ICommand
    {
        private Action execute;
        private Func<bool> canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public DelegateCommand(Action execute) : this(execute, null)
        {
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled.
            if (canExecute == null) return true;

            return canExecute();
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Callers must invoke this when the predicate's inputs change, because bound controls
        /// re-query CanExecute when the event fires.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }

        public void Execute(object parameter)
        {
            if (this.execute != null) this.execute();
        }
    }

    /// <summary>
    /// ICommand wrapping an action that takes the command parameter as T. It is always enabled.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private Action<T> execute;

        public DelegateCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Empty accessors discard handlers, since enablement never changes.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public void Execute(object parameter)
        {
            // The parameter is cast to T, so a parameter of another type throws
            // InvalidCastException.
            if (this.execute != null) this.execute((T)parameter);
        }
    }
}

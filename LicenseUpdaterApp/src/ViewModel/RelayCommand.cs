/*
 * Adapts parameterless delegates to WPF's ICommand. Execute runs the action and ignores the
 * parameter, and CanExecute returns true when no predicate was supplied.
 */
namespace LicenseUpdaterApp.ViewModel
{
    using System;
    using System.Windows.Input;

    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action CommandAction;
        private readonly Func<bool> CanExecuteFunc;

        #endregion

        #region Constructor

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            this.CommandAction = execute;
            this.CanExecuteFunc = canExecute;
        }

        #endregion

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            return this.CanExecuteFunc == null ? true : CanExecuteFunc();
        }

        /// <summary>
        /// Handlers are attached to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute
        /// on its own requery triggers rather than on explicit raises from this class.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            this.CommandAction();
        }

        #endregion ICommand Members
    }
}

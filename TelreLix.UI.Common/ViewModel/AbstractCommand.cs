/*
 * Base for WPF commands: subclasses supply CanExecute and Execute, while the change notice comes
 * from CommandManager.
 */
namespace TelreLix.UI.Common.ViewModel
{
    using System;
    using System.Windows.Input;

    public abstract class AbstractCommand : ICommand
    {
        /// <summary>
        /// Handlers go to CommandManager.RequerySuggested, which WPF raises on input and focus
        /// changes and which holds them only by weak reference.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);
    }
}

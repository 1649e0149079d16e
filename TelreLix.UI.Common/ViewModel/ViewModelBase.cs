/*
 * A base for view models that implements INotifyPropertyChanged. It raises PropertyChanged either
 * by a name string or by a lambda that names the property.
 */
namespace TelreLix.UI.Common.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;

    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The event is read once, so a handler removed on another thread after the null check
            // cannot leave a null to call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>Raises PropertyChanged for the property named in <c>() => Property</c>.</summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The lambda body must be a member access such as () => IsExpanded, or the cast
            // throws.
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }
}

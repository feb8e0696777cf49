/*
 * Base class for view models: derived classes call OnPropertyChanged with a property name to raise
 * PropertyChanged, which WPF bindings listen to.
 */
using System.ComponentModel;

namespace KwlInbetriebnahme.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        #region Protected Properties.
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the event is null, so nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Virtual Properties.

        public virtual string DisplayName
        {
            get;
            protected set;
        }
        #endregion

        #region INotifyPropertyChanged Members.

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}

/*
 * Base for view models that raise INotifyPropertyChanged, plus a CloseResult property a view can
 * watch to close itself with a dialog result set through CloseView.
 */
using System.ComponentModel;

namespace Welletec.Pilot.SDK.Controls3
{
    public abstract class PropertyChangedBase: INotifyPropertyChanged
    {
        private bool? _closeResult;

        public event PropertyChangedEventHandler PropertyChanged;

        [EditorBrowsable(EditorBrowsableState.Never)] 
        public bool?  CloseResult
        {
            get { return _closeResult; }
            private set
            {
                _closeResult = value;
                NotifyOfPropertyChange(nameof(CloseResult));
            }
        }


        protected virtual void NotifyOfAllPropertiesChanged()
        {
            // A null property name tells WPF bindings that every property may have changed.
            NotifyOfPropertyChange(null);
        }

        protected void NotifyOfPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void CloseView(bool dialogResult)
        {
            // Goes through the private setter so the change notification for CloseResult is
            // raised.
            CloseResult = dialogResult;
        }
    }
}

/*
 * Holds an untyped pair of values, IndependentValue and DependentValue, and raises PropertyChanged
 * with the property's name on every set, even when the new value equals the old one.
 */
using System.ComponentModel;

namespace KwlInbetriebnahme.Model
{
    public class MultiDataValue : INotifyPropertyChanged
    {
        private object _independentValue;
        private object _dependentValue;

        public object IndependentValue
        {
            get { return _independentValue; }
            set 
            { 
                _independentValue = value;
                InvokePropertyChanged("IndependentValue");
            }
        }
        public object DependentValue
        {
            get { return _dependentValue; }
            set
            {
                _dependentValue = value;
                InvokePropertyChanged("DependentValue");
            }
        }

        private void InvokePropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a handler removed on another thread between check
            // and call from causing a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

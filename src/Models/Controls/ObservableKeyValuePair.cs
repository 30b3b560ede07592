/*
 * Key/value pair that raises PropertyChanged with the property's name on every assignment to Key
 * or Value, even when the value is unchanged, so bound views can refresh. It is marked
 * serializable, while the event's backing field is left out.
 */
using System;
using System.ComponentModel;

namespace WindowsWidgets.Standard.Core.Models.Controls
{
    [Serializable()]
    public class ObservableKeyValuePair<TKey, TValue> : INotifyPropertyChanged
    {
        TKey key;
        TValue value;

        public TKey Key
        {
            get { return key; }
            set { key = value; OnPropertyChanged("Key"); }
        }

        public TValue Value
        {
            get { return this.value; }
            set { this.value = value; OnPropertyChanged("Value"); }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Handlers are not serialized, so a deserialized copy starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}

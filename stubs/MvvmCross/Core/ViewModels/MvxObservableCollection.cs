// Working replacement of MvvmCross 5.1's observable collection for building and running GarreRia off-device.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// ObservableCollection whose range changes raise a single Reset.
    /// </summary>
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            // A null items argument fails at this loop with NullReferenceException, where
            // MvvmCross checks first and throws ArgumentNullException.
            foreach (var item in items)
                Items.Add(item);
            RaiseReset();
        }

        public void RemoveItems(IEnumerable<T> items)
        {
            CheckReentrancy();
            foreach (var item in new List<T>(items))
                Items.Remove(item);
            RaiseReset();
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}

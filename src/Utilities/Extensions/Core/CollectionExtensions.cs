/*
 * Copies any sequence into a new ObservableCollection when called, so later changes to the source
 * are not reflected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WindowsWidgets.Standard.Core.Utilities.Extensions.Core
{
    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection)
        {
            return new ObservableCollection<T>(collection);
        }
    }
}

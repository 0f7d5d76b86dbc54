using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Core.Models
{
	/// <summary>
	/// Observable collection with fast update/reset mechanisms
	/// </summary>
	public class ObservableCollectionFast<T> : ObservableCollection<T>
	{
		/// <summary>
		/// Initializes a new instance of the ObservableCollectionFast class.
		/// </summary>
		public ObservableCollectionFast() { }

		/// <summary>
		/// Initializes a new instance of the ObservableCollectionFast class that contains elements copied from the specified collection.
		/// </summary>
		/// <param name="collection">The collection from which the elements are copied.</param>
		/// <exception cref="System.ArgumentNullException">The collection parameter cannot be null.</exception>
		public ObservableCollectionFast(IEnumerable<T> collection) : base(collection) { }

		/// <summary>
		/// Adds a range of items to the observer collection
		/// </summary>
		/// <param name="range">The range if items to add</param>
		public void AddRange(IEnumerable<T> range)
		{
			// Adding through Items bypasses InsertItem, so no per-item events fire. Listeners get
			// a single Reset instead of Add events carrying the new items. A null range throws.
			foreach (var item in range) Items.Add(item);

			// These are the property names ObservableCollection raises itself, so bindings on
			// Count and on the indexer refresh.
			OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			// Raised even when the range is empty.
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Resets the collection and adds the specified range of items
		/// </summary>
		/// <param name="range">The range if items to add</param>
		public void Reset(IEnumerable<T> range)
		{
			// Clear on Items raises no event. The only notification is the Reset from AddRange, so
			// clear-and-fill appears as one update. If range throws while being enumerated, the
			// collection is left cleared or partly filled with no notification.
			Items.Clear();
			AddRange(range);
		}
	}
}

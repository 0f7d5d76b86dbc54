using System.Collections.Generic;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace Core.Models
{
	/// <summary>
	/// List view grouping: a keyed collection of items for grouped list views
	/// </summary>
	public class Grouping<K, T> : System.Collections.ObjectModel.ObservableCollection<T>
	{
		/// <summary>
		/// Items are added through Items, so no change events fire during construction. items must
		/// not be null.
		/// </summary>
		public Grouping(K key, IEnumerable<T> items)
		{
			Key = key;
			foreach (var item in items)
				this.Items.Add(item);
		}

		/// <summary>
		/// The key is fixed at construction.
		/// </summary>
		public K Key { get; private set; }

	}
}

/*
 * List view that adds bindable scroll, selection, message and filter settings and forwards row
 * moves and update notifications to delegates assigned from outside. ItemPosition pairs a row with
 * its section. Selection is blocked by clearing SelectedItem from the view's own ItemSelected
 * handler whenever DisableSelection is set.
 */
using System;
using Xamarin.Forms;

namespace Core.Views
{
    public class ItemPosition
    {
        public int Row { get; set; }
        public int Section { get; set; }
    }


    public class ExtendedListView : ListView
    {
        /// <summary>
        /// All four bindable properties default to two-way binding, so values set on the view flow
        /// back to bound sources.
        /// </summary>
        public static readonly BindableProperty DisableScrollProperty = BindableProperty.Create<ExtendedListView, bool>(p => p.DisableScroll, false, BindingMode.TwoWay);
        public static readonly BindableProperty DisableSelectionProperty = BindableProperty.Create<ExtendedListView, bool>(p => p.DisableSelection, false, BindingMode.TwoWay);
        public static readonly BindableProperty MessageProperty = BindableProperty.Create<ExtendedListView, string>(p => p.Message, string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty FilterTextProperty = BindableProperty.Create<ExtendedListView, string>(p => p.FilterText, string.Empty, BindingMode.TwoWay);

        #region Properties
        
        /// <summary>
        /// Receives fromSection, fromRow, toSection, toRow in the same order MoveItem takes them;
        /// while null, MoveItem does nothing.
        /// </summary>
        public Action<int, int, int, int> RendererMoveItem { get; set; }
        public Action<bool> RendererUpdating { get; set; }
        
        public bool DisableScroll
        {
            get
            {
                return (bool)GetValue(DisableScrollProperty);
            }
            set
            {
                SetValue(DisableScrollProperty, value);
            }
        }

        public bool DisableSelection
        {
            get
            {
                return (bool)GetValue(DisableSelectionProperty);
            }
            set
            {
                SetValue(DisableSelectionProperty, value);
            }
        }

        public string FilterText
        {
            get
            {
                return (string)GetValue(FilterTextProperty);
            }
            set
            {
                SetValue(FilterTextProperty, value);
            }
        }

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Subscribing here means every instance enforces DisableSelection without callers wiring
        /// the handler.
        /// </summary>
        public ExtendedListView()
        {
            ItemSelected += ExtendedListView_ItemSelected;
        }

        public void MoveItem(int fromSection, int fromRow, int toSection, int toRow)
        {
            if (RendererMoveItem != null)
                RendererMoveItem(fromSection, fromRow, toSection, toRow);
        }

        /// <summary>
        /// Passes the flag on unchanged; a no-op while RendererUpdating is unassigned.
        /// </summary>
        public void Updating(bool updating)
        {
            if (RendererUpdating != null)
                RendererUpdating(updating);
        }

        /// <summary>
        /// Clearing SelectedItem raises ItemSelected again with a null item; the null check ends
        /// that second pass, so the handler does not loop.
        /// </summary>
        void ExtendedListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                if (DisableSelection)
                {
                    SelectedItem = null;
                }
            }
        }
    }
}

/*
 * Menu entry: display text, two image names, and the Action that BaseMenuViewModel runs on
 * selection.
 */
using System;

namespace TrackerMobile
{
	public class MenuItem
	{
		public MenuItem()
		{
		}

		public string MenuText { get; set; }

		public string MenuIcon { get; set; }

		public string IconImage { get; set; }

		public Action OnSelected { get; set; }
	}
}

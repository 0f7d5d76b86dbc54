/*
 * Settings bag for a Switcher view: its Data setter copies the title, text color, background,
 * button images, commands and right-button enabled flag from here onto the view's controls.
 */
using System;
using Xamarin.Forms;

namespace Core.Models
{
    public class SwitcherInfo
    {
        #region Properties
        public string Title { get; set; }
        public SwitcherType Type { get; set; }
        public Color Color { get; set; }
        public Color BackgroundColor { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public string LeftButtonImage { get; set; }
        public string RightButtonImage { get; set; }
        public Command LeftButtonClicked { get; set; }
        public Command TitleClicked { get; set; }
        public Command RightButtonClicked { get; set; }
        public bool RightButtonIsEnabled { get; set; }
        #endregion
    }
}

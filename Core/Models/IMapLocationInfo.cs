/*
 * A map location that also supplies a pin title, subtitle and image, and an action to run when the
 * pin is selected.
 */
using System;
using Core.Services;

namespace Core.Models
{
	public interface IMapLocationInfo: ILocation
    {
		string PinTitle { get; }
		string PinSubTitle { get; }
		Action OnSelected { get; }
		string PinImage { get;}
	}
}

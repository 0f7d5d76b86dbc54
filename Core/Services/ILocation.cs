/*
 * Read-only latitude and longitude of a point.
 */
using System;

namespace Core.Services
{
	public interface ILocation
	{
		Double Latitude { get; }
		Double Longitude { get; }
	}

}

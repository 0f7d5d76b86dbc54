/*
 * Starts location tracking with Init, returns the current Location and raises updates, reports
 * availability, and measures the distance between two locations.
 */
using System;

namespace Core.Services
{
	public interface ILocationService
	{
		void Init();
		Location GetLocation();
		event EventHandler<Location> OnLocationUpdated;
		bool IsServiceAvailable { get; }
		double getDistanceBetween(Location loc1, Location loc2);
	}
}

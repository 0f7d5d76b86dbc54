/*
 * A latitude/longitude pair that compares equal, by exact double values, to any ILocation with the
 * same coordinates.
 */
using System;
using Xamarin.Forms;

namespace Core.Services
{
	public class Location : ILocation
	{
		public Location()
		{
		}

		public Location(ILocation source)
		{
			this.Latitude = source.Latitude;
			this.Longitude = source.Longitude;
		}
		public Location(double lat, double lng)
		{
			this.Latitude = lat;
			this.Longitude = lng;
		}

		public double Latitude { get; set; }
		public double Longitude { get;set; }

		public override string ToString()
		{
			return String.Format("[Location: Latitude={0}, Longitude={1}]", Latitude, Longitude);
		}

		/// <summary>
		/// A point at exactly 0,0 counts as invalid, so unset coordinates read as not valid.
		/// </summary>
		public bool IsValid { get { return (Latitude != 0 || Longitude != 0); } }

		public override bool Equals(object obj)
		{
			var location = obj as ILocation;
			if (location == null)
				return false;
			return (Latitude == location.Latitude && Longitude == location.Longitude);
		}

		public override int GetHashCode()
		{
			// Summing keeps equal locations on equal hashes; swapped pairs such as 1,2 and 2,1
			// also share a hash.
			return Latitude.GetHashCode() + Longitude.GetHashCode();
		}
	}
}

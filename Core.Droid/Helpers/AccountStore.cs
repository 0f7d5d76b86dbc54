using System;
using System.IO;
using Newtonsoft.Json;

namespace Core.Droid.Helpers
{
	/// <summary>
	/// Keeps each entry as JSON in its own file in the app's personal folder, named by service id
	/// and key.
	/// </summary>
	public class AccountStore : IAccountStore
	{
		public T Get<T> (string key, string serviceId)
		{
			var path = GetPath (key, serviceId);
			if (!File.Exists (path))
				return default(T);
			return JsonConvert.DeserializeObject<T> (File.ReadAllText (path));
		}

		public void Save<T> (string key, T account, string serviceId)
		{
			File.WriteAllText (GetPath (key, serviceId), JsonConvert.SerializeObject (account));
		}

		public void Delete (string key, string serviceId)
		{
			File.Delete (GetPath (key, serviceId));
		}

		static string GetPath (string key, string serviceId)
		{
			// Create: the folder may not exist yet (on Linux it is $HOME/Documents).
			var folder = Environment.GetFolderPath (Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
			return Path.Combine (folder, serviceId + "." + key + ".json");
		}
	}
}

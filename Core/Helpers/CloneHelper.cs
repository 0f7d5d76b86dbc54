/*
 * Deep-copies an object by serializing it to JSON and deserializing a new instance; null input
 * returns null.
 */
using Newtonsoft.Json;


namespace Core.Helpers
{
	public static class CloneHelper
	{
		public static T Clone<T>(T source) where T : class
         {
            if (source == null)
            {
                return default(T);
            }

            var serializedString = JsonConvert.SerializeObject(source);

            return JsonConvert.DeserializeObject<T>(serializedString);
        }
    }
}

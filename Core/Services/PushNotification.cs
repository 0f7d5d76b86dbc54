using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Core.Services
{
	/// <summary>
	/// Push notification.
	/// This class handles, normalizing the push notification output by parsing the raw receive arg dictionary,
	/// extracting those known keys (message, alert, etc.) so the user doesn't have to parse the entire tree.
	/// Entries nested under "aps" are read as well; all other keys go into AdditionalInfo as strings.
	/// </summary>
	public class PushNotification 
	{
		/// <summary>
		/// loadData lower-cases keys before matching, so these constants must stay lower-case.
		/// </summary>
		public const string key_title = "title";
		public const string key_message = "message";
		public const string key_alert = "alert";
		public const string key_aps = "aps";
		public const string key_sound = "sound";

		/// <summary>
		/// Initializes a new instance of the <see cref="Core.Services.PushNotification"/> class.
		/// </summary>
		public PushNotification()
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Core.Services.PushNotification"/> class.
		/// </summary>
		/// <param name="pushData">Push data.</param>
		public PushNotification(IDictionary pushData, bool InBackground = false)
		{
			// AdditionalInfo is created only here. After the parameterless constructor it is null.
			AdditionalInfo = new Dictionary<string, string>();
			loadAllData(pushData);


            // Local time, stamped after parsing finishes.
            ReceivedAt = DateTime.Now;
			ReceivedInBackground = InBackground;

		}

		/// <summary>
		/// Loads all data recursively.
		/// </summary>
		/// <param name="pushData">Push data.</param>
		void loadAllData(IDictionary pushData)
		{
            //loop through all the key value pairs
            foreach (var key in pushData.Keys)
			{
				var value = pushData[key];

				//handle nested items by recursion
				if (key_aps.Equals(key.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					// "aps" is matched ignoring case. Its entries are flattened into the same
					// fields as top-level keys, and an "aps" value that is not a dictionary is
					// skipped.
					var nestedDict = value as IDictionary;
					if (nestedDict != null)
						loadAllData(nestedDict);
				}
				else
					loadData(key.ToString(), value?.ToString());
			}

		}

		/// <summary>
		/// Loads the data.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		void loadData(string key, string val)
		{
			// This only traces and does not return, so blank values are still stored. An empty key
			// lands in AdditionalInfo.
			if (String.IsNullOrWhiteSpace(key) || String.IsNullOrWhiteSpace(val))
				Core.Logging.Logger.Trace("Invalid key or value found in push notification", "loadData");

			// Lower-casing lets "Title" and "TITLE" both match, and AdditionalInfo keys are stored
			// in lower case.
			key = key.ToLower();

			switch (key)
			{
				case key_title:
					Title = val;
					break;

				case key_message:
					Message = val;
					break;

				// "message" and "alert" both fill Message, so whichever the dictionary enumerates
				// last wins.
				case key_alert:
					Message = val;
					break;

				case key_sound:
					SoundFile = val;
					break;

				default:
					// A repeated key, such as "Foo" at the top level and "foo" under "aps", keeps
					// the last value.
					AdditionalInfo[key] = val;
					break;

			}
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title { get; set; }
		/// <summary>
		/// Gets or sets the message.
		/// Filled from either the "message" or the "alert" key.
		/// </summary>
		/// <value>The message.</value>
		public string Message { get; set; }
		/// <summary>
		/// Gets or sets the name of the sound file (manded for iOS).
		/// </summary>
		/// <value>The name of the sound file.</value>
		public string SoundFile { get; set; }

		/// <summary>
		/// Gets or sets the time of receipt
		/// </summary>
		/// <value>The time receipt.</value>
		public DateTime ReceivedAt { get; set; }

		/// <summary>
		/// Gets or sets the received in background.
		/// Use this flag to determine if the ext info server side push wake needs to process like a background service
		/// </summary>
		/// <value><c>true</c> if received in background; otherwise, <c>false</c>.</value>
		public bool ReceivedInBackground{ get; set; }

		/// <summary>
		/// Gets the additional info, for the "extended info" on push message dictionaries
		/// The server may provide that added info for you as well
		/// </summary>
		/// <value>The additional info.</value>
		public  Dictionary<string, string> AdditionalInfo { get; private set; }

	}


}

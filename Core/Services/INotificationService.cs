/*
 * Registers and unregisters Azure push with a url, key and device tags, raises
 * NotificationReceived, initializes with an app id, and holds a background flag.
 */
using System;

namespace Core.Services
{
	public interface INotificationService
	{
		void RegisterForAzurePush(string url, string key, string[] deviceTags);
		void UnregisterForAzurePush();
		event EventHandler<PushNotification> NotificationReceived;
		void Initialize(string appId);
		Boolean AppIsInBackground { get; set; }
        
    }
}

/*
 * Handles automatic sign-in from a login and passcode pair.
 */
using Core;


namespace Core.Services
{
	public interface ILinkHandler
	{
		void HandleAutoLogin(string login, string passcode);
	}
}

/*
 * Reports whether mail can be sent and opens a draft, addressed either to one recipient or to
 * separate to, cc and bcc lists.
 */
namespace Core
{
	public interface IEmailService
	{
		bool CanSend { get; }
		void ShowDraft(string subject, string body, bool html, string to);
		void ShowDraft(string subject, string body, bool html,
							string[] to, string[] cc, string[] bcc);
	}
}

/*
 * Sends one plain email through SmtpClient; the short overload sends with no CC or BCC, and a null
 * or empty MailServer falls back to localhost.
 */
namespace Common
{
	using System.Net.Mail;

	class SMTP
	{
		internal static void SMTPSendEmail(string From, string Recipient, string Subject, string Body, string MailServer)
		{
			SMTPSendEmail(From, Recipient, Subject, Body, MailServer, null, null);
		}

		internal static void SMTPSendEmail(string From, string Recipient, string Subject, string Body, string MailServer, string RecipientCC, string RecipientBCC)
		{
			MailMessage MailMess = new MailMessage();

			MailMess.From = new MailAddress(From);
			MailMess.To.Add(Recipient);
			// CC and BCC are added only when they are non-null and non-empty.
			if ((RecipientCC != null) & (RecipientCC != ""))
			{
				MailMess.CC.Add(RecipientCC);
			}
			if ((RecipientBCC != null) & (RecipientBCC != ""))
			{
				MailMess.Bcc.Add(RecipientBCC);
			}
			MailMess.Subject = Subject;
			MailMess.Body = Body;

			if ((MailServer == null) | (MailServer == ""))
			{
				MailServer = "localhost";
			}

			SmtpClient smtp = new SmtpClient(MailServer);
			try
			{
				smtp.Send(MailMess);
			}
			finally
			{
				// Both objects are disposed in finally, so they are released even when Send
				// throws.
				smtp.Dispose();
				MailMess.Dispose();
			}
		}
	}
}

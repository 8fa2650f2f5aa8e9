/*
 * Wraps one System.Net.Mail SmtpClient behind ISmtpClient, set up once with host, port, SSL flag
 * and credentials; both Send overloads and Dispose pass straight through to that client.
 */
using System.Net;
using System.Net.Mail;

namespace Chime.Utils
{
	public class SmtpClientImpl : ISmtpClient 
	{
		private readonly SmtpClient _client;

		public SmtpClientImpl(string host, int port, bool useSsl, NetworkCredential credential) 
		{
			this._client = new SmtpClient(host, port)
			{
				EnableSsl = useSsl,
				Credentials = credential
			};
		}

		public void Send(MailMessage msg) 
		{
			this._client.Send(msg);
		}

		public void Send(string from, string recipients, string subject, string body)
		{
			this._client.Send(from, recipients, subject, body);
		}

		public void Dispose()
		{
			this._client.Dispose();
		}
	}
}

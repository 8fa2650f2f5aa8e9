/*
 * Sends one message built from separate fields and one from a MailMessage through SmtpClientImpl
 * to an in-process netDumbster server on its own port, then checks that both arrived with the
 * expected subject, recipient and body.
 */
using System.Net.Mail;
using netDumbster.smtp;
using Xunit;

namespace Chime.Utils.Tests
{
	public class SmtpClientImplTests
	{
		[Fact]
		public void BothSendFormsDeliver()
		{
			// The using block stops the server once the checks are done.
			using (var server = SimpleSmtpServer.Start())
			{
				var client = new SmtpClientImpl("localhost", server.Configuration.Port, false, null);

				client.Send("desk@example.com", "seeker@example.com", "Your question", "An expert joined.");
				client.Send(new MailMessage("desk@example.com", "expert@example.com", "New seeker", "A seeker is waiting."));
				client.Dispose();

				Assert.Equal(2, server.ReceivedEmailCount);
				Assert.Contains(server.ReceivedEmail, m => m.Subject == "Your question" && m.ToAddresses[0].Address == "seeker@example.com");
				Assert.Contains(server.ReceivedEmail, m => m.Subject == "New seeker" && m.MessageParts[0].BodyData.Trim() == "A seeker is waiting.");
			}
		}
	}
}

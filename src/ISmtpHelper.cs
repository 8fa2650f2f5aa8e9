/*
 * Declares a mail helper contract with plain, error-throwing and asynchronous send variants, a
 * settable Running flag, and a wait for pending emails.
 */
using System.Net.Mail;

namespace Chime.Utils
{
    public interface ISmtpHelper
    {
        bool Running { get; set; }
        void WaitForAllPendingEmails();
        void SendEmail(string recipients, string subject, string body);
        void SendEmailAndThrowErrors(string recipients, string subject, string body);
        void SendEmailAsync(string recipients, string subject, string body);
        /// <summary>
        /// This is the only send method that returns a bool.
        /// </summary>
        bool SendEmailAsync(MailMessage msg);
        void Dispose();
    }
}

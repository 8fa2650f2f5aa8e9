/*
 * Declares a mail client contract that sends a MailMessage or plain fields, and disposes.
 */
using System.Net.Mail;

namespace Chime.Utils
{
    public interface ISmtpClient 
    {
        void Send(MailMessage msg);
        void Send(string from, string recipients, string subject, string body);
        void Dispose();
    }
}

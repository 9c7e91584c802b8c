using System.ComponentModel;
using System.Net;
using System.Net.Mail;

namespace Eastern_Front_Launcher
{
    /// <summary>
    /// Sends one plain-text mail over SMTP with the settings in its properties.
    /// </summary>
    public class EasyMail : Component
    {
        public string MailFrom { get; set; }
        public string MailTo { get; set; }
        public string MailSubject { get; set; }
        public string MailBody { get; set; }
        public string SMTPServer { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public int SMTPPort { get; set; }
        public bool SMTPSSL { get; set; }

        public EasyMail()
        {
        }

        public EasyMail(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Returns true once the mail is sent; a failure throws.
        /// </summary>
        public bool Send()
        {
            using (SmtpClient client = new SmtpClient(SMTPServer, SMTPPort))
            using (MailMessage message = new MailMessage(MailFrom, MailTo, MailSubject, MailBody))
            {
                client.Credentials = new NetworkCredential(SMTPUsername, SMTPPassword);
                client.EnableSsl = SMTPSSL;
                client.Send(message);
            }
            return true;
        }
    }
}

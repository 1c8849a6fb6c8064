/*
 * Sends one mail over SMTP built from the parsed command-line data: the constructor sets server,
 * port, optional credentials and SSL, and SendMail assembles subject, sender, recipients, CCs,
 * body and attachments, then sends it, returning false when the send raises SmtpException.
 */
using System;
using System.Net;
using System.Net.Mail;

namespace ElvaTo
{
    class SmtpMailer
    {
        private SmtpClient m_smtpClient;

        public SmtpMailer(MailerCommandLineInfo mailer) 
        {
            m_smtpClient = new SmtpClient(mailer.Server, mailer.Port);
            // Credentials are set only when a login is given; with an empty or null login the
            // client sends without them.
            if(!string.IsNullOrEmpty(mailer.Login))
            {
                System.Net.ICredentialsByHost smtpCreds = new System.Net.NetworkCredential(mailer.Login, mailer.Password);
                m_smtpClient.Credentials = smtpCreds;
            }
            m_smtpClient.EnableSsl = mailer.IsSsl;
        }

        public bool SendMail(MailerCommandLineInfo mailer)
        {
            MailMessage mail = new MailMessage();

            mail.Subject = mailer.Subject;

            MailAddress from = new MailAddress(mailer.From);
            mail.From = from;

            foreach (string address in mailer.Addresses)
            {
                MailAddress to = new MailAddress(address);
                mail.To.Add(to);
            }
            foreach (string CC in mailer.CCs)
            {
                MailAddress CCAddr = new MailAddress(CC);
                mail.CC.Add(CCAddr);
            }

            mail.Body = mailer.Body;
            foreach (string attachment in mailer.Attachments)
            {
                Attachment attached = new Attachment(attachment);
                mail.Attachments.Add(attached);
            }

            // Address and attachment errors are raised above, before this try, so only an
            // SmtpException from Send becomes a false result.
            try
            {
                m_smtpClient.Send(mail);
            }
            catch(SmtpException e)
            {
                System.Console.WriteLine(string.Format("Send fails! {0}", e.Message));
                return false;
            }

            return true;
        }
    }
}

using System;
using System.Collections.Generic;

namespace ElvaTo
{
    /// <summary>
    /// The mail to send, from the command line. Each option is named after the member it sets
    /// (-server, -port, -login, -password, -ssl, -from, -subject, -body, -to, -cc, -attach) and is
    /// followed by its value; -to, -cc and -attach may be given more than once.
    /// </summary>
    class MailerCommandLineInfo
    {
        private static readonly MailerCommandLineInfo s_instance = new MailerCommandLineInfo();
        private static readonly string[] OPTIONS = { "server", "port", "login", "password", "ssl", "from", "subject", "body", "to", "cc", "attach" };
        private string m_option;

        public static MailerCommandLineInfo Instance
        {
            get { return s_instance; }
        }

        public string Server { get; private set; }
        public int Port { get; private set; } = 25;
        public string Login { get; private set; }
        public string Password { get; private set; }
        public bool IsSsl { get; private set; }
        public string From { get; private set; }
        public string Subject { get; private set; }
        public string Body { get; private set; }
        public List<string> Addresses { get; } = new List<string>();
        public List<string> CCs { get; } = new List<string>();
        public List<string> Attachments { get; } = new List<string>();

        /// <summary>
        /// An option (without its prefix) names the member its value sets; false for an unknown
        /// option, a port that is not a number or an -ssl value other than true or false.
        /// </summary>
        public bool ParseLine(string line, bool isOption)
        {
            if (isOption)
            {
                m_option = line.ToLowerInvariant();
                if (Array.IndexOf(OPTIONS, m_option) < 0)
                {
                    Console.WriteLine("Unknown option -{0}", line);
                    return false;
                }
                return true;
            }
            switch (m_option)
            {
                case "server": Server = line; break;
                case "port":
                    int port;
                    if (!int.TryParse(line, out port))
                        return false;
                    Port = port;
                    break;
                case "login": Login = line; break;
                case "password": Password = line; break;
                case "ssl":
                    bool ssl;
                    if (!bool.TryParse(line, out ssl))
                        return false;
                    IsSsl = ssl;
                    break;
                case "from": From = line; break;
                case "subject": Subject = line; break;
                case "body": Body = line; break;
                case "to": Addresses.Add(line); break;
                case "cc": CCs.Add(line); break;
                case "attach": Attachments.Add(line); break;
            }
            return true;
        }

        /// <summary>
        /// A mail needs a server, a port, a sender and at least one recipient.
        /// </summary>
        public bool Validate()
        {
            return !string.IsNullOrEmpty(Server) && Port > 0 && !string.IsNullOrEmpty(From) && Addresses.Count > 0;
        }
    }
}

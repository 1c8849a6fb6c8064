/*
 * Reads the command-line arguments as alternating option and value pairs into the shared
 * MailerCommandLineInfo instance, validates them, then sends one message through SmtpMailer; parse
 * or validation failures set exit code -1 and a failed send sets 1.
 */
using System;

namespace ElvaTo
{
    class Program
    {
        static void Main(string[] args)
        {
            MailerCommandLineInfo cmdMail = MailerCommandLineInfo.Instance;

            if(args == null)
            {
                Console.WriteLine("No args!");
                Environment.ExitCode = -1;
                return;
            }

            bool isOption = true;
            
            foreach (string option in args)
            {
                // Even positions are options with their first character dropped (for "-s", "s" is
                // passed), odd positions are their values, and isOption tells ParseLine which kind
                // it gets.
                if(!cmdMail.ParseLine(isOption ? option.Substring(1) : option, isOption))
                {
                    Environment.ExitCode = -1;
                    return;
                }
                isOption = !isOption;
            }

            if(!cmdMail.Validate())
            {
                Console.WriteLine("Invalid data!");
                Environment.ExitCode = -1;
                return;
            }

            SmtpMailer smtp = new SmtpMailer(cmdMail);

            if (!smtp.SendMail(cmdMail))
            {
                Environment.ExitCode = 1;
            }
        }
    }
}

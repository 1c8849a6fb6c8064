/*
 * Checks subscriber file lines before use. Each trimmed line must parse as a whole number of any
 * size and must not repeat an earlier line. All problems are collected into one error form, which
 * is shown modally only after the whole list has been checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Numerics;
using Galdevia.ProVision.Messaging.Common.MessagingUI;

using CommonData = Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Messaging.MmsSender.UI
{
    public class MMSenderUIHelper
    {
        public static bool ValidateSuppliedSubscriberFile(LinkedList<string> fileElemList)
        {
            ImportSubscriberMappingErrorsForm ImportSubscriberErrors = new ImportSubscriberMappingErrorsForm();
            LinkedList<string> SubscriberIds = new LinkedList<string>();

            // 1-based line counter, used only in the error text.
            int i = 0;
            foreach (string element in fileElemList)
            {
                i = i + 1;
                string element1 = element.Trim();
                BigInteger result;
                if (!BigInteger.TryParse(element1, out result))
                {
                    ImportSubscriberErrors.AddErrorItem(
                        string.Format(
                        "Line {0} '{1}' of the subscriber file is invalid.",
                        i.ToString(), element));
                }
                else if (!SubscriberIds.Contains(element1))
                {
                    // Duplicates are matched on trimmed text, so '7' and '07' count as different
                    // subscribers.
                    SubscriberIds.AddLast(element1);
                }
                else
                {
                    ImportSubscriberErrors.AddErrorItem(
                        string.Format(
                        "Subscriber {0} is duplicated.", element1));
                }
            }
            // An empty list collects no errors and returns true.
            if (ImportSubscriberErrors.ContainsErrors()==true)
            {
                ImportSubscriberErrors.ShowDialog();
                return false;
            }
            return true;
        }
     }
}

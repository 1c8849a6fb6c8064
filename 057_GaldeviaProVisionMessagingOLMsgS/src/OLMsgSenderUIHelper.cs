/*
 * Checks subscriber lines before import: each trimmed line must parse as a whole number of any
 * length, and a value seen earlier is reported as a duplicate. Errors go into one form, which is
 * shown modally only if it holds any, and the result is false then.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Galdevia.ProVision.Messaging.Common.MessagingUI;

namespace Galdevia.ProVision.Messaging.OLMsgSender.UI
{
    public class OLMsgSenderUIHelper
    {
        /// <summary>
        /// Performs basic checks on the supplied subscriber lines and shows any invalid or duplicated entries.
        /// </summary>
        public static bool ValidateSuppliedSubscriberFile(LinkedList<string> fileElemList)
        {
            ImportSubscriberMappingErrorsForm errorFrm = new ImportSubscriberMappingErrorsForm();
            LinkedList<string> newFileElemList = new LinkedList<string>();
            int lineNumber = 0;
            foreach (string fileElem in fileElemList)
            {
                lineNumber++;
                string tmpFileString = fileElem.Trim();
                BigInteger bigInt;
                // BigInteger accepts numbers longer than a long can hold, and a sign such as "-12"
                // passes; a blank line fails.
                if (!BigInteger.TryParse(tmpFileString, out bigInt))
                {
                    errorFrm.AddErrorItem(String.Format("Line {0} '{1}' of the subscriber file is invalid.", lineNumber.ToString(), fileElem));
                    continue;
                }
                // Compares trimmed text, so "007" and "7" both count as unique.
                if (!newFileElemList.Contains(tmpFileString))
                {
                    newFileElemList.AddLast(tmpFileString);
                    continue; // unique
                }
                else
                {
                    errorFrm.AddErrorItem(String.Format("Subscriber {0} is duplicated.", tmpFileString));
                }
            }

            // An empty list has no errors and returns true without showing the form.
            if (errorFrm.ContainsErrors())
            {
                errorFrm.ShowDialog();
                return false;
            }
            return true;
        }
    }
}

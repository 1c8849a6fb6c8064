/*
 * Holds mappings from ranges of source mailboxes to equal-length ranges on named target machines,
 * kept in two tables: one with just a target machine and one that also stores a company. Mappings
 * come from AddSubMapping or from the registry through ReadFromRegistry, and WriteToRegistry
 * stores them back in the same numbered layout. Lookups walk a table, take the first entry whose
 * range holds the mailbox, and translate by offset: with source 1000-1099 mapped to 5000-5099,
 * mailbox 1042 becomes 5042 and back again. Subclasses supply host, connection and greeting
 * details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public abstract class SourceSystemIf
    {
        /// <summary>
        /// Keys are source ranges, and each value pairs the target range with the target machine.
        /// Range has no equality override, so keys compare by reference and two entries with the
        /// same text can coexist.
        /// </summary>
        private Dictionary<Range, KeyValuePair<Range, string>> m_subscriberMapping = new Dictionary<Range, KeyValuePair<Range, string>>();
        /// <summary>
        /// Same layout, but the value's array holds the target machine at index 0 and the company
        /// at index 1.
        /// </summary>
        private Dictionary<Range, KeyValuePair<Range, string[]>> m_subscriberMappingOL = new Dictionary<Range, KeyValuePair<Range, string[]>>();
        private const string REG_SUBKEY_SUBMAP = "SubscriberMap";
        private const string REG_SUBKEY_SUBMAP_OL = "SubscriberMapOL";
        private const string REG_SUBKEY_SUBMAP_FROM = "From";
        private const string REG_SUBKEY_SUBMAP_TO = "To";
        private const string REG_SUBKEY_SUBMAP_TARGET = "Target";
        private const string REG_SUBKEY_SUBMAP_COMPANY = "Company";

		public abstract string HostName { get; }

		public abstract string ConnectionType { get; }

        public abstract string LocalHostDomain { get; }
        public abstract string DomainAlias { get;}

        public abstract List<string> Greetings { get; set; }

        public abstract int CustomGreetings { get; set; }

        /// <summary>
        /// Initialises this instance after the attributes from the registry have been read.
        /// </summary>
        public virtual void Initialise()
        {

        }

        /// <summary>
        /// These overloads store the ranges as given without comparing their spans, unlike the
        /// string overloads.
        /// </summary>
        public void AddSubMapping(Range from, Range to, string target)
        {
            m_subscriberMapping.Add(from, new KeyValuePair<Range, string>(to, target));
        }

        public void AddSubMapping(Range from, Range to, string target, string company)
        {
            m_subscriberMappingOL.Add(from, new KeyValuePair<Range, string[]>(to, new string[] { target, company }));
        }

        public bool AddSubMapping(string from, string to, string target)
        {
            Range fromRange;
            Range toRange;

            // Make sure the strings can be parsed and the spans are equal
            if (!Range.ParseRange(from, out fromRange) ||
                !Range.ParseRange(to, out toRange) ||
                fromRange.RangeSpan() != toRange.RangeSpan())
            {
                // Spans must agree so every source offset has a target: "100-199" and "500-599"
                // both span 99 and pass, while "100-199" with "500" is rejected.
                return false;
            }

            m_subscriberMapping.Add(fromRange, new KeyValuePair<Range, string>(toRange, target));
            return true;
        }

        public bool AddSubMapping(string from, string to, string target, string company)
        {
            Range fromRange;
            Range toRange;

            // Make sure the strings can be parsed and the spans are equal
            if (!Range.ParseRange(from, out fromRange) ||
                !Range.ParseRange(to, out toRange) ||
                fromRange.RangeSpan() != toRange.RangeSpan())
            {
                return false;
            }

            m_subscriberMappingOL.Add(fromRange, new KeyValuePair<Range, string[]>(toRange, new string[] { target, company }));
            return true;
        }

        /// <summary>
        /// Gets the source mailbox information given the target parameter. Returns
        /// null if it is not found.
        /// </summary>
        /// <param name="targetMailbox"></param>
        /// <param name="targetMachine"></param>
        /// <returns></returns>
        public string GetSourceMailbox(string targetMailbox, string targetMachine)
        {
            // The target must form a valid extension so that its offset within the target range
            // can be computed.
            Extension targetExt = new Extension();
            if (!targetExt.AssignExtension(targetMailbox))
                return null;

            foreach (KeyValuePair<Range, KeyValuePair<Range, string>> kvp in m_subscriberMapping)
            {
                Range targetRange = kvp.Value.Key;

                // The search runs over target ranges, the reverse of GetTargetMailAddress, and an
                // entry only counts when its machine matches too.
                if (Range.RangesCollide(kvp.Value.Key, targetMailbox))
                {
                    if (kvp.Value.Value == targetMachine)
                    {
                        Range sourceRange = kvp.Key;
                        // The offset within the target range is applied to the source range:
                        // target 5042 in 5000-5099 gives 42, and source range 1000-1099 then
                        // yields 1042.
                        BigInteger diff = targetRange.GetDiffToLower(targetExt);
                        return sourceRange.GetValueFromLower(diff);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the target machine of the specified source mailbox.
        /// </summary>
        /// <param name="sourceMailbox">Mailbox to get the target config.</param>
        /// <returns></returns>
        public string GetTargetMachine(string sourceMailbox)
        {
            foreach (var kv in m_subscriberMapping)
            {
                // Only the machine is returned; the first colliding entry in enumeration order
                // wins, so the result for overlapping source ranges depends on that order.
                if (Range.RangesCollide(kv.Key, sourceMailbox))
                {
                    KeyValuePair<Range, string> onceRange = kv.Value;
                    return onceRange.Value;
                }
            }

            return null;
        }

        public string GetOLTargetMachine(string sourceMailbox)
        {
            foreach (var kv in m_subscriberMappingOL)
            {
                if (Range.RangesCollide(kv.Key, sourceMailbox))
                {
                    KeyValuePair<Range, string[]> onceRange = kv.Value;
                    // Index 0 of the stored array is the target machine; the company at index 1 is
                    // not used here.
                    return onceRange.Value[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the target address of the specified source mailbox, if present.
        /// </summary>
        /// <param name="sourceMailbox"></param>
        /// <param name="targetMailbox"></param>
        /// <param name="targetMachine"></param>
        /// <returns></returns>
        public bool GetTargetMailAddress(string sourceMailbox, out string targetMailbox, out string targetMachine)
        {
            targetMailbox = null;
            targetMachine = null;

            Extension ext = new Extension();
            if (!ext.AssignExtension(sourceMailbox))
                return false;

            foreach (KeyValuePair<Range, KeyValuePair<Range, string>> kv in m_subscriberMapping)
            {
                // RangesCollide parses the mailbox string as a range, so it matches when the
                // mailbox lies within the source range or equals a single-extension key.
                if (Range.RangesCollide(kv.Key, sourceMailbox))
                {
                    // It resolves to a singular so directly get the array offset.
                    BigInteger diff = kv.Key.GetDiffToLower(ext);
                    // Source 1042 against key 1000-1099 gives offset 42, and target range
                    // 5000-5099 then yields 5042.
                    targetMailbox = kv.Value.Key.GetValueFromLower(diff);
                    targetMachine = kv.Value.Value;
                    return true;
                }
            }

            return false;
        }

        public bool GetTargetMailAddress(string sourceMailbox, out string targetMailbox, out string targetCompany, out string targetMachine)
        {
            targetMailbox = null;
            targetMachine = null;
            targetCompany = null;

            Extension ext = new Extension();
            if (!ext.AssignExtension(sourceMailbox))
                return false;

            // Same forward translation as the overload above, but over the company table, and it
            // also returns the stored company.
            foreach (KeyValuePair<Range, KeyValuePair<Range, string[]>> kv in m_subscriberMappingOL)
            {
                if (Range.RangesCollide(kv.Key, sourceMailbox))
                {
                    // It resolves to a singular so directly get the array offset.
                    BigInteger diff = kv.Key.GetDiffToLower(ext);
                    targetMailbox = kv.Value.Key.GetValueFromLower(diff);
                    targetMachine = kv.Value.Value[0];
                    targetCompany = kv.Value.Value[1];
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads subscriber map from a registry
        /// </summary>
        /// <param name="regKey"></param>
        public virtual bool ReadFromRegistry(RegistryKey regKey)
        {
            bool olData = false;
            // The plain map is preferred: the company map is read only when SubscriberMap is
            // absent, and with neither key present the method returns false.
            RegistryKey subRegKey = regKey.OpenSubKey(REG_SUBKEY_SUBMAP);
            if (subRegKey == null)
            {
                subRegKey = regKey.OpenSubKey(REG_SUBKEY_SUBMAP_OL);
                if (subRegKey == null)
                    return false;
                olData = true;
            }
                

			int index = 0;
			string fromString = null;
            // Entries are stored as From0, To0, Target0, Company0, From1 and so on; reading stops
            // at the first missing From value, so a gap in the numbering hides every later entry.
            fromString = (string)subRegKey.GetValue(REG_SUBKEY_SUBMAP_FROM + index.ToString(), null);
			while (fromString != null)
			{
                string companyString;
                Range from;
				Range.ParseRange(fromString, out from);
                Range to;
                Range.ParseRange((string)subRegKey.GetValue(REG_SUBKEY_SUBMAP_TO + index.ToString(), null), out to);
                string target = (string)subRegKey.GetValue(REG_SUBKEY_SUBMAP_TARGET + index.ToString(), null);
                // Company is read for every entry but only used when filling the company map.
                companyString = (string)subRegKey.GetValue(REG_SUBKEY_SUBMAP_COMPANY + index.ToString(), null);

                if (olData)
                    m_subscriberMappingOL.Add(from, new KeyValuePair<Range, string[]>(to, new string[] { target, companyString }));
                else
                    m_subscriberMapping.Add(from, new KeyValuePair<Range, string>(to, target));

                index++;
                fromString = (string)subRegKey.GetValue(REG_SUBKEY_SUBMAP_FROM + index.ToString(), null);
			}

            // True is returned once a map key exists, even if it held no From0 value and nothing
            // was loaded.
            return true;
        }

        public virtual void WriteToRegistry(RegistryKey regKey)
        {
            int index = 0;
            // The full key path decides which table is written: a name containing "OLSender"
            // stores the company table, and any other name stores the plain one.
            if (regKey.Name.Contains("OLSender"))
            {
                // CreateSubKey opens the subkey if it already exists, so values from an earlier
                // write with the same indices are overwritten.
                regKey = regKey.CreateSubKey(REG_SUBKEY_SUBMAP_OL);
                index = 0;
                foreach (KeyValuePair<Range, KeyValuePair<Range, string[]>> kvp in m_subscriberMappingOL)
                {
                    // Numbering follows the dictionary's enumeration order, and ranges are written
                    // through Range.ToString, the form ParseRange reads back.
                    regKey.SetValue(REG_SUBKEY_SUBMAP_FROM + index.ToString(), kvp.Key.ToString());
                    regKey.SetValue(REG_SUBKEY_SUBMAP_TO + index.ToString(), kvp.Value.Key.ToString());
                    regKey.SetValue(REG_SUBKEY_SUBMAP_TARGET + index.ToString(), kvp.Value.Value[0]);
                    regKey.SetValue(REG_SUBKEY_SUBMAP_COMPANY + index.ToString(), kvp.Value.Value[1]);
                    index++;
                }
                // Deleting the From value right after the last entry makes ReadFromRegistry stop
                // there even if older higher-numbered values remain; passing false means no error
                // when that value is absent.
                regKey.DeleteValue(REG_SUBKEY_SUBMAP_FROM + index.ToString(), false);
            }
            else
            {
                regKey = regKey.CreateSubKey(REG_SUBKEY_SUBMAP);
                foreach (KeyValuePair<Range, KeyValuePair<Range, string>> kvp in m_subscriberMapping)
                {
                    regKey.SetValue(REG_SUBKEY_SUBMAP_FROM + index.ToString(), kvp.Key.ToString());
                    regKey.SetValue(REG_SUBKEY_SUBMAP_TO + index.ToString(), kvp.Value.Key.ToString());
                    regKey.SetValue(REG_SUBKEY_SUBMAP_TARGET + index.ToString(), kvp.Value.Value);
                    index++;
                }
                // Same end marker as for the company table.
                regKey.DeleteValue(REG_SUBKEY_SUBMAP_FROM + index.ToString(), false);
            }
        }

		/// <summary>
		/// Returns the live dictionary, so changes made through it affect every lookup above.
		/// </summary>
		public Dictionary<Range, KeyValuePair<Range, string>> SubscriberMapping
		{
			get
			{
				return m_subscriberMapping;
			}
		}

		public Dictionary<Range, KeyValuePair<Range, string[]>> SubscriberMappingOL
		{
			get
			{
				return m_subscriberMappingOL;
			}
		}
	}
}

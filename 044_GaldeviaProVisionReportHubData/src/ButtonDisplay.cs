/*
 * Describes one station display layout: the set type strings it applies to and an ordered list of
 * button sections. Report code addresses buttons by one flat column index that runs across all
 * sections. Each column lookup walks the sections and adds up their button counts until the index
 * falls inside one, then turns it into that section's local index. GetColumnCount adds three fixed
 * leading columns, but the column lookups start at zero and do not count those three.
 */
using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.ReportHub.Data
{
    public class ButtonDisplay
    {
        /// <summary>
        /// Type strings in load order. Name joins them, and HasType matches them exactly and
        /// case-sensitively.
        /// </summary>
        private List<String> m_listTypes = new List<string>();
        /// <summary>
        /// Sections in file order. That order decides which flat column index reaches which button.
        /// </summary>
        private List<ButtonSection> m_listSection = new List<ButtonSection>();
        private bool m_bUnsupported;

        public bool Unsupported
        {
            set { m_bUnsupported = value; }
            get{ return m_bUnsupported; }
        }
            
        /// <summary>
        /// Joins the types with ", " and caps the result at 31 characters: a longer list keeps its
        /// first 28 and adds "...". With no types and not Unsupported, it returns an empty string.
        /// </summary>
        public String Name
        {
            get 
            {
                // An Unsupported display reports this name whatever types it holds, so
                // GetDisplayFromName finds it only by "Unsupported".
                if (m_bUnsupported) 
                    return "Unsupported";
                String sTypes = null;
                foreach (String sType in m_listTypes)
                {
                    if (sTypes == null)
                        sTypes = sType;
                    else
                    {
                        sTypes += ", ";
                        sTypes += sType;
                    }
                }
                if (sTypes == null)
                    return "";
                if (sTypes.Length <= 31)
                    return sTypes;
                return sTypes.Substring(0, 28) + "...";
            }
        }

        public void AddType(String sType)
        {
            m_listTypes.Add(sType);
        }

        public void AddSection(ButtonSection section)
        {
            m_listSection.Add(section);
        }

        public List<String> Types
        {
            get { return m_listTypes; }
        }

        /// <summary>
        /// Counts every button in every section and adds three, so a display with no sections still
        /// has three columns.
        /// </summary>
        public Int32 GetColumnCount()
        {
            Int32 iCount = 3;           // Set, Lamp and Type colums
            foreach (ButtonSection section in m_listSection)
            {
                iCount += section.GetColumnCount();
            }
            return (iCount);
        }

        /// <summary>
        /// Example: with sections of 2 and 3 buttons, column 3 passes the first section (running
        /// count 2) and lands in the second (running count 5), giving local index 3 - 5 + 3 = 1. A
        /// column at or past the total button count returns an empty string.
        /// </summary>
        public String GetButtonName(int iColumn)
        {
            int iCount = 0;
            foreach (ButtonSection section in m_listSection)
            {
                iCount += section.GetColumnCount();
                if (iColumn < iCount)
                    return section.GetButtonName(iColumn - iCount + section.GetColumnCount());
            }
            return ("");
        }

        /// <summary>
        /// Uses the same column walk. The section returns its name only for its own column 0, so
        /// only the leftmost column of each section carries the name and the others get "".
        /// </summary>
        public String GetSectionName(int iColumn)
        {
            int iCount = 0;
            foreach (ButtonSection section in m_listSection)
            {
                iCount += section.GetColumnCount();
                if (iColumn < iCount)
                    return section.GetSectionName(iColumn - iCount + section.GetColumnCount());
            }
            return ("");

        }

        /// <summary>
        /// Same column walk as GetButtonName. Returns 0 when the column lies past the last section.
        /// </summary>
        public Int32 GetButtonFid(int iColumn)
        {
            Int32 iCount = 0;
            foreach (ButtonSection section in m_listSection)
            {
                iCount += section.GetColumnCount();
                if (iColumn < iCount)
                    return section.GetButtonFid(iColumn - iCount + section.GetColumnCount());
            }
            return (0);
        }

        /// <summary>
        /// Same column walk as GetButtonName. Returns "" when the column lies past the last
        /// section.
        /// </summary>
        public String GetButtonFeature(Int32 iColumn)
        {
            Int32 iCount = 0;
            foreach (ButtonSection section in m_listSection)
            {
                iCount += section.GetColumnCount();
                if (iColumn < iCount)
                    return section.GetButtonFeature(iColumn - iCount + section.GetColumnCount());
            }
            return ("");
        }

        public bool HasType(String sType)
        {
            return (m_listTypes.Contains( sType));
        }

        /// <summary>
        /// Button count of each section in order. Their sum equals GetColumnCount minus the three
        /// fixed columns.
        /// </summary>
        public List<Int32> GetSectionSizes()
        {
            List<Int32> listSectionSizes = new List<int>();
            foreach (ButtonSection section in m_listSection)
            {
                listSectionSizes.Add(section.GetColumnCount());
            }
            return (listSectionSizes);
        }

    }
}

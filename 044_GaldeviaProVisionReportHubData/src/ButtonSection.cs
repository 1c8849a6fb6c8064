/*
 * Groups the buttons of one named section in insertion order, and ButtonDisplay passes it local
 * indexes from its flat column walk. The lookups index the list directly, so an index outside 0 to
 * GetColumnCount minus one throws ArgumentOutOfRangeException instead of returning a default.
 */
using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.ReportHub.Data
{
    public class ButtonSection
    {
        private List<Button> m_listButton = new List<Button>();
        private String m_sName;
        public String Name
        {
            set { m_sName = value; }
            get { return m_sName; }
        }

        public void AddButton(Button butt)
        {
            m_listButton.Add(butt);
        }

        public Int32 GetColumnCount()
        {
            return (m_listButton.Count);
        }

        public String GetButtonName(int iColumn)
        {
            return (m_listButton[iColumn].Name);
        }

        public String GetSectionName(int iColumn)
        {
            // Only the section's first column carries its name, so the name appears once per
            // section.
            if (iColumn == 0)
                return (Name);
            else
                return ("");
        }
        public Int32 GetButtonFid(int iColumn)
        {
            return (m_listButton[iColumn].Fid);
        }

        public String GetButtonFeature(int iColumn)
        {
            return (m_listButton[iColumn].Feature);
        }

    }
}

/*
 * Reads StationButtons.xml from a given folder into ButtonDisplay objects and answers which
 * display fits a set type or a display name. One shared object comes from Instance. Load fills it
 * once, and every later Load call returns at once, even after a failed first load, so the first
 * folder passed is the one used. Each child of the root element becomes a display, read from its
 * Type, Unsupported and Section children; each section holds a Name and Button children, and each
 * button has a Name, a hexadecimal FID and a Feature. File and FID errors are collected instead of
 * thrown and are read through GetParsingErrors, and the lookups need Load to have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Galdevia.ProVision.ReportHub.Data
{
    public class ButtonsAdapter
    {
        /// <summary>
        /// Null until Load runs. After a file that fails to load it is an empty list, which still
        /// blocks any reload.
        /// </summary>
        private List<ButtonDisplay> m_buttonsData;
        private List<String> m_listErrors= new List<String>();

        private bool m_bValid;

        private static ButtonsAdapter m_instance;

        private ButtonsAdapter()
        {
        }        

        public static ButtonsAdapter Instance()
        {
            if( m_instance == null)
                m_instance = new ButtonsAdapter();
            return m_instance;
        }

        public void Load(String sPath)
        {
            if (m_buttonsData != null)
                return;

            String sButtonsFile = Path.Combine(sPath, "StationButtons.xml");

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(sButtonsFile);
                m_bValid = true;
            }
            catch (Exception ex)
            {
                // Each entry holds the file path and the message on two lines.
                m_listErrors.Add(String.Format("{0}\n{1}", sButtonsFile, ex.Message));
                m_bValid = false;
            }

            m_buttonsData = new List<ButtonDisplay>();

            if (m_bValid == true)
            {

                // Every child node of the root adds a display, whatever its name or node type.
                // Child nodes inside a display with other names are ignored.
                foreach (XmlNode buttonDisplayNode in xmlDoc.DocumentElement.ChildNodes)
                {
                    ButtonDisplay buttonDisplay = new ButtonDisplay();
                    m_buttonsData.Add(buttonDisplay);
                    foreach (XmlNode buttonDisplayChild in buttonDisplayNode)
                    {
                        if (buttonDisplayChild.Name == "Type")
                            buttonDisplay.AddType(buttonDisplayChild.InnerText);
                        else if (buttonDisplayChild.Name == "Unsupported")
                            buttonDisplay.Unsupported = true;
                        else if (buttonDisplayChild.Name == "Section")
                        {
                            ButtonSection buttonSection = new ButtonSection();
                            buttonDisplay.AddSection(buttonSection);
                            foreach (XmlNode buttonSectionChild in buttonDisplayChild)
                            {
                                if (buttonSectionChild.Name == "Name")
                                    buttonSection.Name = buttonSectionChild.InnerText;
                                else if (buttonSectionChild.Name == "Button")
                                {
                                    Button button = new Button();
                                    buttonSection.AddButton(button);
                                    foreach (XmlNode buttonChild in buttonSectionChild)
                                    {
                                        if (buttonChild.Name == "Name")
                                            button.Name = buttonChild.InnerText;
                                        else if (buttonChild.Name == "FID")
                                        {
                                            try
                                            {
                                                // The FID text is read in base 16, so "1A" gives 26.
                                                // Text that fails to parse is logged, Fid stays 0
                                                // and loading goes on.
                                                button.Fid = Convert.ToInt32(buttonChild.InnerText, 16);
                                            }
                                            catch (Exception ex)
                                            {
                                                m_listErrors.Add(String.Format("{0}\n{1}", sButtonsFile, ex.Message));
                                            }
                                        }
                                        else if (buttonChild.Name == "Feature")
                                            button.Feature = buttonChild.InnerText;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches each display's types exactly and case-sensitively in file order, and the first
        /// hit wins. With no match it falls back to the first Unsupported display, and returns null
        /// when there is none.
        /// </summary>
        public ButtonDisplay  GetDisplayFromType(String sType)
        {
            foreach (ButtonDisplay buttonDisplay in m_buttonsData)
            {
                foreach (String sAllowedType in buttonDisplay.Types)
                {
                    if (sType == sAllowedType)
                        return (buttonDisplay);
                }
            }
            // Return Unsupported
            foreach (ButtonDisplay buttonDisplay in m_buttonsData)
            {
                if (buttonDisplay.Unsupported)
                    return (buttonDisplay);
            }

            return ( null);
        }

        /// <summary>
        /// Compares against the computed Name. A display with a long type list is therefore found
        /// only by its shortened "..." form, and an Unsupported one only by "Unsupported".
        /// </summary>
        public ButtonDisplay GetDisplayFromName( String sName)
        {
           foreach (ButtonDisplay buttonDisplay in m_buttonsData)
            {
                if (buttonDisplay.Name == sName)
                    return (buttonDisplay);
            }
           return null;
       }

        /// <summary>
        /// Returns null when nothing was recorded. Otherwise it returns the entries separated by
        /// newlines, with the trailing newline removed.
        /// </summary>
        public String GetParsingErrors()
        {
            if (  m_listErrors.Count == 0)
                return(null);

            String sRet = "";
            foreach (String sErr in m_listErrors)
            {
                sRet += sErr;
                sRet += "\n";
            }
            sRet = sRet.TrimEnd( '\n');
            return (sRet);
        }
    }
}

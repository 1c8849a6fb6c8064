/*
 * Loads a whitespace-separated text table that maps feature names to six auxiliary fields, and
 * looks them up by name. Instance hands out one shared object. Load reads the file once, and later
 * calls return at once. The file under the common application data folder comes first, and the
 * copy under the given folder is used only when that one does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;

namespace Galdevia.ProVision.ReportHub.Data
{
    public class FeaturesAdapter
    {
        private List<Feature> m_Features;
        private static FeaturesAdapter m_instance;

        private FeaturesAdapter()
        {
        }

        public static FeaturesAdapter Instance()
        {
            if (m_instance == null)
                m_instance = new FeaturesAdapter();
            return m_instance;
        }

        public void Load(String sPath)
        {
            if (m_Features != null)
                return;

            m_Features = new List<Feature>();

            String sTransformFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            sTransformFolder = Path.Combine(sTransformFolder, @"Galdevia\ProVision\Data\ButtonChanger\ButtonChanger.txt");
            String sTransformFile = Path.Combine(sPath, @"ButtonChanger\ButtonChanger.txt");

            String sFile = sTransformFolder;

            if (!File.Exists(sFile))
                sFile = sTransformFile;

            // If the chosen file cannot be opened, the StreamReader constructor throws out of
            // Load. m_Features is already an empty list by then, so a second Load call does
            // nothing.
            StreamReader srReader = new StreamReader(sFile);

            String s;

            while ((s = srReader.ReadLine()) != null)
            {
                s = s.Trim();

                // Blank lines and lines whose first non-blank character is # are skipped.
                if (String.IsNullOrEmpty(s) || (s[0] == '#'))
                    continue;

                char[] cSep = { ' ', '\t' };
                String[] asItems = s.Split(cSep);
                Feature feature = new Feature();
                m_Features.Add(feature);
                feature.Name = asItems[0];
                String[] asFields = new String[6];
                asFields[0] = "";
                asFields[1] = "";
                asFields[2] = "";
                asFields[3] = "";
                asFields[4] = "";
                asFields[5] = "";
                // j counts only non-empty tokens, so runs of spaces or tabs between items do not
                // shift the fields. A token made of two double quotes takes a slot but leaves it
                // empty. Example: F1 a "" b gives Name F1 and the fields a, "", b, "", "", "".
                int j = 0;
                for (int i = 1; i < asItems.Length; i++)
                {
                    asItems[i] = asItems[i].Trim();
                    if (!String.IsNullOrEmpty(asItems[i]))
                    {
                        if (asItems[i] != "\"\"")
                            asFields[j] = asItems[i];
                        j++;
                    }
                }
                feature.AuxFields = asFields;

            }
            srReader.Close();
        }

        /// <summary>
        /// Finds the first feature whose name matches, ignoring case, and returns its stored array
        /// itself. Returns null when no feature matches.
        /// </summary>
        public String[] GetAuxFields(String sFeature)
        {
            foreach( Feature feat in m_Features)
            {
                if (sFeature.Equals(feat.Name, StringComparison.OrdinalIgnoreCase))
                    return (feat.AuxFields);
            }
            return (null);
        }
            

    }
}

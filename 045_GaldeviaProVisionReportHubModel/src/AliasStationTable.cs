using System.Collections.Generic;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class AliasStationTable : PvnTable
    {
        public AliasStationTable(string sCofig)
            : base("alias station", sCofig)
        {

        }
        public void GetAliases(Dictionary<string, string> aliases)
        {

            foreach (PVNRecord r in m_records)
            {
                // Checks 255 consecutive extension fields per record, each paired with a name
                // field at the same offset.
                for (int i = 0; i < 255; i++)
                {
                    string sError = null;
                    string extn = r.GetUnicode(196353 + i, out sError);
                    if (!string.IsNullOrEmpty(extn))
                    {
                        string name = r.GetUnicode(130817 + i, out sError);
                        // The alias name is the key, so a repeated name keeps its first extension, even across
                        // records.
                        if (!string.IsNullOrEmpty(name) && !aliases.ContainsKey(name))
                            aliases.Add(name, extn);
                    }
                }
                //Probably we dont want to break after first record. User might use multiple templates.
            }
        }
    }
}

namespace Galdevia.ProVision.TMT.Model
{
    using System;
    using System.Collections;
    using System.IO;
    using Galdevia.ProVision.Common.CommonModel;
    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.TMT.Data;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;

    /// <summary>
    /// TMT Switch Implementation.
    /// </summary>
    public class TMTSwitch : BaseSwitch
    {
        /// <summary>
        /// Backslash only, so configs stored with forward slashes are not split.
        /// </summary>
        private char[] SEPARATOR = { '\\' };
        private const char PERIOD = '.';
        /// <summary>
        /// The path is split into at most 3 parts, so "proj\sw.pvc\param.pvc" gives { "proj",
        /// "sw.pvc", "param.pvc" }.
        /// </summary>
        private const int NUM_ELEMENTS = 3;
        private const int SWITCH_NAME_INDEX = 1;

        private bool m_isTargetSwitch;

        protected ProjectDataset m_projectDataset;

        public TMTSwitch(ProjectDataset ds, bool isTargetSwitch)
        {
            m_projectDataset = ds;
            m_isTargetSwitch = isTargetSwitch;
        }


        /// <summary>
        /// Retrieves the full path of the config dir for this switch
        /// </summary>
        public override string ConfigPath
        {
            get
            {

                if (m_projectDataset.ProjectProperties.Count < 1)
                    return null;

                if (m_isTargetSwitch)
                    return Path.Combine(BaseConfig.PVProjectsPath, m_projectDataset.ProjectProperties[0].TargetConfig);
                else
                    return Path.Combine(BaseConfig.PVProjectsPath, m_projectDataset.ProjectProperties[0].SourceConfig);

            }
        }

        /// <summary>
        /// Retrieves the name of this switch
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override string DeviceName
        {
            get
            {
                // all project properties config files exist in the format projpath\switchname.pvc\param.pvc
                string[] paths;


                // There is no guard for a missing properties row here, so the indexer throws when
                // no project is loaded.
                if (m_isTargetSwitch)
                    paths = m_projectDataset.ProjectProperties[0].TargetConfig.Split(SEPARATOR, NUM_ELEMENTS);
                else
                    paths = m_projectDataset.ProjectProperties[0].SourceConfig.Split(SEPARATOR, NUM_ELEMENTS);


                // switch name exists in second element
                string passedName = paths[SWITCH_NAME_INDEX];

                // trim the .pvc from the switch name and return it (only few platforms have the extension)
                int lastPeriod = passedName.LastIndexOf(PERIOD);
                // "sw.pvc" gives "sw". A name without a period is returned as it is.
                if (lastPeriod < 0)
                    return passedName;
                return passedName.Substring(0, lastPeriod);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override PlatformType DevicePlatformType
        {
            get
            {
                // migration family resides in the project properties, so retrieve it
                // from there..source and target family enumeration

                if (m_projectDataset.ProjectProperties.Count < 1)
                    throw new Exception();


                // The platform strings must be PlatformType names, or Parse throws.
                if (m_isTargetSwitch)
                    return (PlatformType)Enum.Parse(typeof(PlatformType), m_projectDataset.ProjectProperties[0].TargetPlatform);
                else
                    return (PlatformType)Enum.Parse(typeof(PlatformType), m_projectDataset.ProjectProperties[0].SourcePlatform);


            }
        }

        [System.ComponentModel.Browsable(false)]
        public override string DeviceVersion
        {
            get
            {
                // 0 is lowest, if we can't get actual code revision, default to this
              
                string version = "0.0";
                try
                {
                    PVN.SwitchClass pvClass = new PVN.SwitchClass();

                    // for form ST002, these are the hid file, the software type property 
                    string path = Path.GetDirectoryName(this.ConfigPath);
                    string fileName = Path.GetFileName(path) + ".hid";
                    string hidFilePath = Path.Combine(path, fileName);

                    // This reads the software type from the hid file named after the config
                    // folder, the same file CreatePVConfig renames.
                    string softwareType = pvClass.GetType(hidFilePath);
                    // split it by space character
                    string[] parts = softwareType.Split(' ');

                    // foreach element in array, examine it for periods, that is the form R014x.01.1.5.0
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (parts[i].Contains("."))
                        {
                            // The first space-separated token that contains a period is taken as
                            // the version. "0.0" is returned when there is none or when any COM or
                            // IO error occurs.
                            return parts[i];
                        }
                    }
                }
                catch
                {
                }

                return version;
            }
        }

        #region BaseDevice members

        /// <summary>
        /// Populates the mapping table of the specified form.
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="list"></param>
        /// <param name="hasNewValue"></param>
        /// <param name="prevailing"></param>
        public override void PopulateMappingTable(string formName, SortedList list, bool hasNewValue, bool prevailing)
        {
            DoPopulateMappingTable(formName, list, hasNewValue, prevailing);
        }

        #endregion

        /// <summary>
        /// Check whether or not the factory form contains the specified flag and whether or not it is enabled.
        /// </summary>
        public override bool IsFlagOn(String formName, int fid)
        {
            // factory form is stored as .tbl file
            String path = Path.Combine(this.ConfigPath, formName + ".tbl");
            TableRecords table = new TableRecords();
            table.Load(path);

            try
            {
                // Only the first record is checked. The flag is on only when its value is "y" or
                // "Y". An empty table or missing field throws MissingFieldException.
                return table[0].Get(fid).ToLower() == "y";
            }
            catch
            {
                throw new MissingFieldException(String.Format("Cannot check the flag. {0} form is empty or does not exist", formName));
            }
        }
    }
}

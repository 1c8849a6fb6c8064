using System.Collections.Generic;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.NMT.Data
{
    /// <summary>
    /// The forms of the CS1K config being migrated: every form file of the config ("cs tnb.tbl",
    /// "cs dnb.tbl", ...), read through the PVN table engine and kept by form name.
    /// </summary>
    public class PvnCs1kSet
    {
        private static readonly PvnCs1kSet mInstance = new PvnCs1kSet();
        private readonly Dictionary<string, List<NetTableRecord>> mCs1kTables = new Dictionary<string, List<NetTableRecord>>();
        private NMTDataSet mData = new NMTDataSet();

        private PvnCs1kSet()
        {
        }

        public static PvnCs1kSet Instance
        {
            get { return mInstance; }
        }

        public Dictionary<string, List<NetTableRecord>> Cs1kTables
        {
            get { return mCs1kTables; }
        }

        /// <summary>
        /// An error met while the config is read has been logged: the data set loading it stops
        /// without logging it again.
        /// </summary>
        public bool ExceptionHandled
        {
            get { return mData.ExceptionHandled; }
            set { mData.ExceptionHandled = value; }
        }

        /// <summary>
        /// Reads the forms of the config for the data set; a missing config folder throws.
        /// </summary>
        public void Load(string sConfig, NMTDataSet data)
        {
            mData = data;
            mCs1kTables.Clear();
            foreach (string form in Directory.GetFiles(sConfig, "*.tbl"))
            {
                mCs1kTables.Add(Path.GetFileNameWithoutExtension(form), BaseDevice.LoadForm(form));
            }
            data.DoLog("Info", mCs1kTables.Count + " tables loaded from " + sConfig);
        }
    }
}

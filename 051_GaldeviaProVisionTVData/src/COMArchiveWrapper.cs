/*
 * Exposes one shared COM archive object, created when the class is first used, through static
 * members. The two flags read and write its settings directly. ProcessPasswords opens the archive
 * at the projects path, saves passwords only when Open reports a modification, logs the outcome,
 * then closes the archive.
 */
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.TV.Data
{
    public class COMArchiveWrapper
    {
        public static bool SavePasswords
        {
            get
            {
                return m_sCOMArchive.SavePasswords;
            }

            set
            {
                m_sCOMArchive.SavePasswords = value;
            }
        }

        public static bool WarnPasswords
        {
            get
            {
                return m_sCOMArchive.WarnPasswords;
            }

            set
            {
                m_sCOMArchive.WarnPasswords = value;
            }
        }

        public static void ProcessPasswords(
            bool bSave)
        {
            bool isModified = false;
            m_sCOMArchive.Open(BaseConfig.PVProjectsPath, out isModified);
            // When Open reports no modification, nothing is saved and an Error is logged instead;
            // Close still runs afterwards in both branches.
            if (isModified)
            {
                m_sCOMArchive.SavePassword(bSave);
                Log.Instance.LogEvent(Severity.Info, "Passwords processed successfully");
            }
            else
            {
                Log.Instance.LogEvent(Severity.Error, "Cannot process passwords");
            }

            m_sCOMArchive.Close();
        }

        private static PVN.COMArchive m_sCOMArchive = new COMArchiveClass();
    }
}

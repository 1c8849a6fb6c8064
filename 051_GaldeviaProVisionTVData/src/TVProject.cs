/*
 * Tracks one open TV project: its TVDataset, the path it was opened from or last saved to, and
 * whether a project is loaded. The dataset must be assigned through the TVDataset property before
 * the project methods run. ChangeCurrent, CreateNew, Open and SyncDatasetWithPVN call Close when
 * the dataset step throws, leaving no project loaded and an empty dataset. They then rethrow a new
 * exception carrying only the original message. A null path with the loaded flag set marks a new,
 * unsaved project, which Save refuses and Archive rejects until SaveAs supplies a path. Archive,
 * Restore and GetArchiveInfo drive external zip and unzip programs through BaseProject.RunProcess.
 */
using System;
using System.ComponentModel;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.TV.Data
{
    public class TVProject : Component
    {
        private bool m_bProjectLoaded;
        private string m_projectPath;
        private TVDataset m_tvDataset;

        public string FileName
        {
            get
            {
                // This gives an empty name when nothing is loaded, "Untitled" for a loaded project
                // that has no path yet, and otherwise the file name without its extension.
                if (m_bProjectLoaded)
                {
                    if (m_projectPath != null)
                    {
                        return Path.GetFileNameWithoutExtension(m_projectPath);
                    }
                    return "Untitled";
                }
                return string.Empty;
            }
        }

        public string FilePath
        {
            get { return m_projectPath; }
        }

        public TVDataset TVDataset
        {
            get { return m_tvDataset; }
            set { m_tvDataset = value; }
        }

        public TVProject(IContainer container)
        {
            container.Add(this);

            // The TV log is initialised with this project when the component is created, before
            // any project is opened.
            Log.InitialiseLog(this);
        }

        public void Archive(string archiveFilePath)
        {
            // A new project that has never been saved has no file for zip to add, so archiving
            // stops here after logging an error.
            if (!HasLoadedProject() || !HasBeenSaved())
            {
                Log.Instance.LogEvent(Severity.Error, "Archive failed - project needs to be saved to a file before it can be archived.");
                return;
            }

            //if the file already exists, it needs to be deleted otherwise it just gets added to
            if (File.Exists(archiveFilePath))
            {
                File.Delete(archiveFilePath);
            }

            //add the TV project file itself
            string sZipAddFileArg = String.Format("-jq \"{0}\" \"{1}\"", archiveFilePath, FilePath);
            RunProcess(BaseConfig.ZipExe, sZipAddFileArg, String.Empty);

            //add the cms.xml files
            foreach (TVTables.SwitchRow switchRow in m_tvDataset.TVTables.Switch)
            {
                //zip the whole directory only including the 1st directory below switch dir (thats the cmsxml directory)
                string sSwitchDir = Path.GetDirectoryName(Path.GetDirectoryName(switchRow.Config));
                // Each switch's Config path is taken up two directory levels, and only that
                // directory's name is passed. For example, a Config of P\sw1\cmsxml\cms.xml gives
                // sw1. BaseConfig.PVProjectsPath is passed as the path argument.
                string sZipAddDirArg = String.Format("-rq \"{0}\"  \"{1}\"", archiveFilePath, Path.GetFileName(sSwitchDir));
                RunProcess(BaseConfig.ZipExe, sZipAddDirArg, BaseConfig.PVProjectsPath);
            }

            Log.Instance.LogEvent(Severity.Info, "Project archived.");
        }

        public void ChangeCurrent(string projectName, string[] pvnConfigList)
        {
            try
            {
                // Any exception from the dataset closes the whole project, not just the change.
                m_tvDataset.ChangeDataset(projectName, pvnConfigList);
            }
            catch (Exception e)
            {
                Close();
                throw new Exception(string.Format("failed to change current project: {0}", e.Message));
            }
        }

        public void Close()
        {
            m_tvDataset.ClearDataset();
            m_projectPath = null;
            m_bProjectLoaded = false;
        }

        public void CreateNew(string projectName, string[] pvnConfigList)
        {
            try
            {
                m_tvDataset.InitialiseDataset(projectName, pvnConfigList);
            }
            catch (Exception e)
            {
                Close();
                throw new Exception(string.Format("failed to create new project: {0}", e.Message));
            }

            // A null path marks the new project as unsaved, so FileName reports "Untitled" and
            // Save throws until SaveAs is called.
            m_projectPath = null;
            m_bProjectLoaded = true;
        }

        public bool HasBeenSaved()
        {
            return (m_projectPath != null);
        }

        public bool HasChanges()
        {
            return m_tvDataset.HasChanges();
        }

        public bool HasLoadedProject()
        {
            return m_bProjectLoaded;
        }

        public void Open(string projectPath)
        {
            if (HasLoadedProject())
            {
                Close();
            }

            try
            {
                // The path and loaded flag are set only after the load succeeds. A failed load
                // leaves the project closed.
                m_tvDataset.LoadFromFile(projectPath);
            }
            catch (Exception e)
            {
                Close();
                throw new Exception(string.Format("failed to load project from file {0}: {1}", projectPath, e.Message));
            }

            m_projectPath = projectPath;
            m_bProjectLoaded = true;
        }

        public static void Restore(string archivePath, string restoredProjectPath)
        {
            string sZipExtractArg = String.Format("-oq \"{0}\" -d \"{1}\"", archivePath, BaseConfig.PVProjectsPath);
            RunProcess(BaseConfig.UnzipExe, sZipExtractArg, string.Empty);

            // The target is removed first because File.Move throws when the destination already
            // exists.
            if (File.Exists(restoredProjectPath))
            {
                File.Delete(restoredProjectPath);
            }

            // The extracted project file is expected directly under the projects path, with the
            // same file name as the restore target.
            string sPredictedProjectFilePath = Path.Combine(BaseConfig.PVProjectsPath, Path.GetFileName(restoredProjectPath));
            File.Move(sPredictedProjectFilePath, restoredProjectPath);
        }

        public static void RunProcess(string exe, string arguments, string path)
        {
            BaseProject.RunProcess(exe, arguments, path);
        }

        public void Save()
        {
            if (!HasBeenSaved())
            {
                throw new Exception("no path specified for save operation.");
            }

            m_tvDataset.SaveToFile(m_projectPath);
        }

        public void SaveAs(string path)
        {
            // The path is updated only after the write returns, so a failed SaveAs keeps the
            // previous path. The loaded flag is not changed here.
            m_tvDataset.SaveToFile(path);
            m_projectPath = path;
        }

        public void SyncDatasetWithPVN()
        {
            try
            {
                m_tvDataset.SyncDatasetWithPVN();
            }
            catch (Exception e)
            {
                Close();
                throw new Exception(string.Format("failed to reload ProVision config data: {0}", e.Message));
            }
        }

        public object[] GetDeviceTrunkGroups(string device)
        {
            return m_tvDataset.GetDeviceTrunkGroups(device);
        }

        public object[] GetDeviceTrunkGroups(string device, string displayType)
        {
            return m_tvDataset.GetDeviceTrunkGroups(device, displayType);
        }

        public string[] GetProjectDevices()
        {
            return m_tvDataset.GetDeviceList();
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        public static void GetArchiveInfo(string fileName, out string projectPath, out TVDataset tvDataset )
        {
            projectPath = null;
            string sTempRestoreDir = Path.Combine(TVConfig.Instance.TVDataPath, "TV_archive_temp");
            // Any earlier temporary directory is removed so that stale files can't be picked up as
            // this archive's project file.
            if (Directory.Exists(sTempRestoreDir))
            {
                Directory.Delete(sTempRestoreDir, true);
            }
            string sZipExtractArg = String.Format("-q \"{0}\" *{1} -d \"{2}\"", fileName, "atv", sTempRestoreDir);
            RunProcess(BaseConfig.UnzipExe, sZipExtractArg, string.Empty);
            if (Directory.Exists(sTempRestoreDir))
            {
                // Only the first file ending in atv is loaded. The returned projectPath places
                // that file name under TVDataPath, not in the temporary directory.
                string[] tvFiles = Directory.GetFiles(sTempRestoreDir, "*atv");
                if (tvFiles.Length > 0)
                {
                    tvDataset = new TVDataset();
                    tvDataset.LoadFromFile(tvFiles[0]);
                    projectPath = Path.Combine(TVConfig.Instance.TVDataPath, Path.GetFileName(tvFiles[0]) );
                    Directory.Delete(sTempRestoreDir, true);
                    return;
                }
            }
            // The method ends here when unzip produced no directory or no matching file, and
            // projectPath stays null.
            throw new MissingFieldException("Failed to retrieve project information!");
        }
    }
}

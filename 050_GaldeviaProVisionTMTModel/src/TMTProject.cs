namespace Galdevia.ProVision.TMT.Model
{
    using System;
    using System.Data;
    using System.ComponentModel;
    using System.Collections;
    using System.Xml;
    using System.IO;
    using System.Reflection;
    using Galdevia.ProVision.Common.CommonModel;
    using Galdevia.ProVision.TMT.Data;
    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;

    /// <summary>
    /// Application project class
    /// </summary>
    public class TMTProject : Project
    {
        private ProjectDataset m_projectDataset;
        private TMTSwitch m_sourceSwitch;
        private TMTSwitch m_targetSwitch;

        #region Constructors and Destructor

        public TMTProject(ProjectDataset dataset)
        {
            this.m_projectDataset = dataset;

            // The dataset is registered with the shared AbstractDataset singleton, so the most
            // recently constructed project's dataset is the one other code reads through it.
            AbstractDataset.Instance.SetDataSetImpl(this.m_projectDataset);
        }

        public TMTProject()
        {
            this.m_projectDataset = new ProjectDataset();

            AbstractDataset.Instance.SetDataSetImpl(this.m_projectDataset);
        }

        #endregion

        /// <summary>
        /// Returns the PV projects folder of the source config named in the project file.
        /// </summary>
        /// <param name="projectName"></param>
        /// <returns></returns>
        public static string FindPVProjectName(string projectName)
        {
            // Stays null when no SourceConfig element is found, and the method then returns null.
            string PVProjectName = null;

            // Open file with XmlTextReader
            XmlTextReader reader = new XmlTextReader(projectName);
            // External resources are not resolved, so parsing never reaches files or URLs named in
            // the document.
            reader.XmlResolver = null;
            // parse the file
            reader.WhitespaceHandling = WhitespaceHandling.None;
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "SourceConfig"))
                {
                    // first text is the config property value
                    reader.Read();
                    // Only the first SourceConfig element counts. The value is its first child
                    // node, which with whitespace skipped is normally the text.
                    PVProjectName = reader.Value;
                    break;
                }
            }
            // close the file
            reader.Close();

            if (PVProjectName != null && PVProjectName.Length > 0)
            {
                // The value must hold a backslash, as in "proj\sw.pvc\param.pvc". Without one,
                // IndexOf gives -1 and Substring throws.
                int stop = PVProjectName.IndexOf("\\");
                string sProjectName = PVProjectName.Substring(0, stop);
                // Only the first path segment is kept, so "proj\sw.pvc\param.pvc" gives
                // PVProjectsPath + "\proj".
                return (BaseConfig.PVProjectsPath + "\\" + sProjectName);
            }

            return null;
        }


        #region Properties

        [System.ComponentModel.Browsable(false)]
        public TMTDataset.StepsRow GetCurrentStep
        {
            get
            {
                try
                {
                    // The current step number is used as the row index. -1 (no properties) or a
                    // number past the last step makes the indexer throw, and null is returned
                    // instead.
                    return this.m_projectDataset.Steps[this.GetCurrentStepNo];
                }
                catch (IndexOutOfRangeException)
                {
                    return null;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int GetCurrentStepNo
        {
            get
            {
                // With no properties row, -1 is reported rather than an index error being raised.
                if (this.m_projectDataset.ProjectProperties.Count <= 0)
                    return -1;

                return this.m_projectDataset.ProjectProperties[0].CurrentStep;
            }
            set
            {
                // This setter needs a properties row to exist. Unlike the getter, it does not
                // check the count.
                this.m_projectDataset.ProjectProperties[0].CurrentStep = value;
            }
        }

        #endregion


        #region BaseProject Members

        /// <summary>
        /// Create a new project.
        /// </summary>
        /// <param name="projectPath"></param>
        /// <param name="platformMigrationName"></param>
        /// <param name="sourcePlatform"></param>
        /// <param name="sourceConfigPath"></param>
        /// <param name="targetPlatform"></param>
        /// <param name="targetConfigPath"></param>
        /// <param name="description"></param>
        public void Create(string projectPath, string platformMigrationName, PlatformType sourcePlatform, string sourceConfigPath, PlatformType targetPlatform, string targetConfigPath, string description)
        {
            // Close raises the cancellable closing event. If it was cancelled, the current project
            // stays open and nothing is created.
            if (!this.Close())
                return;

            try
            {
              
                // join path with filename 
                m_filePath = projectPath;
       
                // raise the Loading event
                this.OnLoadingEvent();

                // load FWK
                this.LoadPlatformMigration(platformMigrationName, AbstractDataset.Instance.CurrentStepNo);

                // Only platforms listed in the migration file loaded just above are accepted, so
                // the lookup must come after LoadPlatformMigration.
                TMTDataset.SourcePlatformsRow source = m_projectDataset.SourcePlatforms.FindByPlatform(sourcePlatform.ToString());
                if (source == null)
                    throw new PlatformNotSupportedException(String.Format("The specified source platform ({0}) is not supported by the migration!", sourcePlatform.ToString()));

                TMTDataset.TargetPlatformsRow target = m_projectDataset.TargetPlatforms.FindByPlatform(targetPlatform.ToString());
                if (target == null)
                    throw new PlatformNotSupportedException(String.Format("The specified target platform ({0}) is not supported by the migration!", targetPlatform.ToString()));

                // The single properties row is added before the switches are built, because their
                // ConfigPath and platform read row 0. The current step starts at 0.
                m_projectDataset.ProjectProperties.AddProjectPropertiesRow(platformMigrationName, source, sourceConfigPath, target, targetConfigPath, description, 0);
   
                // add new devices    
                m_sourceDevices = new ArrayList();
                m_targetDevices = new ArrayList();

                // Both switches share the project dataset. The flag picks whether the target or
                // the source config and platform are used.
                m_sourceSwitch = new TMTSwitch(m_projectDataset, false);
                m_targetSwitch = new TMTSwitch(m_projectDataset, true);

                m_sourceDevices.Add(m_sourceSwitch);
                m_targetDevices.Add(m_targetSwitch);

                // This runs after the properties row exists, because it needs both switches'
                // ConfigPath.
                this.CreatePVConfig(platformMigrationName);

                Log.Instance().LogEvent(true, "Project created");
                
                // save it so it can be opened later
                Save(true);

                // raise the Loaded event
                this.OnLoadedEvent();
                // CircuitPacks is cleared only after Save and the Loaded event, so the written
                // file and the Loaded handlers still see it.
                m_projectDataset.CircuitPacks = null;
            }
            catch (Exception e)
            {
                // Close(false) clears every table without raising a cancellable event, so a failed
                // create leaves no partly built project. The exception is then rethrown.
                this.Close(false);
                // Rethrowing with "throw e" resets the exception's stack trace to this line.
                throw e;
            }

        }

        /// <summary>
        /// Creates the PV config directory of the target switch from the source config
        /// and the templates of the migration.
        /// </summary>
        /// <param name="migration"></param>
        private void CreatePVConfig(string migration)
        {
            // Any existing target config directory is removed first, so files from an earlier run
            // are not mixed into the new config.
            if (Directory.Exists(m_targetSwitch.ConfigPath))
                Directory.Delete(m_targetSwitch.ConfigPath, true);

            // Updated for SCR 18009: "TMT should throw an error if a connection to PV cannot be made."
            BaseConfig.CreateDirectory(m_targetSwitch.ConfigPath);

            // Configs were renamed to match the directory.
            string sourcePath = Path.GetDirectoryName(this.m_sourceSwitch.ConfigPath);
            // ConfigPath points at a file inside the switch directory, such as sw.pvc\param.pvc,
            // so the directory part is the switch folder.
            string targetPath = Path.GetDirectoryName(this.m_targetSwitch.ConfigPath);

            // copy source config to new folder
            BaseConfig.CopyFiles(sourcePath, targetPath, false);

            // update the target's hid file and rename it to the target
            string sourceHidFile = Path.GetFileName(sourcePath) + ".hid";
            // The hid file takes its name from the switch folder, so after copying, the source's
            // hid file is renamed to match the target folder.
            string targetHidFile = Path.GetFileName(targetPath) + ".hid";
            string sourceHidFullPath = Path.Combine(targetPath, sourceHidFile);
            string targetHidFullPath = Path.Combine(targetPath, targetHidFile);

            // If the source config has no hid file, no renaming is done, and SetType later works
            // on a file that may not exist.
            if (File.Exists(sourceHidFullPath))
            {
                BaseConfig.CopyFile(sourceHidFullPath, targetHidFullPath, true);
                File.Delete(sourceHidFullPath);
            }

            // Updated for SCR 22453
            if (m_projectDataset.TargetSoftware.Count > 0)
            {
                try
                {
                    // This is a COM object. Any failure here, including a missing hid file, is
                    // logged and setting the software type is skipped.
                    PVN.SwitchClass pvClass = new PVN.SwitchClass();

                    
                    string sourceHidFilePath = Path.Combine(sourcePath, sourceHidFile);
                    // The software type is read from the original source folder, because the copy
                    // in the target folder was deleted above.
                    string sourceHidType = pvClass.GetType(sourceHidFilePath);

                    // find line associated with this migration
                    string targetSoftwareType = null;
                    // There is no break, so when several versions occur in the migration name, the
                    // last matching row wins. If none match, the type stays null.
                    foreach (TMTDataset.TargetSoftwareRow line in m_projectDataset.TargetSoftware.Rows)
                    {
                        if (migration.Contains(line.Version))
                        {
                            targetSoftwareType = line.Type;
                        }
                    }

                   
                    // For this one migration, the target keeps the source's own software type when
                    // the table lists it. Otherwise the version-matched type from the loop above
                    // is kept and a warning is logged.
                    if (migration.Equals("S8700 Abbrev Dial Fix"))
                    {
                        TMTDataset.TargetSoftwareRow match = null;
                        foreach (TMTDataset.TargetSoftwareRow line in m_projectDataset.TargetSoftware.Rows)
                        {
                            if (line.Type == sourceHidType)
                            {
                                match = line;
                                break;
                            }
                        }

                        if (match != null)
                        {
                            targetSoftwareType = match.Type;
                        }
                        else
                        {
                            Log.Instance().LogEvent(Severity.Warning, true, "Source software type {0} is not supported by this migration type.", sourceHidType);
                        }
                    }

                    pvClass.SetType(targetHidFullPath, targetSoftwareType);
                }
                catch
                {
                    Log.Instance().LogEvent(Severity.Error, true, "Failed to set target software type! Please review switch properties manually!");
                }
            } 
            else 
            {
                Log.Instance().LogEvent(Severity.Error, true, "Missing software type in the platform migration file!");
            }

            // Templates are copied last with overwrite on, so they replace matching files from the
            // copied source config in both the source and target folders.
            string templatePathSource = Config.GetTemplatesPath(migration, true);
            string templatePathTarget = Config.GetTemplatesPath(migration, false);

            // copy the correct source and target template files over into the config directory, replacing existing files
            BaseConfig.CopyFiles(templatePathSource, sourcePath, true);
            BaseConfig.CopyFiles(templatePathTarget, targetPath, true);

            // The target switch is refreshed only after its config directory is complete.
            this.m_targetSwitch.Update();
        }

        /// <summary>
        /// Apply any unsaved changes from UI tables, to the project's dictionary object.
        /// </summary>
        private void ApplyChangesToTables()
        {
            foreach (DataTable dt in this.m_projectDataset.Tables)
            {
                // Topics is left out, so its pending row states survive saving and loading.
                if (dt == this.m_projectDataset.Topics)
                    continue;

                dt.AcceptChanges();
            }
        }

        /// <summary>
        /// Checks whether the config directories of both switches exist.
        /// </summary>
        public override bool ConfigsExist()
        {
            // This throws if no project is loaded, because the switch fields are only set by
            // Create and Open.
            return Directory.Exists(m_sourceSwitch.ConfigPath) && Directory.Exists(m_targetSwitch.ConfigPath);
        }

        /// <summary>
        /// Open an existing project.
        /// </summary>
        /// <param name="filePath"></param>
        public override void Open(string filePath)
        {
            if (!Close())
                return;

            try
            {
                // join path with filename 
                m_filePath = filePath;

                // raise the Loading event
                this.OnLoadingEvent();
                // disable constraints to prevent errors arising from foreign key relations not loading in sequential order                
                this.m_projectDataset.EnforceConstraints = false;
                // InferSchema lets tables that the typed dataset does not declare be added from
                // the file. Save writes such tables back.
                this.m_projectDataset.ReadXml(filePath, XmlReadMode.InferSchema);
                if (m_projectDataset.ProjectProperties.Count < 1)
                {
                    throw new FileLoadException("Missing Project Properties!");
                }
                // The migration file is read into the same dataset, so the steps and platform
                // tables are added next to the loaded project data.
                this.LoadPlatformMigration(m_projectDataset.ProjectProperties[0].PlatformMigration, AbstractDataset.Instance.CurrentStepNo);
                // reenable constraints and enforce them
                this.m_projectDataset.EnforceConstraints = true;

                Log.Instance().LogEvent(true, "Project loaded");

                // accept changes before calling Loaded event
                this.m_projectDataset.AcceptChanges();

                // raise the Loaded event
                this.OnLoadedEvent();

                // The project is marked saved only after the Loaded handlers have run, so changes
                // they make do not show as unsaved.
                this.Saved = true;

                // add new devices    
                m_sourceDevices = new ArrayList();
                m_targetDevices = new ArrayList();

                // The switches are built only after a successful load, so the Loaded handlers run
                // before these fields point at the new project.
                m_sourceSwitch = new TMTSwitch(m_projectDataset, false);
                m_targetSwitch = new TMTSwitch(m_projectDataset, true);

                m_sourceDevices.Add(m_sourceSwitch);
                m_targetDevices.Add(m_targetSwitch);

            }
            catch (Exception e)
            {
                // On failure, all tables are cleared silently so no half-loaded project remains.
                this.Close(false);
                throw e;
            }
        }

        /// <summary>
        /// Close the project without saving changes.
        /// </summary>
        /// <param name="closingEvent">Specifies whether or not a cancellable "closing" event should be raised.</param>
        public override bool Close(bool closingEvent)
        {
            if (closingEvent)
            {
                CancelEventArgs e = new CancelEventArgs();
                this.OnClosingEvent(e);

                if (e.Cancel)
                    return false;
            }

            m_filePath = null;

            // Constraints are turned off while the rows are cleared, so clearing tables in any
            // order does not break foreign key relations.
            this.m_projectDataset.EnforceConstraints = false;
            foreach (DataTable table in this.m_projectDataset.Tables)
            {
                table.Rows.Clear();
            }
            this.m_projectDataset.EnforceConstraints = true;

            // Accepting here removes the deleted rows, so the empty dataset has no pending
            // changes.
            this.m_projectDataset.AcceptChanges();

            this.OnClosedEvent();

            return true;
        }

        /// <summary>
        /// Save all project information to the project file.
        /// </summary>
        public override void Save(bool bLog)
        {
            string logMsg = "Project saved";

            //Remove the changes so changes are not duplicated.
            ApplyChangesToTables();

            //Move the tables with no relations into a temporary dataset
            ProjectDataset projectTable = new ProjectDataset();
            // Constraints stay off because the parent tables of these relations are not merged
            // into this dataset.
            projectTable.EnforceConstraints = false;
            projectTable.Merge(this.m_projectDataset.ProjectProperties);
            projectTable.Merge(this.m_projectDataset.CircuitPackSlots);
            projectTable.Merge(this.m_projectDataset.GatewayNumbers);
            projectTable.Merge(this.m_projectDataset.EventLog);

            // Loop through and find all untyped datasets and merge them into the temporary dataset
            foreach (DataTable t in m_projectDataset.Tables)
            {
                // A table counts as untyped when the typed dataset has no property with its name
                // and type. Such tables, for example inferred ones, are written too, so they
                // round-trip through Open.
                if (projectTable.GetType().GetProperty(t.TableName, t.GetType()) == null)
                    projectTable.Merge(t);
            }

            if (bLog)
                Log.Instance().LogEvent(projectTable, true, logMsg);

            //Write all relational properties to xml file
            projectTable.WriteXml(m_filePath);

            this.Saved = true;

            if (bLog)
                Log.Instance().LogEvent(true, logMsg);

            // Changes are accepted again, so rows added by the save log entry are not reported as
            // pending.
            ApplyChangesToTables();
        }

        /// <summary>
        /// Save all project information to a archive file. Both the temporary project
        /// directory and the PV Config directory will be saved.
        /// </summary>
        /// 		
        /// <param name="fileName">Represents the zipped project file.</param>
        public override void Archive(string fileName)
        {
            Log.Instance().LogEvent(true, "Archiving started");

            // The project is saved first, so the archive holds the current file.
            Save(true);

            // An older archive is deleted so zip starts a new file instead of adding to the old
            // one.
            if (File.Exists(fileName))
                File.Delete(fileName);

            // TMT project
            string arguments = String.Format("-jq \"{0}\" \"{1}\"", fileName, FilePath);
            // -j stores the project file without its folder, so Restore can extract it straight
            // into a target folder.
            RunProcess(BaseConfig.ZipExe, arguments, String.Empty);


            // SourceConfig is relative, such as proj\sw.pvc\param.pvc, so its directory part is
            // the folder to archive, relative to PVProjectsPath.
            string sourceConfigName = Path.GetDirectoryName(this.m_projectDataset.ProjectProperties[0].SourceConfig);
            bool sourceConfigExist = Directory.Exists(Path.Combine(BaseConfig.PVProjectsPath, sourceConfigName));

            string targetConfigName = Path.GetDirectoryName(this.m_projectDataset.ProjectProperties[0].TargetConfig);
            bool targetConfigExist = Directory.Exists(Path.Combine(BaseConfig.PVProjectsPath, targetConfigName));

            if (sourceConfigExist || targetConfigExist)
            {
                arguments = "-rq ";
                arguments += "\"";
                arguments += fileName;
                arguments += "\"";

                if (sourceConfigExist)
                {
                    arguments += " \"";
                    arguments += sourceConfigName;
                    arguments += "\"";
                }

                if (targetConfigExist)
                {
                    arguments += " \"";
                    arguments += targetConfigName;
                    arguments += "\"";
                }

                // This runs from PVProjectsPath, so the relative folder names are stored as
                // relative paths and unpack under PVProjectsPath.
                RunProcess(BaseConfig.ZipExe, arguments, BaseConfig.PVProjectsPath);
            }

            Log.Instance().LogEvent(true, "Project archived");
        }

        /// <summary>
        /// Restore all project information from an archive file, to the correct projects
        /// and config directories.
        /// </summary>
        /// 
        /// <param name="fileName">Represents the archived file.</param>
        public static void Restore(string fileName)
        {
            // PV project
            string arguments = String.Format("-oq \"{0}\" -x *{1} -d \"{2}\"", fileName, ".tmt", BaseConfig.PVProjectsPath);
            // The first pass extracts everything except .tmt files into the PV projects folder.
            // The second pass extracts only the .tmt project file into the TMT projects folder.
            RunProcess(BaseConfig.UnzipExe, arguments, String.Empty);

            // TMT project
            arguments = String.Format("-oq \"{0}\" *{1} -d \"{2}\"", fileName, ".tmt", Config.TMTProjectsPath);
            RunProcess(BaseConfig.UnzipExe, arguments, String.Empty);
        }

        /// <summary>
        /// Retrieves the project path and properties stored in an archive file.
        /// </summary>
        /// <param name="fileName"></param>
        public static void GetArchiveInfo(string fileName, out string projectPath, out TMTDataset.ProjectPropertiesRow properties)
        {
            projectPath = null;
            properties = null;

            // Any leftover Temp folder is deleted so a file from an earlier archive cannot be
            // picked up.
            string tempPath = Path.Combine(Config.TMTProjectsPath, "Temp");
            if (Directory.Exists(tempPath))
                Directory.Delete(tempPath, true);

            string arguments = String.Format("-q \"{0}\" *{1} -d \"{2}\"", fileName, ".tmt", tempPath);
            RunProcess(BaseConfig.UnzipExe, arguments, String.Empty);

            if (Directory.Exists(tempPath))
            {
                string[] paths = Directory.GetFiles(tempPath, "*.tmt");

                if (paths.Length > 0)
                {
                    TMTDataset tmp = new TMTDataset();
                    tmp.EnforceConstraints = false;
                    // Constraints are off, because the file lacks the migration tables its
                    // relations point to.
                    tmp.ReadXml(paths[0]);

                    Directory.Delete(tempPath, true);

                    if (tmp.ProjectProperties.Count > 0)
                    {
                        properties = tmp.ProjectProperties[0];
                        // The returned path is where Restore will place the file, not the temp
                        // copy, which has already been deleted.
                        projectPath = Path.Combine(Config.TMTProjectsPath, Path.GetFileName(paths[0]));
                        return;
                    }
                }
            }


            // failed to retrieve project properties
            throw new MissingFieldException("Failed to retrieve project information!");
        }

        #endregion


        #region PlugInManager Stuff

        /// <summary>
        /// Loads the platform migration file and marks the steps before the current step as done.
        /// </summary>
        public void LoadPlatformMigration(string migration, int currentStepNo)
        {
            //Reads the XML file. Will create a new dataset
            this.m_projectDataset.ReadXml(Path.Combine(Config.TMTMigrationsPath, migration + ".tmd"));

            // set up the steps table
            for (int i = 0; i < this.m_projectDataset.Steps.Count; i++)
            {
                // update the steps with the current step
                this.m_projectDataset.Steps[i].State = i < currentStepNo;
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// Return the internal data set.
        /// </summary>
        public ProjectDataset ProjectDS
        {
            get { return this.m_projectDataset; }
        }

        /// <summary>
        /// Return type of open project.
        /// </summary>
        public override ProjectType CurrentProjectType
        {
            get { return ProjectType.Migration; }
        }

        /// <summary>
        /// Gets Target Config Property
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string TargetConfig
        {
            get
            {
                if (this.m_projectDataset.ProjectProperties.Count < 1)
                    return null;

                return Path.Combine(BaseConfig.PVProjectsPath, this.m_projectDataset.ProjectProperties[0].TargetConfig);
            }
        }

        /// <summary>
        /// Gets Source Config Property
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string SourceConfig
        {
            get
            {
                if (this.m_projectDataset.ProjectProperties.Count < 1)
                    return null;

                return Path.Combine(BaseConfig.PVProjectsPath, this.m_projectDataset.ProjectProperties[0].SourceConfig);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override PlatformType SourceConfigPlatform
        {
            get
            {
                if (ProjectDS.ProjectProperties.Count < 1)
                    throw new MissingFieldException("Unspecified Source Platform!");

                // retrieve the user specified source platform
                PlatformType user = (PlatformType)Enum.Parse(typeof(PlatformType), ProjectDS.ProjectProperties[0].SourcePlatform);

                try
                {
                    // attempt to retrieve the source platform from source switch
                    PlatformType source = BaseDevice.GetPlatform(SourceConfig);

                    // user may have specified an incompatible platform for this migration, 
                    // so print an error stating the ambiguity
                    if (source != user)
                    {
                        // An S8 result accepts S8 or S8PC as the user's choice. An S8300 result
                        // accepts any simplex or duplex platform. Any other mismatch throws.
                        if (source == PlatformType.S8)
                        {
                            switch (user)
                            {
                                case PlatformType.S8:
                                case PlatformType.S8PC:
                                    // we are fine
                                    break;
                                default:
                                    throw new Exception(String.Format("The retrieved source platform differs from what the user specified ({0})! Please retrieve the correct translation or modify the {1} field in {2} in ProVision!",
                                        user.ToString(), "Platform", "system-parameters customer-options"));
                            }
                        }
                        else if (source == PlatformType.S8300)
                        {
                            if (!BaseSwitch.Simplex_PLATFORMS.Contains(user.ToString()) && !BaseSwitch.Duplex_PLATFORMS.Contains(user.ToString()))
                                    throw new Exception(String.Format("The retrieved source platform differs from what the user specified ({0})! Please retrieve the correct translation or modify the {1} field in {2} in ProVision!",
                                        user.ToString(), "Platform", "system-parameters customer-options"));

                        }
                        else
                        {
                            throw new Exception(String.Format("The retrieved source platform ({0}) differs from what the user specified ({1})! Please retrieve the correct translation or modify the {2} field in {3} in ProVision!",
                                source.ToString(), user.ToString(), "Platform", "system-parameters customer-options"));
                        }
                    }

                    // On a match that is allowed, the retrieved platform is returned rather than
                    // the user's choice.
                    return source;
                }
                catch (FileNotFoundException)
                {
                    // retrieval of source platform failed! may not have retrieved all forms needed to ascertain
                    // platform details, so return what user specified.
                    return user;
                }
            }
        }


        #endregion

        /// <summary>
        /// Returns the next step that should be run. If step mode is Auto, it skips
        /// the step if it is not required for the current platform type.
        /// </summary>
        /// <param name="step"></param>
        protected override BaseStep GetNextRunnableStep(BaseStep step)
        {
            // Steps are skipped only in auto mode. Each skipped step is marked done, and the loop
            // moves on until it finds a step that cannot be skipped or there are no more steps.
            while (this.AutoStepMode && step != null && step.CanSkip)
            {
                Log.Instance().LogEvent(Severity.Info, this.CurrentStep, true,
                    "Skipped this step as it is not required for the source platform type {0}.",
                    m_projectDataset.ProjectProperties[0].SourcePlatform);

                this.CurrentStep.State = true;
                step = this.GetNextStep();
            }

            return step;
        }

        public override DataRelation ParameterType
        {
            // This assumes FormParameters has at least one parent relation, as defined by the
            // loaded schema.
            get { return m_projectDataset.FormParameters.ParentRelations[0]; }
        }
    }
}

/*
 * Manages an SMT project held in one SMTProjectDataset: it loads and saves the project XML, builds
 * the switch device lists from its Switches rows, prepares the merge rules and switch config
 * folders, and packs or unpacks the project as a zip archive. Open and Create both fill the
 * dataset from the merge template through LoadSwitchMerge and then call CreateSwitches, which
 * needs at least one Switches row and, for Merge or Estimate projects, a core switch. Save writes
 * only some of the tables, and appends a blank row to each report table that
 * ReverseReportFormatting strips again on Open. Archive, GetArchiveInfo and Restore share one
 * folder layout: the .smt file, the report folder and the .prj folder.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Data;
using System.ComponentModel;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.SMT.Model
{
	public class SMTProject : Project
	{
		#region Member Variables

		/// <summary>
		/// Shared by every member; the constructor and the ProjectDS setter also register it with
		/// the AbstractDataset singleton, so that singleton follows whichever dataset is current.
		/// </summary>
		protected SMTProjectDataset				m_projectDataset;

		#endregion Member Variables

		#region Class Constructor

		public SMTProject(SMTProjectDataset dataset)
			: base()
		{
			m_projectDataset = dataset;
			AbstractDataset.Instance.SetDataSetImpl(m_projectDataset);
		}
		#endregion Class Constructor

		#region Properties

		public override ProjectType CurrentProjectType
		{
			get
			{
				// Enum.Parse is case-sensitive here and throws ArgumentException when the stored
				// text names no ProjectType value.
				return (ProjectType)Enum.Parse(typeof(ProjectType), this.StrProjectType);
			}
		}

		[Browsable(false)]
		public SMTDataset.StepsRow GetCurrentStep
		{
			get
			{
				try
				{ 
					// When no ProjectProperties row exists, GetCurrentStepNo returns -1, the
					// indexer throws IndexOutOfRangeException and the step comes back as null, as
					// it does for any step number past the end.
					return m_projectDataset.Steps[GetCurrentStepNo];
				}
				catch (System.IndexOutOfRangeException)
				{
					return null;
				}
			}
		}

		[Browsable(false)]
		public int GetCurrentStepNo
		{
			get
			{ 
				if (m_projectDataset.ProjectProperties.Count <= 0)
					return -1;
				else
					return m_projectDataset.ProjectProperties[0].CurrentStep;
			}
			set 
			{
				// Unlike the getter, this assumes a ProjectProperties row already exists.
				m_projectDataset.ProjectProperties[0].CurrentStep = value;
			}
		}

		public override bool HasEstimate
		{
			get
			{
				foreach (SMTDataset.ReportsRow report in m_projectDataset.Reports)
				{
					// A report counts only if it is typed "Other Report", its table is loaded in
					// the dataset, and GetReport also returns it.
					if (report.Type == "Other Report" && m_projectDataset.Tables.Contains(report.ReportName) && m_projectDataset.GetReport(report.ReportName)!=null)
					{
						return true;
					}
				}
				return false;
			}
		}

		public override DataRelation ParameterType
		{
			get
			{
				return m_projectDataset.StepParameters.ParentRelations[0];
			}
		}

		public SMTProjectDataset ProjectDS
		{
			get
			{
				return m_projectDataset;
			}
			set
			{
				m_projectDataset = value;
				AbstractDataset.Instance.SetDataSetImpl(m_projectDataset);
			}
		}

		public string StrProjectType
		{
			get
			{
				return m_projectDataset.ProjectProperties[0].ProjectType;
			}
		}

		// Get the platform type of the first (main) device.
		public override PlatformType SourceConfigPlatform
		{
			get
			{
				if (this.CurrentProjectType == ProjectType.Merge ||
					this.CurrentProjectType == ProjectType.Estimate)
				{
					throw new Exception("This property is not valid for Merge or Estimate project");
				}

				// For project types other than Merge and Estimate, CreateSwitches puts exactly one
				// device, built from Switches row 0, into this list.
				return ((BaseSwitch)m_sourceDevices[0]).DevicePlatformType;
			}
		}
		#endregion Properties

		#region Archive Functions
		public override void Archive(string fileName)
		{
			Log.Instance().LogEvent(true, "Archiving started");
			// Saving first makes sure the project file that is zipped matches what is in memory.
			Save(true);

			if (File.Exists(fileName))
			{
				File.Delete(fileName);
			}

			// Create initial archive of the SMT project.
			string cmdLine = $@"-jq ""{fileName}"" ""{FilePath}""";
			string wkgDir  = null;

			// This call creates the archive holding the project file itself; the calls below only
			// add entries to it.
			BaseProject.RunProcess(BaseConfig.ZipExe, cmdLine, string.Empty);

			// Archive the associated switch config: some of the switch based projects will
			// produce a separate folder for the generated switch config file.
			if (this.CurrentProjectType == ProjectType.Merge ||
				this.CurrentProjectType == ProjectType.Estimate)
			{
				// Move the switch config file into the existing archive file.
				cmdLine = $@"-rq ""{fileName}""  ""{ProjectName}.prj""";

				// Add the configs diff file into existing zip archive.
				wkgDir = $@"-rq ""{fileName}""  ""{ProjectName}""";
				// The relative entry names are paired with the directory passed last: the Reports
				// folder here, and PVProjectsPath for the .prj entry below, so Restore finds them
				// at the archive root.
				BaseProject.RunProcess(BaseConfig.ZipExe, wkgDir, Path.Combine(SMTConfig.SMTProjectsPath, @"Reports"));
			}
			else
			{
				// Move the switch config file into the existing archive file.
				cmdLine = $@"-rq ""{fileName}""  ""{m_projectDataset.Switches[0].ProjectName}.prj""";
			}

			// Execute the request.
			BaseProject.RunProcess(BaseConfig.ZipExe, cmdLine, BaseConfig.PVProjectsPath);
			Log.Instance().LogEvent(true, "Project archived");
		}

		public override bool ConfigsExist()
		{
			ProjectType    projType;
			bool           configFound = true;

			projType = this.CurrentProjectType; 

			if (projType == ProjectType.Merge ||
				projType == ProjectType.Estimate)
			{
				foreach (SMTSwitch swith in this.SourceDevices)
				{
					// The &= keeps the result false once any checked directory is missing, so
					// every source switch plus the first target must have its config folder.
					configFound &= Directory.Exists(swith.ConfigPath);
				}

				configFound &= Directory.Exists(((BaseSwitch)this.TargetDevices[0]).ConfigPath);
			}
			else
			{
				// For other project types only the single source switch is checked.
				configFound &= Directory.Exists(((BaseSwitch)m_sourceDevices[0]).ConfigPath);
			}

			return configFound;
		}
		#endregion Archive Functions

		/// <summary>
		/// Given a SMT project name, find the name of the corresponding PV project: this is used for archive functions.
		/// </summary>
		/// <param name="projectName"></param>
		/// <returns></returns>
		public static string FindPVProjectName(string projectName)
		{
			SMTDataset      dataSet = new SMTDataset();
			string          projectType, projectFile = null;

			// Constraints are off so a project file can be read without the rest of the project's
			// rows.
			dataSet.EnforceConstraints = false;

			// Determine the type of the project being archived.
			dataSet.ReadXml(projectName, XmlReadMode.InferSchema);
			projectType = dataSet.ProjectProperties[0].ProjectType;

			// append the .prj extension name to back up the .prj file.
			if (projectType == ProjectType.Retrieve.ToString() ||
				projectType == ProjectType.Migration.ToString())
			{
				// Retrieve and Migration projects store the PV project name on the first switch
				// row; every other type stores it in ProjectProperties.
				if (dataSet.Switches.Rows.Count > 0)
				{
					projectFile = dataSet.Switches[0].ProjectName;
				}
			}
			else
			{
				if (dataSet.ProjectProperties.Rows.Count > 0)
				{
					projectFile = dataSet.ProjectProperties[0].ProjectName;
				}
			}

			// A missing or empty name gives null; otherwise, for example "Alpha" becomes
			// PVProjectsPath\Alpha.prj.
			return (projectFile != null && projectFile.Length > 0)? Path.Combine(BaseConfig.PVProjectsPath, projectFile + ".prj"): null;
		}

		/// <summary>
		/// Given an archive file, access it to retrieve the embedded project information.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="projectPath"></param>
		/// <param name="properties"></param>
		/// <param name="switches"></param>
		public static void GetArchiveInfo(string fileName, out string projectPath, out SMTDataset.ProjectPropertiesRow properties, out SMTDataset.SwitchesDataTable switches)
		{
			string[]        fileNames;
			SMTDataset      dataSet;

			projectPath = null;
			properties = null;

			// Clear the temp directory used to unzip the archived project file.
			string workingDir = Path.Combine(SMTConfig.SMTProjectsPath, "Temp");

			if (Directory.Exists(workingDir))
			{
				// The Temp folder is removed first so an .smt file left from an earlier archive
				// cannot be picked up below.
				Directory.Delete(workingDir, true);
			}

			// Only *.smt entries are extracted into Temp, so the rest of the archive is never
			// unpacked here.
			string cmdLine = $@"-q ""{fileName}"" *.smt -d ""{workingDir}""";

			// Extract its content into working area.
			BaseProject.RunProcess(BaseConfig.UnzipExe, cmdLine, string.Empty);

			// Look for the .smt file.
			if (Directory.Exists(workingDir))
			{
				if ((fileNames = Directory.GetFiles(workingDir, @"*.smt")).Length > 0)
				{
					dataSet = new SMTDataset();
					dataSet.EnforceConstraints = false;

					// Only the first .smt file found is read.
					dataSet.ReadXml(fileNames[0]);

					// Clear the current working directory.
					Directory.Delete(workingDir, true);

					// Get the project node info from file.
					if (dataSet.ProjectProperties.Count > 0)
					{
						properties  = dataSet.ProjectProperties[0];
						switches    = dataSet.Switches;
						// The path points to where Restore will place the .smt file, not to the
						// Temp copy.
						projectPath = Path.Combine(SMTConfig.SMTProjectsPath, Path.GetFileName(fileNames[0]));

						return;
					}
				}
			}

			// Reached when extraction produced no folder, no .smt file, or a file without a
			// ProjectProperties row; switches is not set on this path.
			throw new MissingFieldException("Failed to retrieve project information!");
		}

public virtual string GetReportFilePath(string reportName, string subDirName, string timeStamp)
		{
			// For ProjectName "Alpha", subDirName "Diff", reportName "Summary" and timeStamp
			// "0930" this gives SMTProjectsPath\Reports\Alpha\Diff\Alpha_Summary_0930.txt.
			return Path.Combine(Path.Combine(SMTConfig.SMTProjectsPath, Path.Combine(@"Reports", Path.Combine(ProjectName, subDirName))), $@"{ProjectName}_{reportName}_{timeStamp}.txt");
		}

		public static void Restore(string fileName, string projectName)
		{
			// The archive is unpacked whole into PVProjectsPath, overwriting existing files; the
			// .smt file and report folder are then moved out to the SMT locations.
			string cmdLine   = $@"-oq ""{fileName}"" -d ""{BaseConfig.PVProjectsPath}""";

			BaseProject.RunProcess(BaseConfig.UnzipExe, cmdLine, string.Empty);

			// Move the configs and SMT project file over.
			string projectFile = Path.Combine(SMTConfig.SMTProjectsPath, $@"{projectName}.smt");
			string reportDir   = Path.Combine(SMTConfig.SMTProjectsPath, Path.Combine(@"Reports", projectName));

			// An existing project file and report folder are deleted first, because File.Move and
			// Directory.Move fail when the destination already exists.
			if (File.Exists(projectFile))
			{
				File.Delete(projectFile);
			}

			if (Directory.Exists(reportDir))
			{
				Directory.Delete(reportDir, true);
			}

			File.Move(Path.Combine(BaseConfig.PVProjectsPath, $@"{projectName}.smt"), projectFile);

			// move the report files over.
			string reportFile  = Path.Combine(BaseConfig.PVProjectsPath, projectName);
			// The report folder is optional in the archive, since only Merge and Estimate archives
			// add it.
			if (Directory.Exists(reportFile))
			{
				Directory.Move(reportFile, reportDir);
			}
		}

		#region Project Methods
		public virtual void Create(string templateFileName, string projectPath)
		{
			try
			{
				m_filePath		= projectPath;
				// Reading the type here needs a ProjectProperties row already in the dataset,
				// because Create never loads the project file.
				ProjectType type = this.CurrentProjectType;

				OnLoadingEvent();

				LoadSwitchMerge(templateFileName);
				CreateSwitches();

				if (type == ProjectType.Merge || type == ProjectType.Estimate)
				{
					PopulateMergeRule();
					CreatePVConfig(templateFileName);
				}
				else
				{
					// Other project types get the template files copied next to the single source
					// switch config instead of building PV configs.
					BaseConfig.CopyFiles(SMTConfig.GetTemplatesPath(templateFileName, true), Path.GetDirectoryName(((BaseSwitch)m_sourceDevices[0]).ConfigPath), true);
				}
				
				Log.Instance().LogEvent(true, "Project created");
				// Save writes to m_filePath, so the new project file lands at projectPath.
				Save(true);
				
				OnLoadedEvent();
			}
			catch (Exception e)
			{
				// Close(false) skips the closing event, so listeners cannot cancel the cleanup
				// before the exception is rethrown.
				Close(false);
				throw e;
			}
		}

		public override void Open(string filePath)
		{
			// If the current project refuses to close, nothing is loaded and the current project
			// stays as it was.
			if (!Close())
				return;

			try
			{
				m_filePath = filePath;
				
				// Create event to load and show project.
				OnLoadingEvent();

				m_projectDataset.EnforceConstraints = false;
				// The project file is read with constraints off and an inferred schema;
				// constraints come back on only after the template and switches are loaded.
				m_projectDataset.ReadXml(filePath, XmlReadMode.InferSchema);

				// Check for the existence of the associated switch merge file.
				if (m_projectDataset.ProjectProperties.Count < 1)
				{
					throw new FileLoadException("Missing Project Properties!");
				}

				LoadSwitchMerge(m_projectDataset.ProjectProperties[0].SwitchMerge);
				CreateSwitches();

				m_projectDataset.EnforceConstraints = true;
				// Removes the blank row FormatReportsForSaving added to each report table when the
				// file was written.
				ReverseReportFormatting();

				Log.Instance().LogEvent(true, "Project loaded");
				// Accepting the loaded rows marks them unchanged, so Saved can be set true.
				m_projectDataset.AcceptChanges();

				OnLoadedEvent();

				Saved = true;
			}
			catch (Exception e)
			{
				Close(false);
				throw e;
			}
		}

		#endregion Project Methods

		#region Protected Functions
		/// <summary>
		/// For the given project dataset, create the switches based on: 1) estimate/retrieve; 2) merge.
		/// </summary>
		protected void CreateSwitches()
		{
			ProjectType type = this.CurrentProjectType;

			// Add all of the known switches to the memory.
			m_sourceDevices   = new ArrayList();
			m_targetDevices   = new ArrayList();

			if (type == ProjectType.Merge || type == ProjectType.Estimate)
			{
				string      coreSwitch     = m_projectDataset.ProjectProperties[0].CoreSwitch;
				SMTSwitch   core           = null;

				// Row 0 is skipped here because for Merge and Estimate it is the target switch;
				// rows 1 onward are sources.
				for (int index = 1; index < m_projectDataset.Switches.Rows.Count; index++)
				{
					SMTDataset.SwitchesRow row = (SMTDataset.SwitchesRow)m_projectDataset.Switches.Rows[index];

					// Ensure the core switch is always the first in the collection.
					if (row.ProjectName + " - " + row.SwitchName == coreSwitch)
					{
						core = new SMTSwitch(this, row);
					}
					else
					{ 
						m_sourceDevices.Add(new SMTSwitch(this, row));
					}
				}
				
				if (core != null)
				{
					m_sourceDevices.Insert(0, core);
				}
				else
				{
					// Merge and Estimate projects cannot be built without a source row whose
					// "ProjectName - SwitchName" matches CoreSwitch.
					throw new MissingFieldException("Unspecified core switch!");
				}

				// The first switch row is the target switch.
				SMTDataset.SwitchesRow lastRow = (SMTDataset.SwitchesRow)m_projectDataset.Switches.Rows[0];
				m_targetDevices.Add(new SMTTargetSwitch(this, lastRow));
			}
			else
			{
				SMTDataset.SwitchesRow row = (SMTDataset.SwitchesRow)m_projectDataset.Switches.Rows[0];
				m_sourceDevices.Add(new SMTSwitch(this, row));
			}
		}

		#endregion
		#region BaseProject
		public override bool Close(bool closingEvent)
		{
			if (closingEvent)
			{
				CancelEventArgs cea = new CancelEventArgs();
				OnClosingEvent(cea);
				if (cea.Cancel)
				{
					return false;
				}
			}

			m_filePath = null;

			// Constraints are off so tables can be removed and cleared in any order without
			// tripping relations between them.
			m_projectDataset.EnforceConstraints = false;

			// Report and mapping tables are removed before rows are cleared, because their names
			// are read from the Reports and NewOldMappings rows that the loop below empties.
			foreach (SMTDataset.ReportsRow reportRow in m_projectDataset.Reports)
			{
				if (m_projectDataset.Tables.Contains(reportRow.ReportName))
				{
					m_projectDataset.Tables.Remove(reportRow.ReportName);
				}
			}

			foreach (SMTDataset.NewOldMappingsRow mappingsRow in m_projectDataset.NewOldMappings)
			{
				if (m_projectDataset.Tables.Contains(mappingsRow.MappingName))
				{
					m_projectDataset.Tables.Remove(mappingsRow.MappingName);
				}
			}

			foreach (DataTable table in m_projectDataset.Tables)
			{
				table.Rows.Clear();
			}
            m_projectDataset.EnforceConstraints = true;
			m_projectDataset.AcceptChanges();

			OnClosedEvent();
			return true;
		}
		public override void Save(bool bLog)
		{
			string message = "Project saved";
			this.ApplyChangesToTables();

			// A fresh dataset is built for writing, so the copies below and the blank rows added
			// to them do not change the in-memory project.
			SMTDataset ds = new SMTDataset();

			ds.EnforceConstraints = false;

			ds.Merge(m_projectDataset.ProjectProperties);
			ds.Merge(m_projectDataset.Switches);
			ds.Merge(m_projectDataset.MergeRule);
			ds.Merge(m_projectDataset.EventLog);
			ds.Merge(m_projectDataset.NewOldMappings);
			ds.Merge(m_projectDataset.ExtRanges);
			ds.Merge(m_projectDataset.ReportsInfo);

			foreach (DataTable table in m_projectDataset.Tables)
			{
				string tableName = table.TableName;
				Type tableType = table.GetType();
				// A table that SMTDataset exposes as a typed property of the same name and type is
				// skipped here, so of those only the seven merged above reach the file; every
				// other table, such as a report or mapping table, is copied and written.
				if (ds.GetType().GetProperty(table.TableName, table.GetType()) == null)
				{
					DataTable saveTable = table.Copy();
					FormatReportsForSaving(saveTable);
					ds.Merge(saveTable);
				}
			}
			if (bLog)
			{
				// This log call receives ds before it is written; the second one runs after the
				// write.
				Log.Instance().LogEvent(ds, true, message);
			}
			ds.WriteXml(m_filePath);
			Saved = true;
			if (bLog)
			{
				Log.Instance().LogEvent(true, message);
			}
			ApplyChangesToTables();
		}
		protected void FormatReportsForSaving(DataTable table)
		{
			// Only tables named in Reports get the row of single spaces, so a report table with no
			// rows still writes one row; ReverseReportFormatting relies on this row being last.
			if (m_projectDataset.Reports.FindByReportName(table.TableName) != null)
			{
				DataRow blankRow = table.NewRow();
				int columnCount = table.Columns.Count;
				for (int i = 0; i < columnCount; i++)
				{
					blankRow[i] = " ";
				}
				table.Rows.Add(blankRow);
			}
		}
		protected void ReverseReportFormatting()
		{
			foreach (DataTable table in m_projectDataset.Tables)
			{
				if (m_projectDataset.Reports.FindByReportName(table.TableName) != null)
				{
					// Assumes every loaded report table carries the trailing blank row; a table
					// saved without it would lose its last real row.
					table.Rows.RemoveAt(table.Rows.Count - 1);
				}
			}
		}
		#endregion

		#region Merge Related

		public void PopulateMergeRule()
		{
			foreach (SMTDataset.FormsRow f in m_projectDataset.Forms)
			{
				string mergeOptions = f.MergeOptions;

				// Could just be a chosen form or applicable merge type
				string[] options = mergeOptions.Split(',');
				string actionType = options[0];				

				m_projectDataset.MergeRule.AddMergeRuleRow(f, actionType, mergeOptions);				
			}

			PopulateMergeRulesTable();
			m_projectDataset.AcceptChanges();
			
		}


		private void PopulateMergeRulesTable()
		{
			string temp;

			int i = 0;

			foreach (SMTDataset.FormsRow form in m_projectDataset.Forms)
			{
				temp = ExpandRuleWithSwitches(form, m_projectDataset.Switches, m_projectDataset.ProjectProperties);
				// MergeRule rows are matched to forms by position, so this assumes MergeRule held
				// no rows before PopulateMergeRule added one per form in the same order.
				m_projectDataset.MergeRule.Rows[i][2] = temp;
				++i;
			}
		}

		private string ExpandRuleWithSwitches(SMTDataset.FormsRow row, SMTDataset.SwitchesDataTable switches, SMTDataset.ProjectPropertiesDataTable properties)
		{
			string merge = null;

			char[] x = { ',' };
			char[] g = { 'X' };

			string[] options = row.MergeOptions.Split(x);
			int noOfOptions = options.Length;

			// The first switch row, the target, is skipped for each option containing X, and the
			// flag is reset after each such option.
			bool coreSwitchSkipped = false;;
			string switchName;
			for (int i = 0; i < noOfOptions; i++)
			{
				// With options "Add,X Keep", rows target, "P - A" and "P - B" and core "P - A",
				// the result is "Add,P - B Keep": the target and core switch are left out and each
				// other source gets a copy.
				if (options[i].IndexOfAny(g) >= 0)
				{
					foreach (SMTDataset.SwitchesRow switchRow in switches)
					{
						if (coreSwitchSkipped)
						{
							switchName = switchRow.ProjectName + " - " + switchRow.SwitchName;
							if (switchName != properties[0].CoreSwitch)
							{
								// Every "X" character in the option is replaced, not just a
								// standalone one.
								merge += "," + options[i].Replace("X", switchName);
							}
						}
						else
						{
							coreSwitchSkipped = true;
						}
					}

					coreSwitchSkipped = false;
				}
				else
				{
					// The comma is added only after the first entry, so a plain first option
					// carries no leading comma.
					if (merge != null)
						merge += ",";
					merge += options[i];
				}
			}
			return merge;
		}


		protected void LoadSwitchMerge(string mergeTemplate)
		{
			// Both the form properties file and the .smd template are read into the project
			// dataset itself, adding their rows to what is already loaded.
			m_projectDataset.ReadXml(Path.Combine(SMTConfig.SMTMergePath, SMTConfig.FormPropertiesFile(mergeTemplate)));
			m_projectDataset.ReadXml(Path.Combine(SMTConfig.SMTMergePath, $@"{mergeTemplate}.smd"));

			// Delete those steps that do not apply to the currently selected project type.
			ProjectType type = this.CurrentProjectType;
			// Merge and Estimate projects keep only steps typed "Merge"; every other type keeps
			// only "Retrieve" steps.
			string      stepType = (type == ProjectType.Merge || type == ProjectType.Estimate) ? @"Merge" : @"Retrieve";
			int         index = 0;
			int         stepCount = m_projectDataset.Steps.Count;

			for (int i = 0; i < stepCount; i++)
			{
				// index counts deletions so far and is subtracted from i, so the loop addresses
				// the row that shifted into a deleted row's place.
				if (m_projectDataset.Steps[i-index].Type != stepType)
				{
					m_projectDataset.Steps[i-index].Delete();
					++index;
				}
			}

			index = 0;
			int topicCount = m_projectDataset.Topics.Count;

			// Also remove non-referenced topics if any.
			for (int i = 0; i < topicCount; i++)
			{
				string topic = m_projectDataset.Topics[i-index].Topic;
				bool isFound = false;

				// A topic survives only if some remaining step refers to it.
				for (int j = 0; j < m_projectDataset.Steps.Count; j++)
				{
					if (m_projectDataset.Steps[j].Topic == topic)
					{
						isFound = true;
						break;
					}
				}

				if (!isFound)
				{
					m_projectDataset.Topics[i-index].Delete();
					++index;
				}
			}

			m_projectDataset.AcceptChanges();

			// Initialize the state of tasks.
			for (int i = 0; i < m_projectDataset.Steps.Count; i++)
			{
				// Steps before the current step are marked done: with CurrentStepNo 2, steps 0 and
				// 1 get true and the rest false.
				m_projectDataset.Steps[i].State = (i < this.CurrentStepNo) ? true : false;
			}
		}

		protected void CreatePVConfig(string mergeTemplate)
		{
			string targetDir = Path.Combine(BaseConfig.PVProjectsPath, $@"{ProjectName}.prj");

			// Any existing target .prj folder is deleted so the new project starts from an empty
			// target config.
			if (Directory.Exists(targetDir))
			{
				Directory.Delete(targetDir, true);
			}

			// Configure the target sub-project directory directory.
			BaseConfig.CreateDirectory(((SMTSwitch)m_targetDevices[0]).ConfigPath);

			// Configure each of the sub-projects found in the project file.
			for (int i = 1; i < m_projectDataset.Switches.Rows.Count; i++)
			{
				// Create the source switch path.
				SMTDataset.SwitchesRow switchRow   = (SMTDataset.SwitchesRow)m_projectDataset.Switches.Rows[i];
				string                 sourcePath  = Path.Combine(BaseConfig.PVProjectsPath, switchRow.ConfigPath);
				string                 sorcDir     = Path.GetDirectoryName(sourcePath);
				string                 spec        = BaseConfig.PVProjectsPath + @"\" + SMTConfig.GetConfigPath(switchRow.ProjectName, switchRow.SwitchName, switchRow.ConfigName);
				string                 specDir     = Path.GetDirectoryName(spec);

				BaseConfig.CreateDirectory(sourcePath);

				// Copy the config from the project file into the pre-allocated directory.
				BaseConfig.CopyFiles(spec, sourcePath, true);

				// Copy other configs from the template into the directory that should have been pre-created after .SMT file was opened.
				BaseConfig.CopyFiles(SMTConfig.GetTemplatesPath(mergeTemplate, true), sorcDir, true);

				// Replicate the .hid file and the Account.acc file.
				string hidFile       = Path.Combine(specDir, $@"{switchRow.SwitchName}.swi.hid");
				// The .hid file is renamed to "ProjectName - SwitchName", the same form used for
				// CoreSwitch and merge rule names.
				string newHidFile    = Path.Combine(sorcDir, $@"{switchRow.ProjectName} - {switchRow.SwitchName}.swi.hid");
				string accountFile   = Path.Combine(specDir, @"Account.acc");
				string newAcctFile   = Path.Combine(sorcDir, @"Account.acc");
				string switchPropFile= Path.Combine(specDir, @"Switch Properties.swo");
				string newSwitchPropFile= Path.Combine(sorcDir, @"Switch Properties.swo");

				BaseConfig.CopyFile(hidFile, newHidFile, true);
				BaseConfig.CopyFile(accountFile, newAcctFile, true);
				BaseConfig.CopyFile(switchPropFile, newSwitchPropFile, true);
			}

			// Copy the association file from the template directory --- as there is only one required for each project.
			string targetConfigDir = Path.GetDirectoryName(Path.Combine(BaseConfig.PVProjectsPath, ((SMTDataset.SwitchesRow)m_projectDataset.Switches.Rows[0]).ConfigPath));
			// Only Estimate projects get the template files from GetTemplatesPath with false,
			// copied into the target config folder.
			if (this.CurrentProjectType == ProjectType.Estimate)
			{
				BaseConfig.CopyFiles(SMTConfig.GetTemplatesPath(mergeTemplate, false), targetConfigDir, true);
			}

			// Force the target switch to be the type selected by the user.
			string connfigURI = Path.Combine(targetConfigDir, $@"{((SMTDataset.SwitchesRow)m_projectDataset.Switches.Rows[0]).SwitchName}.swi.hid");
			try
			{
				PVN.Switch    swith = new PVN.Switch();
				swith.SetType(connfigURI, ((SMTDataset.SwitchesRow)m_projectDataset.Switches.Rows[0]).CMVersion);
			}
			catch (Exception e1)
			{
				// A failure to set the target switch type is only logged, so project creation
				// carries on and Create still saves.
				Log.Instance().LogEvent(Severity.Debug, true, "Failed to set target software type! Please review switch properties manually!");
			}
		}
		#endregion

		protected void ApplyChangesToTables()
		{
			foreach (DataTable table in m_projectDataset.Tables)
			{
                
				// Topics keeps its pending row states; every other table has its changes accepted,
				// once before and once after Save writes the file.
				if (table != m_projectDataset.Topics)
				{
					table.AcceptChanges();
				}
			}
		}
	}
}

/*
 * Represents a CMS merge or retrieve project as one typed dataset that holds both the saved
 * project tables and the tables loaded from a merge template. Open and Create fill the dataset:
 * LoadCMSMerge reads the template and keeps only the steps and topics for the project type, and
 * CreateCMSSwitches turns the CMSs rows into source and target device lists. Save writes selected
 * tables, plus any report tables added at runtime, to the project file as XML. Close empties the
 * dataset so it can be reused. Archive and Restore pack and unpack the project file, its
 * configuration folder and its reports with external zip and unzip executables.
 */
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Common.CommonModel;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;

namespace Galdevia.ProVision.CMSFCE.Model
{
	/// <summary>
	/// Every property that reads ProjectProperties[0] depends on the dataset holding at least one
	/// project properties row; some check the count first and some do not.
	/// </summary>
	public class CMSFCEProject : Project
	{
		/// <summary>
		/// The single dataset that holds all project and template tables; the same instance is also
		/// registered with the AbstractDataset singleton.
		/// </summary>
		protected CMSFCEProjectDataset m_projectDataset;

		/// <summary>
		/// The dataset is registered with the shared AbstractDataset instance at once, so code that
		/// reaches data through that singleton sees this project's tables.
		/// </summary>
		public CMSFCEProject(CMSFCEProjectDataset dataset)
		{
			this.m_projectDataset = dataset;
			((BaseAbstractDataset)AbstractDataset.Instance).SetDataSetImpl(this.m_projectDataset);
		}

		/// <summary>
		/// Parses the stored type name into the enum, so a name that matches no ProjectType member
		/// throws, and an empty ProjectProperties table throws from StrProjectType.
		/// </summary>
		public override ProjectType CurrentProjectType
		{
			get
			{
				return (ProjectType)Enum.Parse(typeof(ProjectType), StrProjectType);
			}
		}

		[Browsable(false)]
		public CMSFCEDataset.StepsRow GetCurrentStep
		{
			get
			{
                // An index of -1 (no properties row) or one past the last step throws
                // IndexOutOfRangeException from the row indexer, which turns into a null result
                // here.
                try
                {
					return this.m_projectDataset.Steps[this.GetCurrentStepNo];
				}
                catch (IndexOutOfRangeException)
                {
					return null;
                }
			}
		}

		[Browsable(false)]
		public int GetCurrentStepNo
		{
			// Returns -1 when there is no properties row; the setter has no such check and throws
			// if the table is empty.
			get
			{
				if (this.m_projectDataset.ProjectProperties.Count > 0)
				{
					return this.m_projectDataset.ProjectProperties[0].CurrentStep;
				}

				return -1;
			}
			set
			{
				this.m_projectDataset.ProjectProperties[0].CurrentStep = value;
			}
		}

		public override string SourceACDToMerge
		{
			get
			{
				if (this.m_projectDataset.ProjectProperties.Count > 0)
				{
					return this.m_projectDataset.ProjectProperties[0].SourceACDToMerge;
				}

				return "";
			}
		}

		public override string TargetACDToMerge
		{
			get
			{
				if (this.m_projectDataset.ProjectProperties.Count > 0)
				{
					return this.m_projectDataset.ProjectProperties[0].TargetACDToMerge;
				}

				return "";
			}
		}

		public override string MappingExcelFile
		{
			get
			{
				if (this.m_projectDataset.ProjectProperties.Count > 0)
				{
					return this.m_projectDataset.ProjectProperties[0].MappingExcelFile;
				}

				return "";
			}
		}

		public override bool HasEstimate
		{
			// True only when a Reports row of type "Other Report" has a table of the same name in
			// the dataset and GetReport also finds it; a report that was listed but never
			// generated does not count.
			get
			{
				foreach (CMSFCEDataset.ReportsRow report in this.m_projectDataset.Reports)
				{
					if (report.Type == "Other Report" && m_projectDataset.Tables.Contains(report.ReportName) && m_projectDataset.GetReport(report.ReportName) != null)
						return true;
				}

				return false;
			}
		}

		public override DataRelation ParameterType
		{
			// Exposes the first parent relation of StepParameters; this throws if that table has
			// no parent relation.
			get
			{
				return this.m_projectDataset.StepParameters.ParentRelations[0];
			}
		}

		public CMSFCEProjectDataset ProjectDS
		{
			get
			{
				return this.m_projectDataset;
			}
			// Replacing the dataset registers the new one with the shared AbstractDataset as well,
			// so the two never point at different datasets.
			set
			{
				this.m_projectDataset = value;
				((BaseAbstractDataset)AbstractDataset.Instance).SetDataSetImpl(this.m_projectDataset);
			}
		}

		public string StrProjectType
		{
			get
			{
				return this.m_projectDataset.ProjectProperties[0].ProjectType;
			}
		}

		public override PlatformType SourceConfigPlatform
		{
			// Merge and Estimate projects can have several source devices of different platforms,
			// so only the other project types answer, using their single source device.
			get
			{
				if ((this.CurrentProjectType == ProjectType.Merge) || (this.CurrentProjectType == ProjectType.Estimate))
				{
					throw new Exception("This property is not valid for Merge or Estimate project");
				}

				return ((BaseDevice)this.m_sourceDevices[0]).DevicePlatformType;
			}
		}

		public override void Archive(string fileName)
		{
			// The project is saved first so that the file being zipped matches what is in memory.
			Log.Instance().LogEvent(true, "Archiving started");
			Save(true);

			// Any existing archive is deleted so the new archive is built fresh rather than added
			// to.
			if (File.Exists(fileName))
				File.Delete(fileName);

			string args = string.Format("-jq \"{0}\" \"{1}\"", fileName, this.FilePath);
			string args2 = null;

			// The first call stores only the project file given by FilePath.
			BaseProject.RunProcess(BaseConfig.ZipExe, args, string.Empty);

			// Merge and Estimate projects also archive their reports folder and a .prj folder named
			// after this project; other types archive the .prj folder of the first CMSs row.
			if (this.CurrentProjectType == ProjectType.Merge || this.CurrentProjectType == ProjectType.Estimate)
			{
				args = string.Format("-rq \"{0}\"  \"{1}\"", fileName, this.ProjectName + ".prj");
				args2 = string.Format("-rq \"{0}\"  \"{1}\"", fileName, this.ProjectName);
				BaseProject.RunProcess(BaseConfig.ZipExe, args2, Path.Combine(CMSFCEConfig.CMSFCEProjectsPath, "Reports"));
			}
			else
				args = string.Format("-rq \"{0}\"  \"{1}\"", fileName, this.m_projectDataset.CMSs[0].ProjectName + ".prj");

			// Runs the .prj folder argument chosen above against PVProjectsPath; for Merge and
			// Estimate the reports folder was already added from CMSFCEProjectsPath\Reports.
			BaseProject.RunProcess(BaseConfig.ZipExe, args, BaseConfig.PVProjectsPath);
			Log.Instance().LogEvent(true, "Project archived");
		}

		/// <summary>
		/// Merge and Estimate projects need every source config folder and the first target's
		/// folder to exist; the other types check only the single source device's folder.
		/// </summary>
		public override bool ConfigsExist()
		{
			ProjectType projectType = this.CurrentProjectType;
			bool result = true;

			if (projectType == ProjectType.Merge || projectType == ProjectType.Estimate)
			{
				foreach (CMSFCEcms device in this.SourceDevices)
					result = result && Directory.Exists(device.ConfigPath);

				result = result && Directory.Exists(((CMSFCEcms)this.TargetDevices[0]).ConfigPath);
			}
			else
				result = result && Directory.Exists(((CMSFCEcms)this.m_sourceDevices[0]).ConfigPath);

			return result;
		}

		/// <summary>
		/// The file is read with constraints off and an inferred schema. It must hold a
		/// ProjectProperties row, because the type is read before any count check. Translate and
		/// Retrieve take the name from the first CMSs row; other types take it from the properties
		/// row. For example, the name "Plant1" gives PVProjectsPath\Plant1.prj, and an empty or
		/// missing name gives null.
		/// </summary>
		public static string FindPVProjectName(string projectName)
		{
			CMSFCEDataset ds = new CMSFCEDataset();
			ds.EnforceConstraints = false;
			ds.ReadXml(projectName, XmlReadMode.InferSchema);

			string projectType = ds.ProjectProperties[0].ProjectType;
			string PVProjectName = null;

			if ((projectType == Enum.Format(typeof(ProjectType), ProjectType.Translate, "g")) || (projectType == Enum.Format(typeof(ProjectType), ProjectType.Retrieve, "g")))
			{
				if (ds.CMSs.Rows.Count > 0)
					PVProjectName = ds.CMSs[0].ProjectName;
			}
			else if (ds.ProjectProperties.Rows.Count > 0)
				PVProjectName = ds.ProjectProperties[0].ProjectName;

			if ((PVProjectName != null) && (PVProjectName.Length > 0))
				return Path.Combine(BaseConfig.PVProjectsPath, PVProjectName + ".prj");

			return null;
		}

		public static void GetArchiveInfo(string fileName, out string projectPath, out CMSFCEDataset.ProjectPropertiesRow properties, out CMSFCEDataset.CMSsDataTable switches)
		{
			projectPath = null;
			properties = null;

			// A fixed Temp folder is cleared before and after extraction, so only .fct files from
			// this archive are found.
			string tempPath = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath, "Temp");

			if (Directory.Exists(tempPath))
				Directory.Delete(tempPath, true);

			// Only files ending in .fct are extracted, and only the first one found is read.
			string args = string.Format("-q \"{0}\" *{1} -d \"{2}\"", fileName, ".fct", tempPath);
			BaseProject.RunProcess(BaseConfig.UnzipExe, args, string.Empty);

			if (Directory.Exists(tempPath))
			{
				string[] files = Directory.GetFiles(tempPath, "*.fct");

				if (files.Length > 0)
				{
					CMSFCEDataset ds = new CMSFCEDataset();
					ds.EnforceConstraints = false;

					ds.ReadXml(files[0]);
					Directory.Delete(tempPath, true);

					if (ds.ProjectProperties.Count > 0)
					{
						properties = ds.ProjectProperties[0];
						switches = ds.CMSs;
						// The returned path is where Restore places the .fct file:
						// CMSFCEProjectsPath plus the archived file name.
						projectPath = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath, Path.GetFileName(files[0]));

                        return;
					}
				}
			}

			// Reached when unzip produced no Temp folder, no .fct file, or a file with no
			// ProjectProperties row.
			throw new MissingFieldException("Failed to retrieve project information!");
		}

		/// <summary>
		/// Builds
		/// CMSFCEProjectsPath\Reports\&lt;ProjectName&gt;\&lt;subDirName&gt;\&lt;ProjectName&gt;_&lt;reportName&gt;_&lt;timeStamp&gt;.txt.
		/// For example, project "P", report "Ports", subfolder "Run1" and stamp "0915" give
		/// ...\Reports\P\Run1\P_Ports_0915.txt.
		/// </summary>
		public virtual string GetReportFilePath(string reportName, string subDirName, string timeStamp)
		{
			return Path.Combine(Path.Combine(CMSFCEConfig.CMSFCEProjectsPath, Path.Combine("Reports", Path.Combine(ProjectName, subDirName))), ProjectName + "_" + reportName + "_" + timeStamp + ".txt");
		}

		public static void Restore(string fileName, string projectName)
		{
			// The whole archive is unpacked into PVProjectsPath and overwrites files already
			// there, so the .fct file and the reports folder land there first and are then moved
			// to their own locations.
			string args = string.Format("-oq \"{0}\" -d \"{1}\"", fileName, BaseConfig.PVProjectsPath);

			BaseProject.RunProcess(BaseConfig.UnzipExe, args, string.Empty);

			string projectPath = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath, projectName + ".fct");
			string reportsPath = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath, Path.Combine("Reports", projectName));

			// Any existing project file and reports folder under CMSFCEProjectsPath are removed
			// first, because the moves below fail if their destination already exists.
			if (File.Exists(projectPath))
				File.Delete(projectPath);

			if (Directory.Exists(reportsPath))
				Directory.Delete(reportsPath, true);

			// Throws if the archive held no <projectName>.fct, whereas a missing reports folder is
			// simply skipped.
			File.Move(Path.Combine(BaseConfig.PVProjectsPath, projectName + ".fct"), projectPath);

			string src = Path.Combine(BaseConfig.PVProjectsPath, projectName);

			if (Directory.Exists(src))
				Directory.Move(src, reportsPath);
		}

		/// <summary>
		/// Order matters here. The file path is set first so that Save writes to projectPath. The
		/// template must be loaded before devices are built. For Merge and Estimate, merge rules
		/// need the Forms and CMSs rows, and CreatePVConfig needs the target device. Any failure
		/// closes the project without a closing event and rethrows.
		/// </summary>
		public virtual void Create(string templateFileName, string projectPath)
		{
            try
            {
				m_filePath = projectPath;
				ProjectType projectType = this.CurrentProjectType;

				OnLoadingEvent();
				LoadCMSMerge(templateFileName);
				CreateCMSSwitches();

				if (projectType == ProjectType.Merge || projectType == ProjectType.Estimate)
				{
					PopulateMergeRule();
					CreatePVConfig(templateFileName);
				}
				else
					BaseConfig.CopyFiles(CMSFCEConfig.GetTemplatesPath(templateFileName, true), Path.GetDirectoryName(((CMSFCEcms)m_sourceDevices[0]).ConfigPath), true);

				Log.Instance().LogEvent(true, "Project created");
				Save(true);
				OnLoadedEvent();
			}
			catch (Exception ex)
			{
				this.Close(false);
				throw ex;
			}
		}

		public override void Open(string filePath)
		{
			// close previous project if need
			if (!base.Close())
				return;

            try
            {
				m_filePath = filePath;
				OnLoadingEvent();
				// Constraints stay off while the project file and then the template are read into
				// one dataset, and are turned back on only after both are present.
				m_projectDataset.EnforceConstraints = false;
				m_projectDataset.ReadXml(filePath, XmlReadMode.InferSchema);

				if (m_projectDataset.ProjectProperties.Count < 1)
					throw new FileLoadException("Missing Project Properties!");

				LoadCMSMerge(m_projectDataset.ProjectProperties[0].CMSMerge);
				CreateCMSSwitches();
				m_projectDataset.EnforceConstraints = true;
				// Removes the padding row that Save appended to each report table.
				ReverseReportFormatting();
				Log.Instance().LogEvent(true, "Project loaded");
				// Accepting changes marks every loaded row as unchanged, so the freshly opened
				// project counts as saved.
				m_projectDataset.AcceptChanges();
				OnLoadedEvent();
				this.Saved = true;
			}
			catch (Exception ex)
			{
				this.Close(false);
				throw ex;
			}
		}

		/// <summary>
		/// For Merge and Estimate, CMSs row 0 is the target and rows 1 onward are sources, with the
		/// core switch moved to the front. For example, rows [T, "A - S1", "B - S2"] with CoreCMS
		/// "B - S2" give sources [B - S2, A - S1] and target [T]. Other types use row 0 as their
		/// only source. Every type needs at least one CMSs row.
		/// </summary>
		protected void CreateCMSSwitches()
		{
			ProjectType projectType = this.CurrentProjectType;
			this.m_sourceDevices = new ArrayList();
			this.m_targetDevices = new ArrayList();

			if (projectType == ProjectType.Merge || projectType == ProjectType.Estimate)
			{
				// source CMS
				string coreCMS = m_projectDataset.ProjectProperties[0].CoreCMS;
				CMSFCEcms coreCMSDevice = null;

				for (int i = 1; i < m_projectDataset.CMSs.Rows.Count; i++)
				{
					CMSFCEDataset.CMSsRow row = (CMSFCEDataset.CMSsRow)m_projectDataset.CMSs.Rows[i];

					// The core switch is matched on "ProjectName - CMSName", the same format
					// ExpandRuleWithSwitches uses.
					if ((row.ProjectName + " - " + row.CMSName) == coreCMS)
						coreCMSDevice = new CMSFCEcms(this, row);
					else
						this.m_sourceDevices.Add(new CMSFCEcms(this, row));
				}

				// Merge and Estimate projects require one source row whose "ProjectName - CMSName"
				// equals CoreCMS; otherwise opening or creating fails.
				if (coreCMSDevice != null)
					this.m_sourceDevices.Insert(0, coreCMSDevice);
				else
					throw new MissingFieldException("Unspecified core switch!");

				// target CMS
				CMSFCEDataset.CMSsRow tgtrow = (CMSFCEDataset.CMSsRow)m_projectDataset.CMSs.Rows[0];
				this.m_targetDevices.Add(new CMSFCETargetCMS(this, tgtrow));
			}
			else
			{
				CMSFCEDataset.CMSsRow tgtrow = (CMSFCEDataset.CMSsRow)m_projectDataset.CMSs.Rows[0];
				this.m_sourceDevices.Add(new CMSFCEcms(this, tgtrow));
			}
		}

		public override bool Close(bool closingEvent)
		{
			// A handler can cancel only when closingEvent is true; Create and Open pass false so
			// that their cleanup cannot be vetoed.
			if (closingEvent)
			{
				CancelEventArgs cea = new CancelEventArgs();
				OnClosingEvent(cea);

				if (cea.Cancel)
					return false;
			}

			m_filePath = null;
			m_projectDataset.EnforceConstraints = false;

			// remove tables that are not part of our cfd dataset
			// these will get recreated the next time a report is generated
			foreach (CMSFCEDataset.ReportsRow r in m_projectDataset.Reports)
			{
				// Report and mapping tables are removed before rows are cleared, because their
				// names come from the Reports and NewOldMappings rows that the clearing step
				// empties.
				if (m_projectDataset.Tables.Contains(r.ReportName))
					m_projectDataset.Tables.Remove(r.ReportName);
			}

			foreach (CMSFCEDataset.NewOldMappingsRow r in m_projectDataset.NewOldMappings)
			{
				if (m_projectDataset.Tables.Contains(r.MappingName))
					m_projectDataset.Tables.Remove(r.MappingName);
			}

			// clear rows from tables that are part of our cfd
			// whenever a project is opened these will get repopulated
			foreach (DataTable t in m_projectDataset.Tables)
				t.Rows.Clear();

			m_projectDataset.EnforceConstraints = true;
			m_projectDataset.AcceptChanges();
			OnClosedEvent();
			return true;
		}

		/// <summary>
		/// A fresh CMSFCEDataset receives the fixed list of tables below. Typed tables left out of
		/// that list, such as Steps, Topics and Forms, are not written; Open rebuilds them from the
		/// merge template instead.
		/// </summary>
		public override void Save(bool bLog)
		{
			string msg = string.Format("Project saved");

			ApplyChangesToTables();

			CMSFCEDataset ds = new CMSFCEDataset();
			ds.EnforceConstraints = false;
			ds.Merge(m_projectDataset.ProjectProperties);
			ds.Merge(m_projectDataset.CMSs);
			ds.Merge(m_projectDataset.MergeRule);
			ds.Merge(m_projectDataset.EventLog);
			ds.Merge(m_projectDataset.NewOldMappings);
			ds.Merge(m_projectDataset.ExtRanges);
			ds.Merge(m_projectDataset.ReportsInfo);

			foreach (DataTable t in m_projectDataset.Tables)
			{
				Type type = t.GetType();
				// A table is skipped when CMSFCEDataset has a property with its name and table
				// type, so only tables added at runtime, such as generated reports, are merged in
				// the loop.
				PropertyInfo pi = ds.GetType().GetProperty(t.TableName, type);

				if (pi != null)
					continue;

				// The row count is recorded before padding, so the single row that
				// FormatReportsForSaving may add sits at index rowCount and can be removed again
				// after the merge.
				int rowCount = t.Rows.Count;
				FormatReportsForSaving(t);
				ds.Merge(t);

				if (t.Rows.Count > rowCount)
					t.Rows.RemoveAt(rowCount);
			}

			if (bLog)
				Log.Instance().LogEvent(ds, true, msg);

			ds.WriteXml(m_filePath);
			this.Saved = true;

			if (bLog)
				Log.Instance().LogEvent(true, msg);

			// Rows appended by FormatReportsForSaving are removed from the live report tables once merged.
			ApplyChangesToTables();
		}

		/// <summary>
		/// Only tables named by a Reports row get a padding row, with " " in every column;
		/// ReverseReportFormatting removes the last row of the same tables after loading.
		/// </summary>
		protected void FormatReportsForSaving(DataTable table)
		{
			CMSFCEDataset.ReportsRow r = m_projectDataset.Reports.FindByReportName(table.TableName);

			if (r != null)
			{
				DataRow dr = table.NewRow();
				int count = table.Columns.Count;

				for (int i = 0; i < count; i++)
					dr[i] = " ";

				table.Rows.Add(dr);
			}
		}

		/// <summary>
		/// Assumes every such table was saved with its padding row. A report table that is empty
		/// after loading would make RemoveAt(-1) throw.
		/// </summary>
		protected void ReverseReportFormatting()
		{
			foreach (DataTable t in m_projectDataset.Tables)
			{
				CMSFCEDataset.ReportsRow r = m_projectDataset.Reports.FindByReportName(t.TableName);

				if (r != null)
					t.Rows.RemoveAt(t.Rows.Count - 1);
			}
		}

		/// <summary>
		/// Adds one MergeRule row per Forms row, labelled with the text before the first comma of
		/// MergeOptions. For example, "Keep,Ask,CopyX" gets the label "Keep", and options without a
		/// comma use the whole string. PopulateMergeRulesTable then expands the rules with the
		/// switch names.
		/// </summary>
		public void PopulateMergeRule()
		{
			foreach (CMSFCEDataset.FormsRow formRow in m_projectDataset.Forms)
			{
				string mergeOptions = formRow.MergeOptions;
				string[] tmpStr = mergeOptions.Split(',');
				string mergeLabel = tmpStr[0];

				m_projectDataset.MergeRule.AddMergeRuleRow(formRow, mergeLabel, mergeOptions);
			}

			PopulateMergeRulesTable();
			m_projectDataset.AcceptChanges();
		}

		/// <summary>
		/// Writes the expanded rule into column index 2 of the MergeRule row at the same position
		/// as each Forms row. This depends on MergeRule holding exactly the rows just added, in
		/// Forms order.
		/// </summary>
		private void PopulateMergeRulesTable()
		{
			string newRule;
			int Count = 0;
			foreach (CMSFCEDataset.FormsRow ruleRow in m_projectDataset.Forms)
			{
				newRule = ExpandRuleWithSwitches(ruleRow, m_projectDataset.CMSs, m_projectDataset.ProjectProperties);
				m_projectDataset.MergeRule.Rows[Count][2] = newRule;
				Count++;
			}
		}

		/// <summary>
		/// Options without 'X' are copied as they are. An option containing 'X' is repeated once
		/// for each CMSs row after row 0 (the target) except the core switch, with every 'X'
		/// replaced by "ProjectName - CMSName". For example, "Keep,CopyX" with rows [T, core, "B -
		/// S2"] gives "Keep,CopyB - S2". An 'X' option that comes first gives a result starting
		/// with a comma.
		/// </summary>
		private string ExpandRuleWithSwitches(CMSFCEDataset.FormsRow row, CMSFCEDataset.CMSsDataTable CMSs, CMSFCEDataset.ProjectPropertiesDataTable properties)
		{
			string retRule = null;
			char[] tokenCM = { ',' };
			char[] tokenSwitch = { 'X' };
			string[] ar_Rule = row.MergeOptions.Split(tokenCM);
			int iNumOfRules = ar_Rule.Length;
			bool firstCMS = false;

			for (int i = 0; i < iNumOfRules; i++)
			{
				if (ar_Rule[i].IndexOfAny(tokenSwitch) >= 0)
				{
					foreach (CMSFCEDataset.CMSsRow CMSsRow in CMSs)
					{
						// firstCMS skips row 0 of CMSs on each expansion and is reset after the
						// loop, so every 'X' option skips it again.
						if (firstCMS == true)
						{
							string cms = CMSsRow.ProjectName + " - " + CMSsRow.CMSName;

							if (cms == properties[0].CoreCMS)
								continue;

							retRule += "," + ar_Rule[i].Replace("X", cms);
						}
						else
							firstCMS = true;
					}

					firstCMS = false;
				}
				else
				{
					if (retRule != null)
						retRule += ',';

					retRule += ar_Rule[i];
				}
			}

			return retRule;
		}

		protected void LoadCMSMerge(string mergeTemplate)
		{
			// Reads the form properties file and the .fcd template into the project dataset,
			// adding their tables and rows alongside those already loaded.
			m_projectDataset.ReadXml(Path.Combine(CMSFCEConfig.CMSFCEMergePath, CMSFCEConfig.FormPropertiesFile(mergeTemplate)));
			m_projectDataset.ReadXml(Path.Combine(CMSFCEConfig.CMSFCEMergePath, mergeTemplate + ".fcd"));

			ProjectType projectType = this.CurrentProjectType;
			string projectTypeStr = ((projectType == ProjectType.Merge) || (projectType == ProjectType.Estimate)) ? "Merge" : "Retrieve";

			// remove unnecessary steps
			int Count = 0;
			int c = this.m_projectDataset.Steps.Count;
			int i = 0;

			// Deleting a row that ReadXml just added removes it from the collection, so later rows
			// move down by one; i - Count makes up for that. For example, types [Merge, Retrieve,
			// Merge] with "Merge" keep index 0, delete index 1 (Count becomes 1), then check index
			// 1 again, which now holds the last Merge row.
			for (; i < c; i++)
			{
				if (m_projectDataset.Steps[i - Count].Type != projectTypeStr)
				{
					m_projectDataset.Steps[i - Count].Delete();
					Count++;
				}
			}

			Count = 0;
			c = m_projectDataset.Topics.Count;

			// Topics are trimmed in the same way, keeping only those that at least one remaining
			// step refers to.
			for (i = 0; i < c; i++)
			{
				string topicName = m_projectDataset.Topics[i - Count].Topic;
				bool topicExists = false;

				for (int j = 0; j < m_projectDataset.Steps.Count; j++)
				{
					if (m_projectDataset.Steps[j].Topic == topicName)
					{
						topicExists = true;
						break;
					}
				}

				if (!topicExists)
				{
					m_projectDataset.Topics[i - Count].Delete();
					Count++;
				}
			}

			m_projectDataset.AcceptChanges();

			// create step status values
			for (i = 0; i < m_projectDataset.Steps.Count; i++)
				m_projectDataset.Steps[i].State = i < this.CurrentStepNo ? true : false;
		}

		/// <summary>
		/// Rebuilds the project's configuration folder under PVProjectsPath. For each source row
		/// (CMSs rows from 1 onward) it copies the .sai configuration, the merge templates, the
		/// renamed .sai.hid file and the account and properties files. It then prepares the target,
		/// the config folder of CMSs row 0.
		/// </summary>
		protected void CreatePVConfig(string mergeTemplate)
		{
			string pvProjectPath = Path.Combine(BaseConfig.PVProjectsPath, this.ProjectName + ".prj");

			if (Directory.Exists(pvProjectPath))
				Directory.Delete(pvProjectPath, true);

			// our assumption is that we will only have 2 switches to merge for the moment!
			BaseConfig.CreateDirectory(((CMSFCEcms)this.m_targetDevices[0]).ConfigPath);

			for (int i = 1; i < m_projectDataset.CMSs.Rows.Count; i++)
			{
				CMSFCEDataset.CMSsRow row = (CMSFCEDataset.CMSsRow)m_projectDataset.CMSs.Rows[i];
				string cmDir = Path.Combine(BaseConfig.PVProjectsPath, row.ConfigPath);
				string cmRootDir = Path.GetDirectoryName(cmDir);
				string saiDir = BaseConfig.PVProjectsPath + "\\" + CMSFCEConfig.GetConfigPath(row.ProjectName, row.CMSName, ".sai", row.ConfigName);
				string saiRootDir = Path.GetDirectoryName(saiDir);
				BaseConfig.CreateDirectory(cmDir);
				BaseConfig.CopyFiles(saiDir, cmDir, true);
				BaseConfig.CopyFiles(CMSFCEConfig.GetTemplatesPath(mergeTemplate, true), cmRootDir, true);

				string srcHIDPath = Path.Combine(saiRootDir, row.CMSName + ".sai.hid");
				// The copy is renamed to "ProjectName - CMSName.sai.hid" so that switches from
				// different projects do not collide in one folder.
				string dstHIDPath = Path.Combine(cmRootDir, row.ProjectName + " - " + row.CMSName + ".sai.hid");

				string accountPath = Path.Combine(saiRootDir, "CMS Account.saa");
				string sAccountPath = Path.Combine(cmRootDir, "CMS Account.saa");

				string propertyPath = Path.Combine(saiRootDir, "CMS Properties.sao");
				string sPropertyPath = Path.Combine(cmRootDir, "CMS Properties.sao");

				BaseConfig.CopyFile(srcHIDPath, dstHIDPath, true);
				BaseConfig.CopyFile(accountPath, sAccountPath, true);
				BaseConfig.CopyFile(propertyPath, sPropertyPath, true);
			}

			string targetCMS = Path.GetDirectoryName(Path.Combine(BaseConfig.PVProjectsPath, ((CMSFCEDataset.CMSsRow)m_projectDataset.CMSs.Rows[0]).ConfigPath));

			// Target templates are copied only for Merge, not Estimate, projects.
			if (this.CurrentProjectType == ProjectType.Merge)
				BaseConfig.CopyFiles(CMSFCEConfig.GetTemplatesPath(mergeTemplate, false), targetCMS, true);

			// Set type on target cms.
			string filepath = Path.Combine(targetCMS, ((CMSFCEDataset.CMSsRow)m_projectDataset.CMSs.Rows[0]).CMSName + ".sai.hid");

			// A failure to set the target's software version is only logged as a warning, so
			// Create still completes.
			try
			{
				PVN.SwitchClass switchObj = new PVN.SwitchClass();
				switchObj.SetType(filepath, ((CMSFCEDataset.CMSsRow)m_projectDataset.CMSs.Rows[0]).CMSVersion);
			}
			catch
			{
				Log.Instance().LogEvent(Severity.Warning, true, "Failed to set target software type! Please review switch properties manually!");
			}
		}

		/// <summary>
		/// Committing pending edits makes deleted rows disappear and turns added or modified rows
		/// into unchanged ones, in the live tables and in what Save merges.
		/// </summary>
		protected void ApplyChangesToTables()
		{
			// apply data adapter changes
			foreach (DataTable t in m_projectDataset.Tables)
			{
				if (t != m_projectDataset.Topics) // causes a crash for some reason during Step changes!
					t.AcceptChanges();
			}
		}
	}
}

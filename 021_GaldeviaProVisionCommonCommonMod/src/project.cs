using System;
using System.Collections;
using System.IO;

namespace Galdevia.ProVision.Common.CommonModel
{
	using Galdevia.ProVision.Common.CommonData;
	
	/// <summary>
	/// Project data class.
	/// </summary>
	public class Project : BaseProject
	{
		protected ArrayList m_targetDevices = null;
		protected ArrayList m_sourceDevices = null;
		protected string m_sourceACDToMerge = null;
		protected string m_targetACDToMerge = null;
		protected string m_mappingExcelFile = null;

		public virtual ArrayList SourceDevices
		{
			get {return m_sourceDevices;}
		}

		public virtual string SourceACDToMerge
		{
			get {return m_sourceACDToMerge;}
		}

		public virtual string TargetACDToMerge
		{
			get {return m_targetACDToMerge;}
		}

		public virtual string MappingExcelFile
		{
			get {return m_mappingExcelFile;}
		}

		public virtual ArrayList TargetDevices
		{
			get {return m_targetDevices;}
		}

		/// <summary>
		/// Platform of the source configuration; the tools supply it.
		/// </summary>
		public virtual PlatformType SourceConfigPlatform
		{
			get {throw new NotImplementedException();}
		}

		/// <summary>
		/// True when the project holds an estimate report; the tools supply it.
		/// </summary>
		public virtual bool HasEstimate
		{
			get {return false;}
		}

		/// <summary>
		/// True when slots are merged by default; the tools supply it.
		/// </summary>
		public virtual bool DefaultSlotMerge
		{
			get {return false;}
		}

		// static used for all instances
		public static bool SavePasswords
		{
            // Each access creates a new COM archive object, so the flag is held by the archive
            // component rather than by this class or any project instance.
            get { return new PVN.COMArchiveClass().SavePasswords; }
            set { new PVN.COMArchiveClass().SavePasswords = value; }
		}

		/// <summary>
		/// Like SavePasswords, the value is read and written through a fresh COM archive object on
		/// every access.
		/// </summary>
		public static bool WarnPasswords
		{
            get { return new PVN.COMArchiveClass().WarnPasswords; }
            set { new PVN.COMArchiveClass().WarnPasswords = value; }
		}


		/// <summary>
		/// Remove original source switch(configuration) folders
		/// </summary>
		/// <returns></returns>
		public bool RemoveSourceSwitches()
		{
			// Remove source switch folders

			foreach (BaseDevice device in this.SourceDevices)
			{
				// Deletes the whole folder containing each source configuration file, recursively.
				try
				{
					Directory.Delete(Path.GetDirectoryName(device.ConfigPath), true);
				}
				catch (DirectoryNotFoundException)
				{// if the folder doesn't exist there is nothing left to delete
					// A missing folder ends the loop at once, so the remaining source devices are
					// not deleted in this call.
					return true;
				}
				catch(IOException)
				{
					// An IOException here usually means files are still held open, so the user is
					// asked to close ProVision.
					Log.Instance().LogEvent(Severity.Warning, true, "Failed to clean up merged project - please ensure that the ProVision application is not running.");
					return false;
				}
				catch (Exception)
				{
					Log.Instance().LogEvent(Severity.Warning, true, "Failed to clean up merged project");
					return false;
				}	
			}
			return true;
		}

		/// <summary>
		/// Given a merge rule find the switch or CMS that contains the prevailing form
		/// </summary>
		/// <param name="rule"></param>
		/// <returns></returns>
		public virtual BaseDevice FindSwitchWithCoreForm(MergeRule rule)
		{
			string selectRule = rule.SelectedRule;

			// These two rules never take a prevailing form, so no device is returned and nothing
			// is logged.
			if (selectRule == "IgnoreAll" || selectRule == "ReportConflictOnly")
				return null;

			// if Core platform or Core is prevailing 
			if (selectRule == "CoreWins" || selectRule == "CorePrevailing")
				return (BaseDevice) SourceDevices[0];

			// else check the switch name specified in merge rule to decide
			if (selectRule == "CandidateWins" || selectRule == "CandidatePrevailing")
				for (int i = 0; i < SourceDevices.Count; i++)
					if(((BaseDevice)SourceDevices[i]).DeviceName == rule.SwitchName)
						return (BaseDevice) SourceDevices[i];

			// Reached when no switch name matches for the candidate rules, or when the rule name
			// is not recognised at all.
			Log.Instance().LogEvent(Severity.Error, true,  "Cannot find switch containing prevailing form {0}. Merge rule configuration is not correct!", rule.FormName);
			return null;
		}

		public virtual string FindSourceACDToMerge()
		{
			return SourceACDToMerge;
		}

		public virtual string FindTargetACDToMerge()
		{
			return TargetACDToMerge;
		}

		public virtual string FindMappingExcelFile()
		{
			return MappingExcelFile;
		}

		protected override BaseStep CreateStep(StepRow stepRow)
		{
			return Step.Create(stepRow,  this);
		}
	}
}

/*
 * Gives the defaults that each tool's main form overrides. The string properties and GetRegKey
 * return null, the project and paint methods do nothing, ReportDirectory returns its argument, and
 * m_isCurrentStep is false. The three mode flags keep their values in private fields.
 */
using System;
using Microsoft.Win32;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// What each tool's main form gives the common main form: its names, folders, extensions,
	/// help, registry key and settings, and the project jobs that differ per tool.
	/// </summary>
	public partial class CommonMainForm
	{
		/// <summary>
		/// These back the virtual mode properties, so a form that does not override them still
		/// keeps the values it sets.
		/// </summary>
		private bool m_autoSaveValue;
		private bool m_autoStepModeValue;
		private bool m_expertModeValue;

		/// <summary>
		/// Null tells the caller that the tool gives no value. The shared code must therefore allow
		/// for null from any of these.
		/// </summary>
		protected virtual string ProjectsPath { get { return null; } }
		protected virtual string ProjectExtension { get { return null; } }
		protected virtual string ArchiveExtension { get { return null; } }
		protected virtual string ToolAction { get { return null; } }
		protected virtual string AbbreviatedToolName { get { return null; } }
		protected virtual string FullToolName { get { return null; } }
		protected virtual string HelpPath { get { return null; } }
		protected virtual string HelpMainSection { get { return null; } }
		protected virtual string HelpMainTopic { get { return null; } }

		protected virtual RegistryKey GetRegKey { get { return null; } }

		protected virtual bool m_autoSave
		{
			get { return m_autoSaveValue; }
			set { m_autoSaveValue = value; }
		}

		protected virtual bool m_autoStepMode
		{
			get { return m_autoStepModeValue; }
			set { m_autoStepModeValue = value; }
		}

		protected virtual bool m_expertMode
		{
			get { return m_expertModeValue; }
			set { m_expertModeValue = value; }
		}

		/// <summary>
		/// True when the selected step is the project's current step.
		/// </summary>
		protected virtual bool m_isCurrentStep { get { return false; } }

		protected virtual void ShowProperties() { }
		protected virtual void CreateProject() { }
		protected virtual void DeleteProject() { }
		protected virtual void OpenCircuitPackForm() { }
		protected virtual void GoToCurrentStep() { }
		protected virtual void UpdateStepControls() { }
		protected virtual void RestoreProject(string fileName) { }
		protected virtual void HelpAbout_Click(object sender, EventArgs e) { }
		protected virtual void LoadDetailEventLog() { }
		protected virtual void SaveDetailEventLog() { }

		/// <summary>
		/// By default the sub folder comes back unchanged; a tool can override this to place it
		/// under its own folder.
		/// </summary>
		protected virtual string ReportDirectory(string reportSubDir)
		{
			return reportSubDir;
		}

		/// <summary>
		/// Empty by default, so a form that does not override them leaves the cell painting as it
		/// is.
		/// </summary>
		protected virtual void m_colStep_PaintCell(object sender, PaintCellEventArgs e) { }
		protected virtual void m_colTopic_PaintCell(object sender, PaintCellEventArgs e) { }
		protected virtual void m_colEventLog_PaintCell(object sender, PaintCellEventArgs e) { }
	}
}

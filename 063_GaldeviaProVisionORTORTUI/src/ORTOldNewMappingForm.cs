using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.ORT.ORTModel;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.UI;

namespace Galdevia.ProVision.ORT.ORTUI
{
	/// <summary>
	/// Edit the old new mapping.
	/// </summary>
	public class ORTOldNewMappingForm : NewOldMappingForm
	{
		private IContainer components = null;

		/// <summary>
		/// This is the constructor.  It just calls the InitializeComponent for the form.  All controls
		/// are cleared.
		/// </summary>
		/// 
		/// <param name="formName">Name of this tool.</param>
		/// <param name="mappingName">Old/New name.</param>
		/// <param name="step">Current step (fcp+ or npp+).</param>
		/// <param name="ds">Active project dataset.</param>
		/// <param name="editMode">True if we are editing, false if creating.</param>
		public ORTOldNewMappingForm(string formName, string mappingName, Step step, SMTProjectDataset ds, bool editMode)
			: base(formName, mappingName, step, ds, editMode)
		{
			// InitializeComponent sets Text to the designer name, so the real title and labels
			// have to be set after it or they would be overwritten.
			InitializeComponent();

			// For example, mappingName "Extension" gives the title "Extension Table - Old/New
			// Mapping".
			Text = string.Format("{0} Table - Old/New Mapping", mappingName);
			// Replaces the base form's label texts with wording about switches.
			m_labelCheckMark.Text = "A tick indicates that the switch form values have been modified.";
			m_labelSwitches.Text = "Switch";
		}

		/// <summary>
		/// A renumbering project has one switch, and its own table is the one renumbered: no table
		/// is kept as the prevailing one.
		/// </summary>
		protected override string FindPrevailingTable()
		{
			return null;
		}

		/// <summary>
		/// Dispay help file wit the topic.
		/// </summary>
		protected override void DisplayHelp()
		{
			// Display the help file.
			WindowHelper.DisplayHelpFile(null, ORTConfig.ORTHelpPath, HelpNavigator.Topic, "/new_old_mapping_dialog.htm", "ORT");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Base resources are released only after this form's own components.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			AutoScaleMode = AutoScaleMode.Font;
			Text = "ORTOldNewMappingForm";
		}
		#endregion
	}
}

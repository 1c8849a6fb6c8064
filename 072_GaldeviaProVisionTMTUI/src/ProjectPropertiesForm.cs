/*
 * Shows one migration project's properties in a dialog where the user can edit the description and
 * pick a source and a target configuration from two trees. The constructor reads the first
 * ProjectProperties row of the project, fills the read-only text boxes from it, and fills each
 * tree through WindowHelper starting at the row's stored config path. A tree node can be selected
 * only if it is a Config node, and OK is enabled only once both trees have a selection. OK writes
 * the description and both chosen config paths back into that same row and closes the dialog with
 * OK.
 */
#pragma warning disable 1591

using System;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TMT.Data;
using Galdevia.ProVision.TMT.Model;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.TMT.UI
{
	public partial class ProjectPropertiesForm : Form
	{
		private TMTDataset.ProjectPropertiesRow m_properties;
		private System.Windows.Forms.Label m_labelProjectName;
		private System.Windows.Forms.GroupBox m_lineTM;
		private System.Windows.Forms.Label m_labelTM;
		private System.Windows.Forms.PictureBox m_pictureTMT;
		private System.Windows.Forms.ImageList m_imageList;
		private System.Windows.Forms.Label m_labelPlatformMigration;
		protected System.Windows.Forms.TextBox m_textPlatformMigration;
		protected System.Windows.Forms.TextBox m_textProjectName;
		private System.Windows.Forms.Label m_labelSourcePlatform;
		protected System.Windows.Forms.TextBox m_textSourcePlatform;
		protected System.Windows.Forms.TextBox m_textTargetPlatform;
		protected System.Windows.Forms.TreeView m_treeSource;
		private System.Windows.Forms.Label m_labelSource;
		protected System.Windows.Forms.Label m_comment;
		private System.Windows.Forms.PictureBox m_picturePV;
		protected System.Windows.Forms.TreeView m_treeTarget;
		private System.Windows.Forms.GroupBox m_linePV;
		private System.Windows.Forms.Label m_labelTarget;
		protected System.Windows.Forms.GroupBox m_lineBottom;
		private System.Windows.Forms.Label m_labelPV;
		protected System.Windows.Forms.Button m_buttonOK;
		protected System.Windows.Forms.TextBox m_textDescription;
		protected System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Label m_labelDescription;
		private System.Windows.Forms.Label m_labelTargetPlatform;

		/// <summary>
		/// Builds the controls only; no project row is loaded and the fields stay empty.
		/// </summary>
		public ProjectPropertiesForm()
		{
			InitializeComponent();
		}

		public ProjectPropertiesForm( TMTProject project )
		{
			// The check runs before InitializeComponent, so a project without a file path or
			// properties row fails before any control is created.
			if( project == null ||
				project.FilePath == null ||
				project.ProjectDS.ProjectProperties.Count < 1 )
			{
				throw new MissingFieldException( "No project properties!" );
			}

			// The form keeps this row itself rather than a copy, and OK edits it in place; Cancel
			// never touches it.
			m_properties = project.ProjectDS.ProjectProperties[0];

			InitializeComponent();

			m_textProjectName.Text = project.ProjectName;
			m_textPlatformMigration.Text = m_properties.PlatformMigration;
			m_textSourcePlatform.Text = m_properties.SourcePlatform;
			m_textTargetPlatform.Text = m_properties.TargetPlatform;
			m_textDescription.Text = m_properties.Description;

			PopulateTreeView( m_treeSource, m_properties.SourceConfig, true );
			PopulateTreeView( m_treeTarget, m_properties.TargetConfig, true );
		}

		#region helper functions

		protected static void PopulateTreeView( TreeView tree )
		{
			WindowHelper.PopulateTreeView( tree );
		}

		protected static void PopulateTreeView( TreeView tree, string configPath, bool validateConfigPath )
		{
			WindowHelper.PopulateTreeView( tree, configPath, validateConfigPath );
		}

		protected static string GetConfig( TreeView tree )
		{
			return WindowHelper.GetConfig( tree );
		}

		#endregion

		private void m_tree_BeforeSelect( object sender, TreeViewCancelEventArgs e )
		{
			// Config nodes use ImageIndex 4, which is Images.ConfigClosed, so Project (0) and
			// Switch (2) nodes are rejected. This depends on the designer's image indexes matching
			// the enum order.
			e.Cancel = !( e.Node.ImageIndex == (int)Images.ConfigClosed );
		}

		private void m_tree_AfterSelect( object sender, TreeViewEventArgs e )
		{
			// Both trees share this handler, so both selections are checked whichever tree fired.
			m_buttonOK.Enabled = m_treeSource.SelectedNode != null && m_treeTarget.SelectedNode != null;
		}

		protected virtual void m_buttonOK_Click( object sender, System.EventArgs e )
		{
			try
			{
				m_properties.Description = m_textDescription.Text;

				// GetConfig turns each tree's selected node into the config path stored in the
				// row.
				m_properties.SourceConfig = GetConfig( m_treeSource );
				m_properties.TargetConfig = GetConfig( m_treeTarget );
				this.DialogResult = DialogResult.OK;
			}
			catch( Exception except )
			{
				WindowHelper.DisplayError( except.Message );
				// None keeps the dialog open after the error. Fields assigned before the failure stay changed.
				this.DialogResult = DialogResult.None;
			}
		}
	}
}

#pragma warning restore 1591

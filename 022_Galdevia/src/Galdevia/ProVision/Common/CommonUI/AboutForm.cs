/*
 * Shows a fixed-size about dialog, centered on its parent, with bordered labels, an icon picture
 * and an OK button. The picture and window icon are loaded from resources embedded for this type.
 * The labels start with placeholders such as {0} and {1} that nothing here fills in, so real
 * values must be written into the protected labels after construction. OK carries DialogResult.OK
 * and is the accept button, so Enter or a click closes a modal display with that result.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// About Form
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Button to close dialog box.
		/// </summary>
		private System.Windows.Forms.Button m_btnOK;
		/// <summary>
		/// Text string containing the tool name and version information.
		/// </summary>
		protected System.Windows.Forms.Label m_labelTMT;
		/// <summary>
		/// Picture controlling the TMT program icon on the dialog box.
		/// </summary>
		protected System.Windows.Forms.PictureBox m_pictureTMT;
		/// <summary>
		/// Text string containing the edition information.
		/// </summary>
		protected System.Windows.Forms.Label m_labelEdition;
		/// <summary>
		/// Text string containing the copy right information.
		/// </summary>
		protected System.Windows.Forms.Label m_labelCopyright;

		/// <summary>
		/// Text string containing details.
		/// </summary>
		protected System.Windows.Forms.Label m_labelDetails;
        /// <summary>
        /// License string containing the License information.
        /// </summary>
        protected System.Windows.Forms.Label m_labelLicense;


		/// <summary>
		/// Constructor
		/// </summary>
		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
	
		/// <summary>
		/// Dispose of all resources.
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed members are released only when disposing is true; a finalizer-driven call
			// skips them.
			if( disposing )
			{
				// InitializeComponent never assigns components here, so it stays null and this
				// check keeps Dispose from throwing.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs last so the base form releases its window handle and child controls.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Galdevia.ProVision.Common.CommonUI.AboutForm));
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_labelTMT = new System.Windows.Forms.Label();
            this.m_pictureTMT = new System.Windows.Forms.PictureBox();
            this.m_labelEdition = new System.Windows.Forms.Label();
            this.m_labelCopyright = new System.Windows.Forms.Label();
            this.m_labelDetails = new System.Windows.Forms.Label();
            this.m_labelLicense = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Location = new System.Drawing.Point(192, 192);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.TabIndex = 0;
            this.m_btnOK.Text = "OK";
            // 
            // m_labelTMT
            // 
            this.m_labelTMT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_labelTMT.Location = new System.Drawing.Point(8, 8);
            this.m_labelTMT.Name = "m_labelTMT";
            this.m_labelTMT.Size = new System.Drawing.Size(456, 24);
            this.m_labelTMT.TabIndex = 1;
            this.m_labelTMT.Text = "Tool {0}.{1}";
            this.m_labelTMT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_pictureTMT
            // 
            this.m_pictureTMT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_pictureTMT.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureTMT.Image")));
            this.m_pictureTMT.Location = new System.Drawing.Point(16, 16);
            this.m_pictureTMT.Name = "m_pictureTMT";
            this.m_pictureTMT.Size = new System.Drawing.Size(34, 34);
            this.m_pictureTMT.TabIndex = 2;
            this.m_pictureTMT.TabStop = false;
            // 
            // m_labelEdition
            // 
            this.m_labelEdition.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_labelEdition.Location = new System.Drawing.Point(8, 32);
            this.m_labelEdition.Name = "m_labelEdition";
            this.m_labelEdition.Size = new System.Drawing.Size(456, 24);
            this.m_labelEdition.TabIndex = 1;
            this.m_labelEdition.Text = "{0} Edition (Load {1} Build {2})";
            this.m_labelEdition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_labelCopyright
            // 
            this.m_labelCopyright.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_labelCopyright.Location = new System.Drawing.Point(8, 56);
            this.m_labelCopyright.Name = "m_labelCopyright";
            this.m_labelCopyright.Size = new System.Drawing.Size(456, 24);
            this.m_labelCopyright.TabIndex = 1;
            this.m_labelCopyright.Text = "Copyright (c) Galdevia 2003-{0}";
            this.m_labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_labelDetails
            // 
            this.m_labelDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_labelDetails.Location = new System.Drawing.Point(8, 128);
            this.m_labelDetails.Name = "m_labelDetails";
            this.m_labelDetails.Size = new System.Drawing.Size(456, 56);
            this.m_labelDetails.TabIndex = 1;
            this.m_labelDetails.Text = "{0}";
            this.m_labelDetails.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelLicense
            // 
            this.m_labelLicense.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_labelLicense.Location = new System.Drawing.Point(8, 88);
            this.m_labelLicense.Name = "m_labelLicense";
            this.m_labelLicense.Size = new System.Drawing.Size(456, 40);
            this.m_labelLicense.TabIndex = 1;
            this.m_labelLicense.Text = "The ProVision Product License Key is: {0}";
            this.m_labelLicense.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 224);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                      this.m_pictureTMT,
                                                                      this.m_labelTMT,
                                                                      this.m_btnOK,
                                                                      this.m_labelEdition,
                                                                      this.m_labelLicense,
                                                                      this.m_labelCopyright,
                                                                      this.m_labelDetails});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Tool";
            this.ResumeLayout(false);

		}
		#endregion
	} //end class AboutForm
} //end namespace

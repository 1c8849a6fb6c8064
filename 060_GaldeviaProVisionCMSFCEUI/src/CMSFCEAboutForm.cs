/*
 * About dialog built on a shared AboutForm base: the designer setup writes placeholder text into
 * its labels, then the constructor fills those placeholders from the executing assembly's version
 * and the license object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Galdevia.ProVision.Common.CommonUI;

using PVNValidation;

namespace Galdevia.ProVision.CMSFCE.UI
{
    public class CMSFCEAboutForm : AboutForm
    {
		private System.ComponentModel.IContainer components = null;
		public CMSFCEAboutForm()
        {
            InitializeComponent();
            ILicense license = new LicenseClass();

            Version version = Assembly.GetExecutingAssembly().GetName().Version;

            m_labelTMT.Text = string.Format(m_labelTMT.Text, version.Major, version.Minor);
            m_labelEdition.Text = string.Format(m_labelEdition.Text, license.KeyName, version.Build, version.Revision);
            m_labelCopyright.Text = string.Format(m_labelCopyright.Text, version.Major);   
            m_labelLicense.Text = string.Format(m_labelLicense.Text, license.KeyString);
            m_labelDetails.Text = string.Format(m_labelDetails.Text, license.Details);
        }

		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit Dispose call, not during finalization.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMSFCEAboutForm));
			((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
			this.SuspendLayout();
			// 
			// m_labelTMT
			// 
			this.m_labelTMT.Text = "CMS-Flatten Consolidate and Extend (FCE) Tool {0}.{1}";
			// 
			// m_pictureTMT
			// 
			this.m_pictureTMT.Location = new System.Drawing.Point(8, 8);
			this.m_pictureTMT.Size = new System.Drawing.Size(51, 53);
			this.m_pictureTMT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// AutoScaleBaseSize
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(476, 226);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CMSFCEAboutForm";
			this.Text = "About CMS-Flatten Consolidate and Extend (FCE) Tool";
			((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
			this.ResumeLayout(false);

		}
	}
}

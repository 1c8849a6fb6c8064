/*
 * Fills an about dialog's labels with product version and license data: after the designer setup
 * runs, each label's text is used as a format template and filled with parts of this assembly's
 * version and values read from a LicenseClass instance.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using PVNValidation;

namespace Galdevia.ProVision.TMT.UI
{
	public class TMTAboutForm : AboutForm
	{
		private System.ComponentModel.IContainer components;

        public TMTAboutForm() : base()
		{
			InitializeComponent();

            // Load up the Licence details from PVN.Licence object
            LicenseClass lic = new LicenseClass();
            Version v = Assembly.GetExecutingAssembly().GetName().Version;
            m_labelTMT.Text = String.Format(m_labelTMT.Text, v.Major, v.Minor);
            m_labelEdition.Text = String.Format(m_labelEdition.Text, lic.KeyName, v.Build, v.Revision);
            m_labelCopyright.Text = String.Format(m_labelCopyright.Text, v.Major);
            m_labelLicense.Text = String.Format(m_labelLicense.Text, lic.KeyString);
            m_labelDetails.Text = String.Format(m_labelDetails.Text, lic.Details);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Called whether or not disposing is true, so the base form always releases its own
			// resources.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TMTAboutForm));
			((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
			this.SuspendLayout();
			// 
			// m_labelTMT
			// 
			this.m_labelTMT.Text = "Translation Migration Tool {0}.{1}";
			// 
			// m_pictureTMT
			// 
			this.m_pictureTMT.Image = global::Galdevia.ProVision.TMT.UI.Properties.Resources.tmt_icon;
			this.m_pictureTMT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// TMTAboutForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size(476, 226);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TMTAboutForm";
			this.Text = "About Translation Migration Tool";
			((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}

/*
 * Shows the tool's About dialog, treating each inherited label's text as a format template filled
 * with the assembly version and licence values; InitializeComponent must run before formatting so
 * the templates exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using PVNValidation;

using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.CART.UI
{
	/// <summary>
	/// About box of the configuration audit and reporting tool.
	/// </summary>
    public class CARTAboutForm: AboutForm
    {
		private System.ComponentModel.IContainer components;

	#region Form Generated code

		public CARTAboutForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

             // The licence object supplies the key name, key string and details placed into three
             // labels.
             PVNValidation.License l = new LicenseClass();
            Version oVersion = Assembly.GetExecutingAssembly().GetName().Version;
            this.m_labelTMT.Text = string.Format(this.m_labelTMT.Text, oVersion.Major, oVersion.Minor);
            this.m_labelEdition.Text = string.Format(this.m_labelEdition.Text, l.KeyName, oVersion.Build, oVersion.Revision);
            this.m_labelCopyright.Text = string.Format(this.m_labelCopyright.Text, oVersion.Major);
            this.m_labelLicense.Text = string.Format(this.m_labelLicense.Text, l.KeyString);
            this.m_labelDetails.Text = string.Format(this.m_labelDetails.Text, l.Details);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on explicit disposal; the null check skips it
			// when no container exists.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CARTAboutForm));
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
            this.SuspendLayout();
            // m_labelTMT
            this.m_labelTMT.Text = "Configuration Audit & Reporting Tool {0}.{1}";
            // m_pictureTMT
            this.m_pictureTMT.Image = ((System.Drawing.Image)(global::Galdevia.ProVision.CART.UI.Properties.Resources.tmt_icon));
            this.m_pictureTMT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // CARTAboutForm
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(476, 226);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CARTAboutForm";
            this.Text = "Configuration Audit & Reporting Tool";
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		
	#endregion

    }
}

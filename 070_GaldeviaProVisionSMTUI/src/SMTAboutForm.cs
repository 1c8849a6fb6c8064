/*
 * Shows the About dialog for the merge tool on top of the shared AboutForm. The constructor fills
 * placeholders in label text with the executing assembly's version numbers and with license
 * details. InitializeComponent must run first, because it sets the title label's format string
 * that the constructor then fills.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using PVNValidation;

namespace Galdevia.ProVision.SMT.UI
{
    public class SMTAboutForm : AboutForm
    {
        private System.ComponentModel.IContainer components;

        #region Form Life Control Methods...

        public SMTAboutForm()
        {
            InitializeComponent();

            // Get the license details
            LicenseClass license = new LicenseClass();

            // Get the version number of the application
            System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
            // For version 2.5.x.x, "Switch Merge Tool {0}.{1}" becomes "Switch Merge Tool 2.5".
            m_labelTMT.Text = String.Format(m_labelTMT.Text, version.Major, version.Minor);
            
            // Update the Edition and Build
            m_labelEdition.Text = String.Format(m_labelEdition.Text, license.KeyName, version.Build, version.Revision);

            // Update the Copyright
            m_labelCopyright.Text = String.Format(m_labelCopyright.Text, version.Major);

            // Update the license and details
            m_labelLicense.Text = String.Format(m_labelLicense.Text, license.KeyString);
            m_labelDetails.Text = String.Format(m_labelDetails.Text, license.Details);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is disposed only on an explicit Dispose call, and only if one was
            // created.
            if (disposing && (components != null)) 
                components.Dispose();
            
            base.Dispose( disposing );
        }
        #endregion

        #region Initialize...

        /// <summary>
        /// BeginInit and SuspendLayout are paired with EndInit and ResumeLayout, so the picture and
        /// size changes are applied together.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMTAboutForm));
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelTMT
            // 
            this.m_labelTMT.Text = "Switch Merge Tool {0}.{1}";
            // 
            // m_pictureTMT
            // 
            this.m_pictureTMT.Image = global::Galdevia.ProVision.SMT.UI.Properties.Resources.smt_icon;
            this.m_pictureTMT.Location = new System.Drawing.Point(8, 8);
            this.m_pictureTMT.Size = new System.Drawing.Size(51, 53);
            this.m_pictureTMT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // SMTAboutForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(476, 226);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SMTAboutForm";
            this.Text = "About Switch Merge Tool";
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Shows the Security Audit Tool about dialog, filling label text templates with the executing
 * assembly's version numbers and license details. The constructor must call InitializeComponent
 * first, because that sets the title template the constructor then formats.
 */
using System;
using System.Reflection;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.SAT.UI
{
    public class SATAboutForm : AboutForm
    {
        private System.ComponentModel.IContainer components;
         
        public SATAboutForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            PVNValidation.License license = new PVNValidation.LicenseClass();

            System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
            m_labelTMT.Text = string.Format(m_labelTMT.Text, version.Major, version.Minor);
            m_labelEdition.Text = string.Format(m_labelEdition.Text, license.KeyName, version.Build, version.Revision);
            m_labelCopyright.Text = string.Format(m_labelCopyright.Text, version.Major);
            m_labelLicense.Text = string.Format(m_labelLicense.Text, license.KeyString);
            m_labelDetails.Text = string.Format(m_labelDetails.Text, license.Details);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Container components are released only on explicit disposal, not during
            // finalization; base cleanup runs either way.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SATAboutForm));
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
            this.SuspendLayout();

            this.m_labelTMT.Text = "Security Audit Tool {0}.{1}";
            this.m_pictureTMT.Image = global::Galdevia.ProVision.SAT.UI.Properties.Resources.tmt_icon;
            this.m_pictureTMT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(476, 226);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SATAboutForm";
            this.Text = "Security Audit Tool";
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

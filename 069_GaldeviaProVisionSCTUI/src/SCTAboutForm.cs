/*
 * Shows an About dialog for the Status and Connectivity Tool, filling its labels from the running
 * assembly's version and from a license object, and keeps a static flag recording whether that
 * license covers the tool. The helper's flag starts false, so it stays false until
 * UpdateLicenseDetails has run against a valid license that names the tool.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using PVNValidation;

namespace Galdevia.ProVision.SCT.UI
{
    public class SCTAboutForm : AboutForm
    {
        private System.ComponentModel.IContainer components;

        public SCTAboutForm()
        {
            // This must run first because the label texts it sets act as format templates; for
            // example, version 3.2 turns "{0}.{1}" into "3.2".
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCTAboutForm));
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelTMT
            // 
            this.m_labelTMT.Text = "Status and Connectivity Tool {0}.{1}";
            // 
            // m_pictureTMT
            // 
            this.m_pictureTMT.Image = ((System.Drawing.Image)(global::Galdevia.ProVision.SCT.UI.Properties.Resources.tmt_icon));
            this.m_pictureTMT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // SCTAboutForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(476, 226);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SCTAboutForm";
            this.Text = "Status and Connectivity Tool";
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
    public static class SCTLicenseHelper
    {
        private static bool isSCTLicensed = false;

        public static bool IsSCTLicensed { get { return isSCTLicensed; } }

        /// <summary>
        /// Returns true whenever the license is valid, even if the tool is not named in it. The
        /// flag is only ever set to true, so a later call cannot clear it. The version is logged
        /// only on the valid path.
        /// </summary>
        public static bool UpdateLicenseDetails()
        {
            LicenseClass validator = new LicenseClass();

            if (!validator.Valid)
            {
                return false;
            }
            if (validator.IsLicensed("Status and Connectivity Tool"))
            {
                isSCTLicensed = true;
            }
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            validator.Log("SCT", version.ToString());

            return true;
        }
    }
}

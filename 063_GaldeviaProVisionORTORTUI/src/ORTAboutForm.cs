/*
 * Fills the About dialog's designer-set label templates with the running assembly's version
 * numbers and the license's key and details.
 */
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.ORT.ORTModel;
using PVNValidation;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Galdevia.ProVision.ORT.ORTUI
{
	/// <summary>
	/// Summary description for ORTAboutForm.
	/// </summary>
	/// 
	public partial class ORTAboutForm : AboutForm
	{
		public ORTAboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Read once here and shared by the edition, license and details labels below.
			ILicense license = new PVNValidation.LicenseClass();
			Version exeVersion = Assembly.GetExecutingAssembly().GetName().Version;
			// The designer text "Renumbering Tool {0}.{1}" with version 3.2 becomes "Renumbering
			// Tool 3.2"; it needs InitializeComponent to run first.
			m_labelTMT.Text = string.Format(m_labelTMT.Text, exeVersion.Major, exeVersion.Minor);
			m_labelEdition.Text = string.Format(m_labelEdition.Text, license.KeyName, exeVersion.Build, exeVersion.Revision);
			m_labelCopyright.Text = string.Format(m_labelCopyright.Text, exeVersion.Major);
			m_labelLicense.Text = string.Format(m_labelLicense.Text, license.KeyString);
			m_labelDetails.Text = string.Format(m_labelDetails.Text, license.Details);
		}
	}
}

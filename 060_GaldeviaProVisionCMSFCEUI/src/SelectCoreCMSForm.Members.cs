using System;
using System.IO;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CMSFCE.UI
{
	public partial class SelectCoreCMSForm
	{
		/// <summary>
		/// Shows the CMSs to merge and offers each, by its radio button, as the core CMS, with the
		/// ACDs of its config ("number - name", from its cms acds form) to choose from.
		/// </summary>
		private void PopulateDataDisplays()
		{
			m_dataGridCMSs.DataSource = m_CMSs;

			System.Windows.Forms.RadioButton[] cmsButtons = { m_radioButtonCMS1, m_radioButtonCMS2 };
			System.Windows.Forms.ComboBox[] acdBoxes = { m_comboBoxACDcms1, m_comboBoxACDcms2 };
			for (int i = 0; i < cmsButtons.Length && i < m_CMSs.Count; i++)
			{
				// The CMS column holds "project - CMS", the name of the CMS's folder in its project.
				string cms = (string)m_CMSs[i]["CMS"];
				string[] names = cms.Split(new string[] { " - " }, 2, StringSplitOptions.None);
				string configPath = Path.Combine(BaseConfig.PVProjectsPath, CMSFCEConfig.GetConfigPath(names[0], names[1], ".sai", (string)m_CMSs[i]["Config"]));
				cmsButtons[i].Text = cms;

				acdBoxes[i].Items.Clear();
				TableRecords acds = BaseDevice.OpenForm(Path.Combine(configPath, ACD_TABLE));
				for (int j = 0; acds != null && j < acds.Count; j++)
				{
					acdBoxes[i].Items.Add(acds[j].Get(ACD_NUMBER_FID) + " - " + acds[j].Get(ACD_NAME_FID));
				}
				if (acdBoxes[i].Items.Count > 0)
				{
					acdBoxes[i].SelectedIndex = 0;
				}
			}
		}
	}
}

/*
 * Pairs a tree node's display name with its CMSs row; IsSameCMS compares project and switch
 * against the row, so changing CMSName has no effect on that comparison.
 */
using Galdevia.ProVision.CMSFCE.Data;

namespace Galdevia.ProVision.CMSFCE.UI
{
	public class TreeViewCMSItem
	{
		private string m_cmsName;
		private CMSFCEDataset.CMSsRow m_CMSsRow;

		public TreeViewCMSItem(string cmsName, CMSFCEDataset.CMSsRow srow)
		{
			m_cmsName = cmsName;
			m_CMSsRow = srow;
		}
		public string CMSName
		{
			get {return m_cmsName;}
			set {m_cmsName = value;}
		}
		public CMSFCEDataset.CMSsRow CMSsRow
		{
			get {return m_CMSsRow;}
		}
		public bool IsSameCMS(string projectName, string cmsName)
		{
			if (projectName == m_CMSsRow.ProjectName && cmsName == m_CMSsRow.CMSName)
				return true;
			else
				return false;
		}
	}
}

using System;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.CMSFCE.Model
{
	/// <summary>
	/// The target CMS of a merge: the CMS the merge steps write into, which takes as many records
	/// of a form as the form's key range allows (its MaxKey in the form properties).
	/// </summary>
	public class CMSFCETargetCMS : CMSFCEcms
	{
		public CMSFCETargetCMS(CMSFCEProject project, CMSFCEDataset.CMSsRow row)
			: base(project, row)
		{
		}

		public override int GetFormCapacity(string formName)
		{
			return Int32.Parse(AbstractDataset.Instance.GetForm(formName).MaxKey);
		}
	}
}

/*
 * Represents the switch being configured as the target and adds capacity lookups by passing itself
 * to an SMTSwitchCapacity built over the same project. Its own version and platform pick the
 * rules, while flags come from the project's core-form switches.
 */
using System.Web.UI;

using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.SMT.Data;

namespace Galdevia.ProVision.SMT.Model
{
	/// <summary>
	///   Summary description for SMTTargetSwitch.
	/// </summary>
	public class SMTTargetSwitch : SMTSwitch
	{
		#region Private field

		private SMTSwitchCapacity m_switchCap;

		#endregion

		public SMTTargetSwitch(SMTProject project, SMTDataset.SwitchesRow row)
			: base(project, row)
		{
			m_switchCap = new SMTSwitchCapacity(project);
		}

		#region Check Capacity Related

		public override int GetFormCapacity(string formName)
		{
			return m_switchCap.GetFormCapacity(formName, this);
		}

		public override int GetFeatureCapacity(string featureName)
		{
			return m_switchCap.GetFeatureCapacity(featureName, this);
		}

		#endregion
	}
}

using System;

namespace Galdevia.ProVision.Common.CommonModel
{
	/// <summary>
	/// Step action attribute to be used with Step sub-class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited=false, AllowMultiple=false)]
	public class StepActionAttribute : Attribute
	{
		private BaseStep.Actions m_action;

		/// <summary>
		/// Only one action per class is allowed, and it is not inherited, so each step subclass
		/// needs its own attribute.
		/// </summary>
		public StepActionAttribute(BaseStep.Actions action)
		{
			m_action = action;
		}

		public BaseStep.Actions Action
		{
			get {return m_action;}
		}
	}
}

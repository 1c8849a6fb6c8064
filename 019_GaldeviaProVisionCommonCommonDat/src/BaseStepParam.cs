using System.Collections;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    The parameters of a step for one form: the form, its step fields and the input/output names.
	/// </summary>
	public abstract class BaseStepParam
	{
		public abstract string StepName{get;}
		public abstract string FormName{get;}
		/// <summary>
		///    The StepField objects of this parameter.
		/// </summary>
		public abstract ArrayList StepFields{get;}
		public abstract string Input{get;}
		public abstract bool IsInputNull();
		public abstract string Output{get;}
		public abstract bool IsOutputNull();
	}
}

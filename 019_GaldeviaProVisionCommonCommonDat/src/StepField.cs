namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    This class captures the step and field specific information.
	/// </summary>
	public abstract class StepField : BaseStepField
	{
		/// <summary>
		///    Get the fid/command id of this step and field.
		/// </summary>
		public abstract string Fid{get;set;} 
	}
}

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    A field a step works on, with its filter, value and how each is applied.
	/// </summary>
	public abstract class BaseStepField
	{
		public abstract string Name{get;}
		public abstract bool IsNameNull();
		public abstract string Filter{get;}
		public abstract bool IsFilterNull();
		/// <summary>
		///    The name of a FilterMode member.
		/// </summary>
		public abstract string FilterMode{get;}
		public abstract bool IsFilterModeNull();
		public abstract string Value{get;}
		public abstract bool IsValueNull();
		/// <summary>
		///    The name of a ValueMode member.
		/// </summary>
		public abstract string ValueMode{get;}
		public abstract bool IsValueModeNull();
		public abstract int Length{get;}
		public abstract bool IsLengthNull();
	}
}

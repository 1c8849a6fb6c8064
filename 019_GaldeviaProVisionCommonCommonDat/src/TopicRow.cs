namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    This provides topic specific information.
	/// </summary>
	public abstract class TopicRow
	{
		/// <summary>
		///    The name of this topic.
		/// </summary>
		public abstract string Topic{get;}

		/// <summary>
		///    Check if this topic is being "Done".
		/// </summary>
		public abstract bool State{get;set;}
	}
}

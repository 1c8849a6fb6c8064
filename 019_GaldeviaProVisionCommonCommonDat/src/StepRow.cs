using System;
using System.Collections;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    Represent the merge step.
	/// </summary>
	public abstract class StepRow
	{

		/// <summary>
		///    Get the collection of StepParameter within this step.
		/// </summary>
		public abstract ArrayList StepParameters{get;}

		/// <summary>
		///    Get the topic row this step resides in.
		/// </summary>
		public abstract TopicRow TopicRow{get;}

		/// <summary>
		///    The step name.
		/// </summary>
		public abstract string Step{get;}

		/// <summary>
		///    The topic name this step belongs to.
		/// </summary>
		public abstract string Topic{get;}

		/// <summary>
		///   Get if this step is automated?
		/// </summary>
		public abstract bool Automated{get;}

		/// <summary>
		///    Get the action to be taken when this step is executed.
		/// </summary>
		public abstract string Action{get;}

		/// <summary>
		///    Check if the action for this step is specified.
		/// </summary>
		/// <returns>True if not specified.</returns>
		public abstract bool IsActionNull();

		/// <summary>
		///    Get/set the state of this step.
		/// </summary>
		/// <returns></returns>
		public abstract bool State{get;set;}

		/// <summary>
		///    Get list of supported/unsupported platform.
		/// </summary>
		public abstract string SourcePlatforms{get;}

		/// <summary>
		///    Check if the platform is supported for this step.
		/// </summary>
		/// <param name="platform">The platform type to check.</param>
		/// <returns>True if supported.</returns>
		public abstract bool IsPlatformSupported(string platform);
	}
}

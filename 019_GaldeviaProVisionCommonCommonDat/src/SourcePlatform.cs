namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    This class captures the information on what is not supported for the given platform.
	/// </summary>
	public abstract class SourcePlatform
	{
		/// <summary>
		///   The platform name.
		/// </summary>
		public abstract string Platform{get;}

		/// <summary>
		///    Specifies the separation pad for numbering fields. Not necessary for all platforms.
		/// </summary>
		public abstract string SplitPadding{get;}

		/// <summary>
		///   Check if the SplitPadding is not specified.
		/// </summary>
		/// <returns>True if not specified.</returns>
		public abstract bool IsSplitPaddingNull();
	}
}

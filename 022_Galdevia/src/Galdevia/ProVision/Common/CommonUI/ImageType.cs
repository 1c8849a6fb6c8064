namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// The image a node of the ProVision project tree shows (WindowHelper.PopulateTreeView), which
	/// tells its kind.
	/// </summary>
	public enum ImageType
	{
		Configuration = WindowHelper.CONFIG_IMAGE
	}
}

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// Image indices of the switch and configuration nodes of the ProVision project tree.
	/// </summary>
	public enum TreeImage
	{
		Switch = WindowHelper.SWITCH_IMAGE,
		Configuration = WindowHelper.CONFIG_IMAGE
	}
}

namespace Galdevia.ProVision.Common.CommonUI.Properties
{
	/// <summary>
	/// The library's resources (Resources.resx).
	/// </summary>
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("Galdevia.ProVision.Common.CommonUI.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Drawing.Bitmap warning
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("warning"); }
		}
	}
}

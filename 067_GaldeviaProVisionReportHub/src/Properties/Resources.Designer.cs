namespace Galdevia.ProVision.ReportHub.Properties
{
	/// <summary>
	/// The program's resources (Resources.resx).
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
					resourceMan = new global::System.Resources.ResourceManager("Galdevia.ProVision.ReportHub.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Drawing.Bitmap Cogs
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Cogs"); }
		}
	}
}

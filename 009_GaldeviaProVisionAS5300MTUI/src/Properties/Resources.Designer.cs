namespace Galdevia.ProVision.AS5300MT.UI.Properties
{
	/// <summary>
	/// The tool's resources (Resources.resx): the log severity icons and the busy animation.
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
					resourceMan = new global::System.Resources.ResourceManager("Galdevia.ProVision.AS5300MT.UI.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Drawing.Bitmap Info16
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Info16"); }
		}

		internal static global::System.Drawing.Bitmap Warning16
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Warning16"); }
		}

		internal static global::System.Drawing.Bitmap Error16
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Error16"); }
		}

		internal static global::System.Drawing.Bitmap Cogs
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Cogs"); }
		}
	}
}

namespace Galdevia.ProVision.SMT.UI.Properties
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
					resourceMan = new global::System.Resources.ResourceManager("Galdevia.ProVision.SMT.UI.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Drawing.Bitmap smt_icon
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("smt_icon"); }
		}

		internal static global::System.Drawing.Bitmap Delete
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Delete"); }
		}

		/// <summary>
		/// Marks a switch whose mappings passed their checks (NewOldMappingForm).
		/// </summary>
		internal static global::System.Drawing.Bitmap tick
		{
			get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("tick"); }
		}
	}
}

namespace Galdevia.ProVision.XMLDataImporter.Properties
{
    /// <summary>
    /// The program's resources (Resources.resx): the log's severity icons.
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
                    resourceMan = new global::System.Resources.ResourceManager("Galdevia.ProVision.XMLDataImporter.Properties.Resources", typeof(Resources).Assembly);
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
    }
}

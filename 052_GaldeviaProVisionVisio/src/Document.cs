namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768079(v=office.15).aspx">Document MSDN</a>
    /// </summary>
    public class Document : COMObject
    {
        /// <summary>
        /// Visio extension .vsd
        /// </summary>
        public const string VISIO_EXT = ".vsd";

        /// <summary>
        /// Visio XML extension .vdx, saved with SaveAs
        /// </summary>
        public const string XML_EXT_VDX = ".vdx";

        /// <summary>
        /// Visio XML extension .vsdx, saved with SaveAs
        /// </summary>
        public const string XML_EXT_VSDX = ".vsdx";

        /// <summary>
        /// Pages in Document
        /// </summary>
        public Pages Pages
        {
            // A new wrapper is created on every access, so two reads return separate objects over
            // the same collection.
            get { return new Pages(this.GetProperty("Pages")); }
        }

        /// <summary>
        /// Masters in Document
        /// </summary>
        public Masters Masters
        {
            get { return new Masters(this.GetProperty("Masters")); }
        }

        /// <summary>
        /// Toggles if document is saved
        /// </summary>
        public bool Saved
        {
            // The cast throws if the automation call returns anything but a boxed bool.
            get { return (bool)this.GetProperty("Saved"); }
            set { this.SetProperty("Saved", value); }
        }

        internal Document(object document) : base(document) { }

        /// <summary>
        /// Saves Document to filename
        /// </summary>
        /// <param name="filename">Visio File to save as.</param>
        public void SaveAs(string filename)
        {
            // The file format follows the extension of filename, as listed in the constants above.
            this.InvokeMethod("SaveAs", filename);
        }

        /// <summary>
        /// Closes and finalizes document
        /// </summary>
        public void Close()
        {
            this.InvokeMethod("Close");
        }
    }
}

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768761(v=office.15).aspx">Documents MSDN</a>
    /// </summary>
    public class Documents : COMObject
    {
        public short Count
        {
            // Unlike Shapes.Count, this count is unboxed as a short. A boxed Int32 would throw
            // here.
            get { return (short)this.GetProperty("Count"); }
        }

        internal Documents(object documents) : base(documents) { }

        /// <summary>
        /// Creates Visio document from template file
        /// </summary>
        /// <param name="fileName">template file to open</param>
        /// <returns>New Visio document based on template file</returns>
        public Document Add(string fileName)
        {
            // The file name is wrapped in an explicit array, which the params argument would
            // otherwise build.
            return new Document(this.InvokeMethod("Add", new object[] { fileName }));
        }

        /// <summary>
        /// Open a Visio document file
        /// </summary>
        /// <param name="fileName">Visio document file to open</param>
        /// <returns>Visio document</returns>
        public Document Open(string fileName)
        {
            return new Document(this.InvokeMethod("Open", fileName));
        }


        /// <summary>
        /// Open a Visio document file with extended open arguments
        /// </summary>
        /// <param name="fileName">Document file to open</param>
        /// <param name="flags">OpenExFlags (Open as ReadOnly etc.)</param>
        /// <returns>Visio document</returns>
        public Document OpenEx(string fileName, VisOpenSaveArgs flags)
        {
            // The enum is passed boxed as an enum value. The COM binder must coerce it to the
            // integer the method expects.
            return new Document(this.InvokeMethod("OpenEx", fileName, flags));
        }
    }
}

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768238(v=office.15).aspx">Characters MSDN</a>
    /// </summary>
    public class Characters : COMObject
    {

        /// <summary>
        /// The text in the character scope
        /// </summary>
        public object Text
        {
            // The value is returned untyped, so callers must cast it themselves.
            get { return this.GetProperty("Text"); }
            set { this.SetProperty("Text", value); }
        }

        internal Characters(object characters) : base(characters) { }

    }
}

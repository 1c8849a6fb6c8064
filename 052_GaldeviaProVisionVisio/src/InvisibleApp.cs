using System;

namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff765553(v=office.15).aspx">Application MSDN</a>
    /// </summary>
    public class InvisibleApp : COMObject
    {
        /// <summary>
        /// Visio version of invisible application
        /// </summary>
        public string Version {
            get
            {
                // The current culture's decimal separator is replaced with ".", so a version such
                // as "15,0" becomes "15.0" whatever the locale.
                string ausVersion = this.GetProperty("Version").ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
                return ausVersion;
            }
        }
        
        /// <summary>
        /// Toggles if application is visible to user
        /// </summary>
        public bool Visible
        {
            get { return (bool)this.GetProperty("Visible"); }
            set { this.SetProperty("Visible", value); }
        }

        /// <summary>
        /// Optimizes performance when 0, when 1 (default) certain processes is done
        /// </summary>
        public short DeferRecalc
        {
            // The unboxing cast requires the property to come back as a short.
            get { return (short)this.GetProperty("DeferRecalc"); }
            set { this.SetProperty("DeferRecalc", value); }
        }

        /// <summary>
        /// All Visio document opened by application
        /// </summary>
        public Documents Documents {
            get { return new Documents(this.GetProperty("Documents")); }
        }

        /// <summary>
        /// Active document, opened document
        /// </summary>
        /// <remarks>
        /// Document is null if none exists
        /// </remarks>
        public Document ActiveDocument {
            get {
                object activeDocument = this.GetProperty("ActiveDocument");

                // Null is returned rather than a wrapper, because the COMObject constructor
                // rejects null.
                if (activeDocument == null) { return null; }
                else { return new Document(activeDocument); }
            }
        }

        /// <summary>
        /// Active window where the visio document resides (if visible)
        /// </summary>
        public Window ActiveWindow {
            get {
                // The same null guard as ActiveDocument. A null result means there is no window,
                // for example while the application is invisible.
                object ActiveWindow = this.GetProperty("ActiveWindow");

                if (ActiveWindow == null) { return null; }
                else { return new Window(ActiveWindow); }
            }
        }
        
        /// <summary>
        /// Creates an invisible Visio application
        /// </summary>
        public InvisibleApp() : base("Visio.InvisibleApp") { } //Creates new instance of visio application


        /// <summary>
        /// Quits (Closes) application
        /// </summary>
        public void Quit()
        {
            InvokeMethod("Quit");
        }
    }
}

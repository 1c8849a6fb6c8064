/*
 * Wraps a window object, switching its page, changing its zoom and scrolling its view through
 * late-bound calls inherited from COMObject.
 */
namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768791(v=office.15).aspx">Window MSDN</a>
    /// </summary>
    public class Window : COMObject
    {
        public Page Page{
            get { return new Page(this.GetProperty("Page")); }
            // Passes the unwrapped object rather than the wrapper; a null value throws here.
            set { this.SetProperty("Page", value.COMInstance); }
        }

        public double Zoom {
            get { return (double)this.GetProperty("Zoom"); } 
            set { this.SetProperty("Zoom", value); }
        }

        internal Window(object window) : base(window) { }

        public void ScrollViewTo(double x, double y)
        {
            this.InvokeMethod("ScrollViewTo", x, y);
        }
    }
}

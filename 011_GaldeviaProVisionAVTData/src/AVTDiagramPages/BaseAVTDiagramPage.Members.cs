using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.AVT.Data.AVTDiagramPages
{
    abstract partial class BaseAVTDiagramPage<T>
    {
        /// <summary>
        /// Draws the page's own shapes; OnDraw frames them with the panels afterwards.
        /// </summary>
        protected abstract void DrawPageItems();

        protected override void DisplayPanelData(Shape shape, int index)
        {
            bool hasLabel = !string.IsNullOrEmpty(shape.Data1);
            base.DisplayPanelData(shape, index);

            // The top panel's text is replaced by a page title, discarding the substituted line
            // unless the page name already holds "Network View". The base clears Data1 once it
            // has written the text.
            if (hasLabel && shape.Data1 == null && shape.Name == MASTER_TOP_PANEL)
            {
                string page_Name;
                if (mPage.Name.Contains("LHNR")) // if LHNR overlay top panel data name.
                {
                    // Takes the part after the first underscore; a page name with "LHNR" but no
                    // underscore throws IndexOutOfRangeException.
                    page_Name = "LHNR List for - " + mPage.Name.Split('_')[1];
                }
                else if (!mPage.Name.Contains("Network View"))
                {
                    page_Name = "Network View_" + mPage.Name;
                }
                else
                {
                    page_Name = "Network View_" + shape.Text;
                }
                shape.Text = page_Name;
            }
        }
    }
}

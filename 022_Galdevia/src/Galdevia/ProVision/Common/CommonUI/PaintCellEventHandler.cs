using System;

namespace Galdevia.ProVision.Common.CommonUI
{
    #region EventHandler
    /// <summary>
    /// Represents the method that will handle a cell paint event.
    /// </summary>
    public delegate void PaintCellEventHandler(object sender, PaintCellEventArgs e);
    #endregion
}

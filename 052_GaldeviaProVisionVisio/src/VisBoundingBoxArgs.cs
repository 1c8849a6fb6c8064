namespace Galdevia.ProVision.Visio
{
    /// <summary>
    /// <a href="http://msdn.microsoft.com/en-us/library/office/ff768187(v=office.15).aspx">MSDN</a>
    /// </summary>
    public enum VisBoundingBoxArgs : short {
        /// <summary>
        /// Include only the object's width and height and angle. The origin is at the lower left corner.
        /// </summary>
        visBBoxUprightWH = 1,
        /// <summary>
        /// Leave angle away. Text object is text block size.
        /// </summary>
        visBBoxUprightText = 2,
        /// <summary>
        /// Right = 22.127, Top = 5, Left = 5, Bottom = 8.064
        /// </summary>
        visBBoxExtents = 4,
        /// <summary>
        /// Right = 17.999, Top = 19.999, Left = 5.001, Bottom = 7.999
        /// </summary>
        visBBoxIncludeHidden = 16,
        /// <summary>
        /// Right = 13.124, Top = 18.379, Left = 6.401, Bottom = 9.531
        /// </summary>
        visBBoxIgnoreVisible = 32,
        /// <summary>
        /// Right = 15.607, Top = 19.999, Left = 5.001, Bottom = 8.064
        /// </summary>
        visBBoxIncludeGuides = 4096,
        /// <summary>
        /// Right = 13.124, Top = 18.379, Left = 6.401, Bottom = 9.531
        /// </summary>
        visBBoxDrawingCoords = 8192,
        /// <summary>
        /// Excludes hidden objects, objects on invisible layers, and objects whose NoObjHandles
        /// Shape Data row is equal to True.
        /// </summary>
        visBBoxNoNonPrint = 16384
    }
}

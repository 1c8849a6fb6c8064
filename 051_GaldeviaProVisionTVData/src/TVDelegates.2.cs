namespace Galdevia.ProVision.TV.Data
{
	/// <summary>
	/// This draws one diagram page with the given drawer.
	/// </summary>
	internal delegate void DrawDiagramPage( TVDiagramDrawer tvDiagramDrawer );
}

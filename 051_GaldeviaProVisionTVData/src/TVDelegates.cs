/*
 * Declares three delegate signatures: one for showing a message box, one for logging a finding
 * about a machine with a severity, and one for drawing a diagram page from a drawer.
 */
using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.TV.Data
{
	public delegate void MessageBoxCallback( String message,
		String caption, MessageBoxButtons messageBoxButtons,
		MessageBoxIcon messageBoxIcon );

	public delegate void LogAnalysisCallback( Severity severity, String machine, String description );

	internal delegate void DrawDiagramPage( TVDiagramDrawer tvDiagramDrawer );
}

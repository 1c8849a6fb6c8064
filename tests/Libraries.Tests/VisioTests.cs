/*
 * Builds a drawing through the InvisibleApp object model: two Box masters are dropped and
 * labelled, and a dynamic connector is glued from A's right to B's left. The drawing is saved as
 * VDX and the application quits. The file is then read back as XML to check shape names, texts and
 * Connect entries.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galdevia.ProVision.Visio;
using Xunit;

namespace Libraries.Tests
{
	public class VisioTests
	{
		// Through 052 to the Visio stand-in: two boxes joined by a connector land in the saved drawing.
		[Fact]
		public void DrawingSavedWithShapesTextAndConnection()
		{
			var visio = new InvisibleApp();
			Document drawing = visio.Documents.Add("Basic.vst");
			Document stencil = visio.Documents.OpenEx("Basic.vss", VisOpenSaveArgs.visOpenDocked);
			// Pages is indexed from 1.
			Page page = drawing.Pages[1];
			Shape a = page.Drop(stencil.Masters["Box"], 1, 2);
			a.Text = "A";
			// A second drop of the same master is named Box.2, as the saved names assert.
			Shape b = page.Drop(stencil.Masters["Box"], 4, 2);
			b.Text = "B";
			Shape line = page.Drop(stencil.Masters["Dynamic connector"], 0, 0);
			line.BeginX.GlueToRight(a);
			line.EndX.GlueToLeft(b);
			// The Guid keeps the file name unique; XML_EXT_VDX supplies the extension.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Document.XML_EXT_VDX);
			try
			{
				drawing.SaveAs(file);
				visio.Quit();

				XElement saved = XDocument.Load(file).Root.Element("Pages").Element("Page");
				var shapes = saved.Element("Shapes").Elements("Shape").ToList();
				Assert.Equal(new[] { "Box", "Box.2", "Dynamic connector" }, shapes.Select(s => (string)s.Attribute("Name")));
				// The connector has no Text element, and casting a missing element to string gives
				// null.
				Assert.Equal(new[] { "A", "B", null }, shapes.Select(s => (string)s.Element("Text")));
				Assert.Equal(4.0, b.X);
				// Each Connect is rendered as its FromCell and ToSheet joined by a greater-than
				// sign.
				var connects = saved.Element("Connects").Elements("Connect").Select(c => c.Attribute("FromCell").Value + ">" + c.Attribute("ToSheet").Value);
				// One entry for each glued end: BeginX goes to sheet 1 and EndX to sheet 2,
				// matching the drop order of the two boxes.
				Assert.Equal(new[] { "BeginX>1", "EndX>2" }, connects);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}

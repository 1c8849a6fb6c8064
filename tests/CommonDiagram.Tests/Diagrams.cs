using System;
using System.IO;
using System.Xml.Linq;
using PVN;
using Xunit;

namespace ProVision.Tests
{
	// Shared by the diagram tools' tests: a config's form written with the PVN stand-in, and the
	// drawing that Visio (the stand-in) shows.
	public static class Diagrams
	{
		// Writes the form file, one record per FID/value list.
		public static void WriteForm(string file, params object[][] records)
		{
			Table table = new TableClass();
			Assert.True(table.Open(Path.GetFileNameWithoutExtension(file), file));
			foreach (object[] fields in records)
			{
				TableRecord record = new TableRecordClass();
				for (int i = 0; i < fields.Length; i += 2)
				{
					record.Set((int)fields[i], (string)fields[i + 1]);
				}
				table.Append(record);
			}
			table.Close();
		}

		// Runs job with the console captured; the drawing Visio (the stand-in) shows is what it printed.
		public static XElement Shown(Action job)
		{
			var shown = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(shown);
			try
			{
				job();
			}
			finally
			{
				Console.SetOut(console);
			}
			return shown.ToString().Trim().Length == 0 ? null : XDocument.Parse(shown.ToString()).Root;
		}
	}
}

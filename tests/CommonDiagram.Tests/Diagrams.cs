using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galdevia.ProVision.Common.CommonDiagramData;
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

		// The FID of a column of the CM tables (076's rule), of array entry i.
		public static int F(DataTable table, string column, int entry = 0)
		{
			return (int)table.Columns[column].ExtendedProperties[CMTables.FID] + entry;
		}

		public static string[] Rows(DataTable table)
		{
			return table.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray();
		}

		// The shapes of a drawing's page dropped from the master.
		public static IEnumerable<XElement> Shapes(XElement page, string master)
		{
			return page.Element("Shapes").Elements("Shape").Where(s => (string)s.Attribute("Master") == master);
		}

		public static IEnumerable<string> Texts(XElement page, string master)
		{
			return Shapes(page, master).Select(s => (string)s.Element("Text"));
		}
	}
}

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
	// Shared by the diagram tools' tests: a config's form written with the PVN stand-in, the
	// drawing that Visio (the stand-in) shows, and a form's own fields and handlers.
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

		// Writes the form file of the table (076's CM tables and the like), one record per FID/value list.
		public static void WriteForm(string config, DataTable form, params object[][] records)
		{
			WriteForm(Path.Combine(config, form.ExtendedProperties[CMTableSet.FORM] + ".tbl"), records);
		}

		// The FID of a column of such a table (076's rule), of array entry i.
		public static int Fid(DataTable table, string column, int entry = 0)
		{
			return (int)table.Columns[column].ExtendedProperties[CMTableSet.FID] + entry;
		}

		// A record's FID/value list from column names and values.
		public static object[] Fields(DataTable table, params string[] namesAndValues)
		{
			var fields = new List<object>();
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				fields.Add(Fid(table, namesAndValues[i]));
				fields.Add(namesAndValues[i + 1]);
			}
			return fields.ToArray();
		}

		// Writes the form of a CM table (076 CMTables) into the config, a record per list of column names and
		// values; a column's field is its FID.
		public static void WriteForm(string config, DataTable form, params string[][] records)
		{
			WriteForm(Path.Combine(config, form.ExtendedProperties[CMTables.FORM] + ".tbl"), records.Select(record =>
				record.Select((value, i) => i % 2 == 0 ? form.Columns[value].ExtendedProperties[CMTables.FID] : (object)value).ToArray()).ToArray());
		}

		// The config Lab.prj/Sw1.swi/Cfg1.cfg under projects, of a switch of that type.
		public static string Config(string projects, string type)
		{
			string config = Path.Combine(projects, "Lab.prj", "Sw1.swi", "Cfg1.cfg");
			Directory.CreateDirectory(config);
			File.WriteAllText(Path.Combine(projects, "Lab.prj", "Sw1.swi", "Sw1.swi.hid"), "Type=" + type + "\n");
			return config;
		}

		// The flows glued between a page's shapes: each connector's master with the texts of the shapes its begin
		// and end are glued to.
		public static string[] Flows(XElement page)
		{
			return page.Element("Connects").Elements("Connect").Select(c => (string)c.Attribute("FromSheet")).Distinct()
				.Select(id => Flow(page, page.Element("Shapes").Elements("Shape").Single(s => (string)s.Attribute("ID") == id))).ToArray();
		}

		public static string Flow(XElement page, XElement connector)
		{
			var glued = page.Element("Connects").Elements("Connect").Where(c => (string)c.Attribute("FromSheet") == (string)connector.Attribute("ID"))
				.OrderBy(c => (string)c.Attribute("FromCell")).Select(c => (string)page.Element("Shapes").Elements("Shape")
					.Single(s => (string)s.Attribute("ID") == (string)c.Attribute("ToSheet")).Element("Text"));
			return (string)connector.Attribute("Master") + " " + string.Join(" > ", glued);
		}

		// The formula of a shape's (or a page's) cell, or null.
		public static string Cell(XElement shape, string name)
		{
			return (string)shape.Elements("Cell").SingleOrDefault(c => (string)c.Attribute("N") == name)?.Attribute("F");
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

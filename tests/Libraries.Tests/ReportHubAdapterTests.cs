/*
 * Fills a temporary folder with two report definition files and checks what ReportHubAdapter
 * merges from them: report names, each report's tables, the template file and a table's sort type,
 * with no parsing errors.
 */
using System.IO;
using Galdevia.ProVision.ReportHub.Data;
using Xunit;

namespace Libraries.Tests
{
	public class ReportHubAdapterTests
	{
		// Every report definition file of the folder is merged; the ACOMT report is left out without its licence.
		[Fact]
		public void LoadsReportDefinitionsOfFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			try
			{
				File.WriteAllText(Path.Combine(dir, "Stations.xml"),
					"<Reports><Report><Name>Stations</Name><Description>All stations</Description><TemplateFile>Stations.xls</TemplateFile></Report>" +
					"<Table><ReportName>Stations</ReportName><Name>station</Name><SortType>Numeric</SortType></Table></Reports>");
				// Its report, named ACOMT Users, is the one the Reports assertion expects to be
				// absent with false passed to the adapter.
				File.WriteAllText(Path.Combine(dir, "ACOMT Users Helper Report.xml"),
					"<Reports><Report><Name>ACOMT Users</Name><Description>Users</Description><TemplateFile>Users.xls</TemplateFile></Report></Reports>");

				// Built only after both files are written, since the queries below expect their
				// content.
				ReportHubAdapter adapter = new ReportHubAdapter(dir, false);

				Assert.Equal(new[] { "Stations" }, adapter.Reports());
				// Tables are tied to a report through their ReportName element, here Stations.
				Assert.Equal(new[] { "station" }, adapter.Tables("Stations"));
				Assert.Equal("Stations.xls", adapter.GetTemplate("Stations"));
				Assert.Equal("Numeric", adapter.GetSortType("Stations", "station"));
				// A load with no errors reports null, not an empty result.
				Assert.Null(adapter.GetParsingErrors());
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}

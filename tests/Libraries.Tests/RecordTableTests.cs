/*
 * Round-trips records through a RecordTable file: two appends, a reopen that reads them in order,
 * then a removal of the first record that a further reopen must reflect.
 */
using System.Collections.Generic;
using System.IO;
using Galdevia.ProVision.PvnData;
using Xunit;

namespace Libraries.Tests
{
	public class RecordTableTests
	{
		// Records appended to a new table file read back after reopening; a removed one is skipped.
		[Fact]
		public void AppendReadBackAndRemove()
		{
			string file = Path.GetTempFileName();
			// GetTempFileName creates an empty file; deleting it leaves a free path, so Open
			// starts a new table.
			File.Delete(file);
			try
			{
				var table = new RecordTable(file);
				Assert.True(table.Open());
				table.Append(new Dictionary<int, string> { { 1, "first " }, { 2, "a" } });
				table.Append(new Dictionary<int, string> { { 1, "second" } });
				table.Close();

				Assert.True(table.Open());
				var record = new Dictionary<int, string>();
				table.Read(record);
				// Field 1 was appended as "first " and reads back as "first", so trailing spaces
				// do not survive the round trip.
				Assert.Equal(new Dictionary<int, string> { { 1, "first" }, { 2, "a" } }, record);
				// The same dictionary is reused; the second record set only field 1, so only that
				// key is checked.
				table.Read(record);
				Assert.Equal("second", record[1]);
				Assert.True(table.Eof());

				// First moves back to the first record, so Remove acts on it.
				table.First();
				table.Remove();
				table.Close();

				Assert.True(table.Open());
				Assert.Equal(1, table.RecordCount());
				table.Read(record);
				Assert.Equal("second", record[1]);
				table.Close();
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}

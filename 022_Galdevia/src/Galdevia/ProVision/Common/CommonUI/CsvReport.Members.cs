namespace Galdevia.ProVision.Common.CommonUI
{
	public partial class CsvReport
	{
		/// <summary>
		/// Called once the CSV file is written. It stays where it was written (the report file
		/// path); tools that keep reports elsewhere copy it there.
		/// </summary>
		protected virtual void Save()
		{
		}
	}
}

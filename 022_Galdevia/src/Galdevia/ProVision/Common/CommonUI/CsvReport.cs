using System;
using System.IO;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// A class to represent a CSV report. This class automatically writes a CSV for the user.
	/// </summary>
	public partial class CsvReport : BaseExcelReport
	{
		protected StreamWriter m_File;

		/// <summary>
		/// Constructor to initialize the report
		/// </summary>
		/// <param name="reportName">The name of the report</param>
		public CsvReport(String reportName)
			: base(reportName)
		{
		}

		/// <summary>
		/// This is called to initialize a "workbook"
		/// </summary>
		/// <returns>True if the report was initialized correctly</returns>
		protected override bool InitializeExcel()
		{
			//Create the temp file to use
			try
			{
				String sTempFile = GetTempFile();
				if (sTempFile == null) return false; //Could not get the file

				// GetTempFile has already deleted or skipped existing files, so an existing path
				// here means it could not be cleared.
				if (File.Exists(sTempFile)) return false; //Attempting to replace an existing file
				//Set the file to open and write to
				m_File = new StreamWriter(sTempFile);
				m_reportFilePath = sTempFile;
			}
			catch (Exception e)
			{
				//Tell the user about it, and abort returning false
				MessageBox.Show(String.Format("The following error occurred whilst opening report file: {0}", e.Message));
				return false;
			}

			return true;
		}

		protected override void SetPropertyOnExit()
		{
		}

		protected override void Convert()
		{
		}

		protected override void Cleanup()
		{
			// Failures while removing old temp files are ignored so they cannot fail a finished
			// report.
			try
			{
				//Cleanup old temp files
				CleanTemp();
			}
			catch (Exception) { }
		}

		/// <summary>
		/// This method gets the temporary file to write to.
		/// </summary>
		/// <returns>The file path to the temporary file. Null if failure.</returns>
		protected override String GetTempFile()
		{
			String sTempFileName = null;
			try
			{
				// Path.GetFileName drops any folder part of the report name, so the file always
				// lands in the temp subdirectory.
				String sTempDir = Path.Combine(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY), Path.GetFileName(m_reportName) + ".txt");
				sTempFileName = sTempDir;
				Directory.CreateDirectory(Path.GetDirectoryName(sTempDir));

				//Find an unused filename
				int iFailCnt = 2;
				// An existing file is deleted and reused if possible; only when the delete throws
				// does the loop move on to a numbered name.
				while (File.Exists(sTempFileName))
				{
					try
					{
						File.Delete(sTempFileName);
						break;
					}
					catch
					{
					}

					// A locked file gets a numbered name in the same folder, e.g. "Sales.txt"
					// becomes "Sales 2.txt", then "Sales 3.txt", until a name is free or
					// deletable.
					sTempFileName = Path.GetDirectoryName(sTempDir) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(sTempDir) + " " + System.Convert.ToString(iFailCnt) + Path.GetExtension(sTempDir);
					++iFailCnt;
				}
			}
			catch (Exception e)
			{
				Log.Instance().LogEvent(Severity.Error, true, "Failed to open file '{0}'! {1}", sTempFileName, e.Message);
				return null;
			}

			return sTempFileName;
		}


		/// <summary>
		/// This method closes the report file and saves it.
		/// </summary>
		/// <param name="iColumnCnt">The number of columns the data array holds</param>
		/// <returns>True if the report was created correctly</returns>
		protected override bool ConfigureSpreadsheet(int iColumnCnt)
		{
			// save the data to the file
			m_File.Close();

			// The writer is closed before Save so all buffered text is on disk.
			Save();

			return true;
		}

		/// <summary>
		/// This method populates the actual spreadsheet.
		/// </summary>
		/// <param name="iColumnCnt">The number of columns the data array holds</param>
		/// <param name="saRet">The data to put in the spreadsheet</param>
		/// <returns>True if the report was created correctly</returns>
		protected override bool PopulateSpreadsheet(int iColumnCnt, String[,] saRet)
		{
			for (int i = 0; i < m_rowCount; i++)
			{
				for (int j = 0; j < iColumnCnt; j++)
				{
					// Every cell is quoted, so a null or empty cell is written as "".
					m_File.Write('"');
					string cell = saRet[i, j];
					if (!String.IsNullOrEmpty(cell))
					{
						// use "" in csv files to imitate "
						cell = cell.Replace("\"", "\"\"");
						m_File.Write(cell);
					}
					m_File.Write('"');

					// Don't output the comma after the last field
					if (j + 1 < iColumnCnt)
					{
						m_File.Write(',');
					}
				}
				// Rows end with a bare line feed, not CR LF.
				m_File.Write('\n');
			}
			return true;
		}
	}
}

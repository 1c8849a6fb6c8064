/*
 * Builds a spreadsheet report of station buttons grouped by display. The constructor loads button
 * definitions and special features and stops with an exception if the button definitions have
 * parsing errors. DisplayData loads the station table and an optional alias station table, turns
 * station display types into worksheet names through the buttons adapter, and writes the details
 * sheet. It then fills one worksheet per display name, checking for cancellation before each step
 * and reporting progress to the background worker. Tables kept in a shared dictionary are closed
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galdevia.ProVision.ReportHub.Model;
using Galdevia.ProVision.ReportHub.Data;
using System.IO;
using System.Threading;

namespace Galdevia.ProVision.ReportHub
{
    public class ButtonsReportRunner : ReportRunner
    {
        //---------------------------------------------------------------------------
        public ButtonsReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
            : base(detailsData, config, adapter)
        {
            // Button definitions are read from the ReportHub subfolder of the data path, while
            // special features are read from the data path itself.
            string path = Path.Combine(Config.DataPath, "ReportHub");

            //
            // Buttons data file
            //
            ButtonsAdapter.Instance().Load(path);

            //
            // Special Features file
            FeaturesAdapter.Instance().Load(Config.DataPath);

            // The adapter collects parsing errors during Load, so any non-empty result stops
            // construction before a runner exists with incomplete button definitions.
            string errors = ButtonsAdapter.Instance().GetParsingErrors();
            if (!String.IsNullOrEmpty(errors))
            {
                //
                // Error found processing the station buttons data file
                //
                string message = String.Format("Error loading station button definitions {0}", errors); 
                throw new System.Exception(message);
            }
        }

        /// <summary>Creates and returns the object of type "ButtonsReport" that will be used in GenerateOutput method.</summary>
        public override BaseReport GetExcelReport()
        {
            // Uses the details data handed to the base constructor.
            return new ButtonsReport(m_detailsData);
        }

        /// <summary>
        /// Progress moves through fixed points: 18 after the station table, 20 after the alias
        /// table, and 22 after the details sheet. The worksheet loop then advances it toward 81.
        /// </summary>
        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            // Tables are keyed by name so that the closing loop at the end of the method can close
            // each one that loaded.
            Dictionary<string, PvnTable> tables = new Dictionary<string, PvnTable>();

            StationTable stationTable = null;
            string errorString = null;

            if (worker.CancellationPending == false)
            {            
                // Fetch the Station data.                    
                String table_name = "station";
                rep.SetLabel(String.Format("Loading \"{0}\" table ...", table_name));

                // Station Table
                stationTable = new StationTable(m_sConfig);
                stationTable.LoadData(GetSortType(table_name), GetSortFID(table_name));
                if (stationTable.RecordCount == 0)
                {
                    // The table is not in the dictionary yet, so it has to be closed here before
                    // throwing.
                    stationTable.Close();  // Nothing else to do but close the table
                    throw new System.Exception("Station table is empty.");
                }
                else
                {
                    tables.Add(table_name, stationTable);
                }

                worker.ReportProgress(18);
            }

            // Stays empty when the alias table is missing or fails to load, and station lookups
            // then run without aliases.
            Dictionary<string, string> aliasDictionary = new Dictionary<string, string>();
            if (worker.CancellationPending == false)
            {
                // Fetch the Alias Station data.
                String table_name = "alias station";
                rep.SetLabel(String.Format("Loading \"{0}\" table ...", table_name));

                DirectoryInfo directoryInfo = new DirectoryInfo(m_sConfig);
                // Looks for the file "alias station.tbl" in the config directory.
                if (directoryInfo.GetFiles(Path.GetFileName(table_name + ".tbl")).Length != 0)
                {
                    AliasStationTable aliasStationTable = new AliasStationTable(m_sConfig);
                    // A load failure is not fatal. The message is recorded for the details sheet,
                    // and the three-second pause keeps the label readable.
                    try
                    {
                        aliasStationTable.LoadData(GetSortType(table_name), GetSortFID(table_name));
                        aliasStationTable.GetAliases(aliasDictionary);
                        tables.Add(table_name, aliasStationTable);
                    }
                    catch (Exception)
                    {
                        rep.SetLabel(String.Format("Cannot open \"{0}\" table. Check if open by ProVision or another application.", table_name));
                        errorString = String.Format("Could not open \"{0}\" table.", table_name);
                        Thread.Sleep(3000);
                    }
                }
                else
                {
                    rep.SetLabel(String.Format("\"{0}\" table does not exist in the target config.", table_name));
                    errorString = String.Format("\"{0}\" table does not exist in the target config.", table_name);
                    Thread.Sleep(3000);
                }
                worker.ReportProgress(20);
            }

            List<string> displayList = new List<string>();
            if (worker.CancellationPending == false)
            {
                // Extract the button definition from station table
                List<string> stationDisplayTypesList = new List<string>();

                // Station Data
                stationTable.GetStationDisplayTypes(aliasDictionary, stationDisplayTypesList);
                // Several display types can map to one sheet name, so the deduplicated count
                // decides how many worksheets are created.
                displayList = GetWorkSheets(stationDisplayTypesList);

                // Add work sheets
                m_report.SetWorkSheets(displayList.Count);

                // Set Details tab
                m_report.OpenWorksheet(-1, "details");
                string[,] values = new string[1, 1];
                // With no error, an empty value goes to A20. Otherwise the error text goes to B20.
                if (String.IsNullOrEmpty(errorString))
                {
                    values[0, 0] = "";
                    m_report.PopulateSpreadsheet("details", "A20", 1, 1, values);
                }
                else
                {
                    values[0, 0] = errorString;
                    m_report.PopulateSpreadsheet("details", "B20", 1, 1, values);
                }
                SetDetails(rep, worker, 22);  // Add/Update Details Sheet
            }

            for (int i = 0; i < displayList.Count; i++)
            {
                if (worker.CancellationPending == false)
                {
                    string displayType = displayList[i];

                    // Create the string array that is equal to the size of Title line + stations in this category.
                    string[,] stations = null;  // passed by reference below
                    // SetButtonData sizes and fills these three values for the current display.
                    int num_cols = 0, num_rows = 0;  // passed by reference below

                    stationTable.SetButtonData(displayType, aliasDictionary, ref stations, ref num_cols, ref num_rows);                    

                    rep.SetLabel(String.Format("Adding {0} to report ...", displayType));
                    m_report.DisplayTable(i, displayType, num_cols, num_rows, stations);
                    // Integer division spreads the loop over 59 points. With 4 displays, i from 0
                    // to 3 gives 22, 36, 51 and 66.
                    worker.ReportProgress(22 + ((59 * (i)) / displayList.Count)); // total 22 + 59 = 81
                }
            } // foreach displayed_name

            // Close all station tables.
            foreach (var table in tables)
            {
                // Closes the station table and the alias table if it loaded. An alias table that
                // failed to load was never added, so it is not closed here.
                table.Value.Close(); 
            }
        }

        /// <summary>Converts a list of display type values to matching display worksheet names.</summary>
        /// <param name="listValues">List of display types.</param>
        /// <remarks>Display type values are not human-readable.</remarks>
        private List<string> GetWorkSheets(List<string> listValues)
        {
            var sheetNames = new List<string>();

            foreach (string displayType in listValues)
            {
                // Translates the raw display type code into the display that carries its readable
                // name.
                ButtonDisplay buttonDisplay = ButtonsAdapter.Instance().GetDisplayFromType(displayType);

                // Skipping names already present removes duplicates while keeping the order in
                // which names were first seen.
                if (!sheetNames.Contains(buttonDisplay.Name))
                    sheetNames.Add(buttonDisplay.Name);
            }

            return sheetNames;
        }
    }
}

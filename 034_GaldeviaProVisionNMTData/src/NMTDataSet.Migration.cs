/*
 * Moves the dataset's migration tables into target table files and SIP user tables.
 * CreatePvnCoveragePath rewrites remote point references, then writes one coverage path record per
 * CoveragePath row. CreatePvnTable builds station or station-detail records from the Set rows,
 * using the records in model.tbl as templates. While doing so it queues SIP user entries in the
 * PvnAsmSipUser singleton, then writes those entries to the target SIP tables. Both methods share
 * the NMTConfig.Instance settings (Replace mode, Target, mapping flags), the nortelSwitchConfig
 * counters and the system-ID fields. CompleteMigrationReport reads those counters afterwards to
 * fill the summary.
 */
namespace Galdevia.ProVision.NMT.Data
{
    using Galdevia.ProVision.Common.CommonDiagramData;
    using Galdevia.ProVision.Common.CommonModel;
    using PVN;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;

#pragma warning disable 1591

    public partial class NMTDataSet : DataSet
    {
        /// <summary>
        /// Rewrites point references, loads "coverage path.tbl" for modify, applies the Replace
        /// mode, appends records, saves the file and stores the count. For example, a
        /// CoverageRemote row with Number "5" and Index "2" turns every point cell equal to "5"
        /// into "r2".
        /// </summary>
        public void CreatePvnCoveragePath(string sConfig)
        {
            int iNumTables = 0;

            // Collects every CoveragePath column whose name contains "Point", such as Point1, so
            // each of them is checked for remote numbers.
            List<String> pointCols = (from x in CoveragePath.Columns.Cast<DataColumn>() select x.ColumnName).ToList().FindAll(delegate (string x)
            {
                return x.Contains("Point");
            });

            foreach (NMTDataSet.CoverageRemoteRow remRow in CoverageRemote)
            {
                foreach(string point in pointCols)
                { 
                    // The filter needs an exact string match, so only cells whose whole value
                    // equals the remote number are rewritten.
                    foreach (DataRow dRow in CoveragePath.Select(point + "='" + remRow.Number + "'"))
                    {
                        // A remote row with an empty or null Index leaves the matching cells
                        // holding the plain number.
                        if (!string.IsNullOrEmpty(remRow.Index))
                        {
                            dRow.SetField(point, "r" + remRow.Index);
                        }
                    }
                }
            }
            // Commits the rewritten point values and marks the rows unchanged before the rows are
            // copied into table records below.
            CoveragePath.AcceptChanges();

            string filename = Path.Combine(sConfig, "coverage path.tbl");
            // OpenForm returns null when the table cannot be opened, and the method then stops
            // without writing anything.
            List<NetTableRecord> tableRecs = OpenForm(filename, true/*for modify*/);
            if (tableRecs == null)
            {
                DoLog("Error", "Table coverage path cannot be opened.");
                return;
            }

            // ReplaceExisiting drops every loaded record, so the duplicate check below finds no
            // match and every CoveragePath row is added.
            if (tableRecs.Count > 0 && NMTConfig.Instance.Replace == NMTConfig.REPLACE.ReplaceExisiting)
            {
                tableRecs.Clear();
                DoLog("Warning", "All existing coverage path records have been removed.");
            }

            foreach (NMTDataSet.CoveragePathRow nmCov in CoveragePath)
            {
                NetTableRecord pvCovRec = new NetTableRecord();
                bool address_ok = true;
                // Iterates over a ToList copy, so removing a record from tableRecs inside the loop
                // does not break the enumeration.
                foreach (var myCovRec in tableRecs.ToList())
                {
                    if (myCovRec.Get(COV_NUM_FID).Equals(nmCov.Number))
                    {
                        // An existing path numbered "1" is always kept and the incoming one
                        // skipped, whatever the Replace mode.
                        if (nmCov.Number.Equals("1"))
                        {
                            address_ok = false; // skip the first one
                        }
                        else if (NMTConfig.Instance.Replace == NMTConfig.REPLACE.AddIfNotDefined)
                        {
                            DoLog("Warning", "Coverage path " + nmCov.Number + " not created as already present.");
                            address_ok = false; // skip 
                        }
                        else
                        {
                            DoLog("Warning", "Replaced existing coverage path " + nmCov.Number + " .");
                            tableRecs.Remove(myCovRec);
                        }
                    }
                }

                if (address_ok)
                {
                    pvCovRec.Set(COV_NUM_FID, nmCov.Number);
                    pvCovRec.Set(COV_NEXT_PATH_FID, nmCov.Link);
                    // Every path gets the same ring count, taken from the shared m_sRingNumber
                    // field.
                    pvCovRec.Set(COV_NUMBER_OF_RINGS_FID, m_sRingNumber);
                    // Each point value goes through ChangedExtension before it is stored,
                    // including the "r"-prefixed values written above.
                    pvCovRec.Set(COV_POINT1_FID, ChangedExtension(nmCov.Point1));
                    pvCovRec.Set(COV_POINT2_FID, ChangedExtension(nmCov.Point2));
                    pvCovRec.Set(COV_POINT3_FID, ChangedExtension(nmCov.Point3));
                    pvCovRec.Set(COV_POINT4_FID, ChangedExtension(nmCov.Point4));
                    pvCovRec.Set(COV_POINT5_FID, ChangedExtension(nmCov.Point5));
                    pvCovRec.Set(COV_POINT6_FID, ChangedExtension(nmCov.Point6));
                    // The comparison is an exact, case-sensitive match on "True"; any other value,
                    // "true" included, writes "n". One flag drives both the inside-call and
                    // outside-call fields.
                    if (nmCov.Busy.Equals("True"))
                    {
                        pvCovRec.Set(COV_BUSY_INSIDE_CALL_FID, "y");
                        pvCovRec.Set(COV_BUSY_OUTSIDE_CALL_FID, "y");
                    }
                    else
                    {
                        pvCovRec.Set(COV_BUSY_INSIDE_CALL_FID, "n");
                        pvCovRec.Set(COV_BUSY_OUTSIDE_CALL_FID, "n");
                    }
                    if (nmCov.SAC.Equals("True"))
                    {
                        pvCovRec.Set(COV_SAC_INSIDE_CALL_FID, "y");
                        // The same y/n value is also written to a second field, whose id is the
                        // SAC field id plus 0x0010000.
                        pvCovRec.Set(COV_SAC_INSIDE_CALL_FID+0x0010000, "y");
                    }
                    else
                    {
                        pvCovRec.Set(COV_SAC_INSIDE_CALL_FID, "n");
                        pvCovRec.Set(COV_SAC_INSIDE_CALL_FID + 0x0010000, "n");
                    }
                    if (nmCov.IntNoAnswer.Equals("True"))
                    {
                        pvCovRec.Set(COV_NOT_ANSWER_INSIDE_CALL_FID, "y");
                    }
                    else
                    {
                        pvCovRec.Set(COV_NOT_ANSWER_INSIDE_CALL_FID, "n");
                    }
                    if (nmCov.ExtNoAnswer.Equals("True"))
                    {
                        pvCovRec.Set(COV_NOT_ANSWER_OUTSIDE_CALL_FID, "y");
                    }
                    else
                    {
                        pvCovRec.Set(COV_NOT_ANSWER_OUTSIDE_CALL_FID, "n");
                    }
                    // Marks the record as not generated, the same as station records.
                    pvCovRec.Set(GENERATED_FID, "n");
                    tableRecs.Add(pvCovRec);

                    // Counts records added in this run; skipped duplicates are not counted.
                    iNumTables++; // Count migrated tables
                }
            }

            // The whole list is written back, including the retained existing records and the
            // newly appended ones.
            BaseDevice.SaveForm(tableRecs, filename);
            // Stores the count under "COVERAGE_PATH" so it appears in the final migration report.
            nortelSwitchConfig.SetMigratedTables("COVERAGE_PATH", iNumTables);
        }

        /// <summary>
        /// Opens the table read-only; per the inline note, that mode also works for
        /// multi-controller tables.
        /// </summary>
        public List<NetTableRecord> GetTblRecs(string sTablePath)
        {
            return OpenForm(sTablePath, false/*not opening for writing so works for multicontroller tables (SYSTEM_PARAMETERS_CONTROLLER)*/);
        }

        /// <summary>
        /// Builds the station or station-detail table and the target SIP user tables from the Set
        /// rows. Every failure path returns early or throws, and in those cases the station table
        /// is not saved. Any exception, including the one thrown on purpose below, ends in the
        /// catch block, which sets Canceled and reports the operation as canceled.
        /// </summary>
        public void CreatePvnTable(string sConfig, string sAsmConfig)
        {
            try
            {
                ReportProgress(0, "Loading Models");

                DoLog("Info", "Loading models from " + sConfig);
                ITable pvnTable = new Table();

                string filename = Path.Combine(sConfig, "model.tbl");
                // Opens model.tbl read-only; each record in it is a template whose MODEL_FID value
                // is matched against a station's Model.
                List<NetTableRecord> modelRecs = OpenForm(filename, false);
                if (modelRecs == null)
                {
                    DoLog("Error", "Table model cannot be opened.");
                    DoLog("Info", "Failed");
                    ReportProgress(100, "Migration Failed!");
                    return;
                }
                DoLog("Info", "Model loaded");
                // Each phase drives the progress bar up to 99, and the next phase resets it to 0.
                ReportProgress(99, "");

                ReportProgress(0, "Loading ProVision config");

                NMTConfig.TARGET sTarget = NMTConfig.Instance.Target;
                // Target decides which file is written and also which branch runs later:
                // "station-detail" stores only the model name, while "station" copies template
                // fields and adds buttons, features and auto-answer.
                string sTable = (sTarget == NMTConfig.TARGET.StationDetail) ? "station-detail" : "station";

                filename = Path.Combine(sConfig, sTable + ".tbl");
                List<NetTableRecord> tableRecs = OpenForm(filename, true/*for modify*/);
                if (tableRecs == null)
                {
                    DoLog("Error", "Table " + sTable + " cannot be opened.");
                    DoLog("Info", "Failed");
                    ReportProgress(100, "Migration Failed!");
                    return;
                }

                // The StationButtons singleton classifies set types (IsNortelSet, IsSIPstation)
                // when choosing which stations get features and SIP entries.
                StationButtons sb = StationButtons.GetInstance();

                // Under ReplaceExisiting the list is emptied first, so the per-station duplicate
                // check later can only match stations added earlier in this same run.
                if (tableRecs.Count > 0 && NMTConfig.Instance.Replace == NMTConfig.REPLACE.ReplaceExisiting)
                {
                    tableRecs.Clear();
                    DoLog("Warning", "All existing " + sTable + " records have been removed.");
                }
                DoLog("Info", sTable + " loaded");
                ReportProgress(99,"");

                Dictionary<string, string> Alias = m_Alias;

                // Resets the migration counters and clears both SIP queues, so only entries queued
                // during this run are written in the SIP phase below.
                nortelSwitchConfig.InitMigrTotals();
                CMOneTimeAdmin(sConfig);
                PvnAsmSipUser.Instance.NortelCpnd.Clear();
                PvnAsmSipUser.Instance.NortelButtons.Clear();

                ReportProgress(5, "Processing Nortel stations");
                DoLog("Info", "Processing Nortel stations");
                int iClient = 0;

                foreach (DataRow dRow in Set.Rows)
                {
                    NMTDataSet.SetRow Row = (NMTDataSet.SetRow)dRow;

                    // Cancel is checked before each row; returning here skips SaveForm, so none of
                    // the station changes are written.
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(100, "Operation Canceled");
                        return;
                    }

                    // Progress is computed before the counter increments. With 4 rows it reports
                    // 0, 25, 50 and 75; Set.Rows.Count is non-zero whenever the loop body runs.
                    int iProgress = (iClient * 100) / Set.Rows.Count;
                    iClient++;
                    ReportProgress(iProgress, "Processing Nortel stations");

                    string sModel = (Row.IsModelNull()) ? "" : Row.Model.ToString();
                    string sName = "";
                    string sSetType = "";
                    string sExtension = Row.Extension.ToString();
                    string sNewExtension = Row.NewExtension.ToString();
                    string sUserType = Row.UserType.ToString();
                    string sCoveragePath = Row.CoveragePath1.ToString();
                    string sCallRestriction = Row.CallRestriction.ToString();
                    string sCoverageGrp = "";
                    string sSCPW = Row.SCPW.ToString();
                    string sKEM = Row.KEM.ToString();
                    // Split() with no arguments splits on whitespace, so "4 0 1 2" gives four
                    // parts. Exactly four parts are later stored as loop, shelf, card and unit.
                    string[] sTN = Row.NewTN.ToString().Split();
                    string sDomain = (Row.IsDomainNull()) ? "" : Row.Domain.ToString();
                    string sCOS = Row.COS.ToString();
                    string sCos = Row.Language.ToString();
                    string sAutoAnswer = (Row.IsSSUNull()) ? "" : Row.SSU.ToString();

                    string sCS1KTN = "";
                    // Rebuilds the TN as its parts each followed by one space; the result goes to
                    // AddSubscriberRow.
                    foreach (var item in sTN)
                    {
                        sCS1KTN += item + " ";
                    }
                    sCS1KTN.Trim();

                    // Label used in log messages: the new extension, followed by the old one in
                    // brackets when they differ, for example "2001 (1001)".
                    string teinfo = sNewExtension;
                    if (sNewExtension != sExtension)
                    {
                        teinfo += " (";
                        teinfo += sExtension;
                        teinfo += ")";
                    }

                    // The message lamp uses the mapped MsgLampExt when one is given; otherwise it
                    // uses the station's own new extension.
                    string sML = Row.MsgLampExt.ToString();
                    if (!String.IsNullOrEmpty(sML))
                    {
                        sML = ChangedExtension(sML);
                    }
                    else
                    {
                        sML = sNewExtension;
                    }

                    string sSourceSetType = "";
                    // Reduces the old set name to its model number token, for example "i2004"
                    // becomes "2004". It is later compared with the model's SET_FID value.
                    sSourceSetType = Row.OldSet.ToString(); 
                    GetSetType(ref sSourceSetType);

                    // Rows without a Model are skipped entirely: they produce no station record,
                    // no SIP entry and no subscriber row.
                    if (!string.IsNullOrEmpty(sModel))
                    {
                        string sFirstName = Row.Name1.ToString();
                        string sLastName = Row.Name2.ToString();
                        string sName2 = string.Empty;
                        // Name rules: "Ann" and "Lee" give "Ann, Lee". With both parts empty, the
                        // display name is empty and the last name becomes the new extension. With
                        // only a last name, that name is used. With only a first name, it moves
                        // into the last name and the display name.
                        if (!string.IsNullOrEmpty(sFirstName) && !string.IsNullOrEmpty(sLastName))
                        {
                            sName2 = sFirstName + ", " + sLastName;
                        }
                        else if (string.IsNullOrEmpty(sFirstName) && string.IsNullOrEmpty(sLastName))
                        {
                            sName2 = string.Empty;
                            sLastName = sNewExtension;
                        }
                        else if (string.IsNullOrEmpty(sFirstName))
                        {
                            sName2 = sLastName;
                        }
                        else if (string.IsNullOrEmpty(sLastName))
                        {
                            sName2 = sLastName = sFirstName;
                            sFirstName = string.Empty;
                        }

                        string CS1KCat  = Row.Category.ToString();
                        string sCOR = Row.COR.ToString();
                        bool addSet = true;
                        // The duplicate check runs only in these two modes; any other Replace
                        // value appends the new record even when a record with the same extension
                        // already exists.
                        if (NMTConfig.Instance.Replace == NMTConfig.REPLACE.AddIfNotDefined ||
                            NMTConfig.Instance.Replace == NMTConfig.REPLACE.ReplaceExisiting)
                        {
                            for (int extn = 0; extn < tableRecs.Count; extn++)
                            {
                                // Only the first record with a matching extension is considered;
                                // it is either kept (and the station skipped) or removed and
                                // replaced.
                                if (tableRecs[extn].Get(EXTENSION_FID) == sNewExtension)
                                {
                                    if (NMTConfig.Instance.Replace == NMTConfig.REPLACE.AddIfNotDefined)
                                    {
                                        DoLog("Warning", "Station " + teinfo + " not migrated as already present.");
                                        addSet = false;
                                        break;
                                    }
                                    else
                                    {
                                        DoLog("Warning", "Station " + teinfo + " replaced with station from Nortel config.");
                                        tableRecs.RemoveAt(extn);
                                        break;
                                    }
                                }
                            }
                        }
                        if (addSet == true)
                        {
                            // Only the first model record whose MODEL_FID equals the station's
                            // Model is used, because of the break further down. If none matches,
                            // no station record is added, but sSetType ends empty and the SIP and
                            // subscriber steps still run.
                            foreach (var modelrec in modelRecs)
                            {
                                string sModelStr = modelrec.Get(MODEL_FID);
                                sSetType = "";
                                if (sModelStr == sModel)
                                {
                                    // The set type is read from field 5242624 of the matched model
                                    // record; m_Alias may then replace it, with the lookup key in
                                    // upper case.
                                    sSetType = modelrec.Get(5242624);
                                    sName = modelrec.Get(SET_FID);
                                    string outSetType;
                                    if (Alias.TryGetValue(sSetType.ToUpper(), out outSetType))
                                    {
                                        sSetType = outSetType;
                                    }
                                    // A port is computed only for IsGfMigration runs where the old
                                    // set is "Virtual"; AssignPort receives this flag together
                                    // with the set type.
                                    bool bCalcPort = NMTConfig.Instance.IsGfMigration
                                        && (Row.OldSet == "Virtual");
                                    string sPort = AssignPort(sSetType, bCalcPort);
                                    NetTableRecord pvRec = new NetTableRecord();
                                    pvRec.Set(EXTENSION_FID, sNewExtension);
                                    pvRec.Set(MSG_LAMP_EXT, sML);
                                    pvRec.Set(EMERGENCY_LOC_EXT, sNewExtension);
                                    bool bWarningEmitted = false;
                                    // Transcribe returns the name converted to Latin characters
                                    // and sets the flag when some characters could not be
                                    // converted.
                                    string transcX = pvnTable.Transcribe(sName2, ref bWarningEmitted);
                                    if (bWarningEmitted)
                                    {
                                        DoLog("Warning", String.Format("Could not convert to Latin all characters in name <{0}> for {1}", sName2, teinfo));
                                    }
                                    pvRec.Set(NAME_FID, transcX);
                                    // Native name fields are written only when the user option is
                                    // set and transliteration actually changed the name.
                                    if (NMTConfig.Instance.UseNativeName
                                        && sName2.CompareTo(transcX) != 0)
                                    // the name has been transliterated but user asked to add it in native name tables
                                    {
                                        // store the transliterated row as the native name since they are not identical
                                        object fidindsAsObj = new System.Array[6];
                                        object fidvalsAsObj = new System.Array[6];
                                        // After the call, the first array is read as integer field
                                        // ids and the second as string values at the same
                                        // positions, so the values array must be at least as long
                                        // as the ids array.
                                        pvnTable.GetNativeName(sName2, ref fidindsAsObj, ref fidvalsAsObj);
                                        System.Array names = (System.Array)fidindsAsObj;
                                        System.Array values = (System.Array)fidvalsAsObj;
                                        int names_Length = names.Length;
                                        for (int i = 0; i < names_Length; i++)
                                        {
                                            pvRec.Set((int)names.GetValue(i), (string)values.GetValue(i));
                                        }
                                    }
                                    pvRec.Set(PORT_FID, sPort);
                                    // This derived field id receives the station's first coverage
                                    // path; it is also excluded from the template copy below, so
                                    // this value is kept.
                                    pvRec.Set(NAME_FID + 0x00040000, sCoveragePath);
                                    pvRec.Set(SECURITY_CODE_FID, sSCPW);
                                    pvRec.Set(IP_SOFTPHONE, "n");
                                    pvRec.Set(IP_VIDEO, "n");

                                    // The forward extension is written only when DCFWExt is
                                    // non-empty, while the activation flag is written whenever the
                                    // option is on.
                                    if (NMTConfig.Instance.MapUncEnhFwd)
                                    {
                                        if (!String.IsNullOrEmpty(Row.DCFWExt))
                                        {
                                            pvRec.Set(UNCOND_INT_FWD_EXT, Row.DCFWExt.ToString());
                                            pvRec.Set(UNCOND_EXT_FWD_EXT, Row.DCFWExt.ToString());
                                        }
                                        pvRec.Set(UNCOND_INT_FWD_ACT, Row.DCFWFlag.ToString());
                                        pvRec.Set(UNCOND_EXT_FWD_ACT, Row.DCFWFlag.ToString());
                                    }
                                    // Internal and external no-answer forwarding are handled
                                    // separately; each needs its own number plus the
                                    // MapNoAnsEnhFwd option, and then sets its action to "y".
                                    if (!String.IsNullOrEmpty(Row.IFDN) && NMTConfig.Instance.MapNoAnsEnhFwd)
                                    {
                                        pvRec.Set(NOANS_INT_FWD_EXT, Row.IFDN.ToString());
                                        pvRec.Set(NOANS_INT_FWD_ACT, "y");
                                    }
                                    if (!String.IsNullOrEmpty(Row.EFDN) && NMTConfig.Instance.MapNoAnsEnhFwd)
                                    {
                                        pvRec.Set(NOANS_EXT_FWD_EXT, Row.EFDN.ToString());
                                        pvRec.Set(NOANS_EXT_FWD_ACT, "y");
                                    }
                                    if (sTarget == NMTConfig.TARGET.StationDetail)
                                    {
                                        pvRec.Set(MODEL_NAME_FID, sModelStr);
                                    }
                                    else	// 'station' table
                                    {
                                        // The template copy runs after the station's own values
                                        // have been set, so every field set above is in this
                                        // exclusion list to stop the template from overwriting it.
                                        // Fields 1 and 3 and COV_PATH_2_FID are never copied
                                        // either.
                                        foreach (int fidin in modelrec.Keys())
                                        {
                                            // Only copy to 'station' table
                                            if ((fidin != 3) &&
                                                (fidin != 1) &&
                                                (fidin != EXTENSION_FID) &&
                                                (fidin != MSG_LAMP_EXT) &&
                                                (fidin != EMERGENCY_LOC_EXT) &&
                                                (fidin != NAME_FID) &&
                                                (fidin != PORT_FID) &&
                                                (fidin != (NAME_FID + 0x00040000)) &&
                                                (fidin != COV_PATH_2_FID) &&
                                                (fidin != SECURITY_CODE_FID) &&
                                                (fidin != UNCOND_INT_FWD_EXT) &&
                                                (fidin != UNCOND_EXT_FWD_EXT) &&
                                                (fidin != UNCOND_INT_FWD_ACT) &&
                                                (fidin != UNCOND_EXT_FWD_ACT))
                                            {
                                                pvRec.Set(fidin, modelrec.Get(fidin));
                                            }
                                        }
                                    }
                                    // COR and COS are written after the template copy, so
                                    // non-empty source values override the template; empty ones
                                    // leave the template value in place.
                                    if (!string.IsNullOrEmpty(sCOR))
                                    {
                                        pvRec.Set(COR_FID, sCOR);
                                    }
                                    if (!string.IsNullOrEmpty(sCOS))
                                    {
                                        pvRec.Set(COS_FID, sCOS);
                                    }
                                    // Stations with CLBAllowed get "r" in the per-station calling
                                    // number field.
                                    if (Row.CLBAllowed)
                                    {
                                        pvRec.Set(PER_STN_CPN, "r");
                                    }

                                    // Only for MIX user types on models containing "500": button 1
                                    // gets a line appearance. The "-BrdgAppr" or "-AbrdgAppr"
                                    // suffix picks the kind; with neither suffix, the appearance
                                    // field keeps its template value.
                                    if (sUserType.StartsWith("MIX") && sModel.Contains("500"))
                                    {
                                        if (Row.UserType.Contains("-BrdgAppr"))
                                        {
                                            pvRec.Set(LINE_APPEARANCE_FID, "brdg-appr");
                                        }
                                        else if (Row.UserType.Contains("-AbrdgAppr"))
                                        {
                                            pvRec.Set(LINE_APPEARANCE_FID, "abrdg-appr");
                                        }
                                        pvRec.Set(LINE_APPEARANCE_BTN_FID, "1");
                                        pvRec.Set(LINE_APPEARANCE_EXT_FID, string.IsNullOrEmpty(Row.OrigDN) ? Row.OrigDN : ChangedExtension(Row.OrigDN));
                                    }

                                    if (!string.IsNullOrEmpty(Row.OrigDN))
                                    {
                                        ChangedExtension(Row.OrigDN);
                                    }

                                    // Buttons, abbreviated dial, system ID, features, TN and
                                    // auto-answer are written only for the "station" target.
                                    if (sTarget != NMTConfig.TARGET.StationDetail) 
                                    {
                                        // AddAbbreviatedDial can change sCallRestriction and
                                        // sCoverageGrp through ref; those values are then written
                                        // as FEATURES1 and FEATURES2 below.
                                        AddAbbreviatedDial(pvRec, sExtension, sSourceSetType, sKEM, ref sCallRestriction, ref sCoverageGrp, sAutoAnswer);

                                        AddButtons(pvRec, sExtension, sNewExtension, sSetType, sName,
                                            sML, sKEM, sDomain);        
                                        // The set-type check, system ID, features and TN fields
                                        // apply only to set types that StationButtons classifies
                                        // with IsNortelSet.
                                        if (sb.IsNortelSet(sSetType, false))
                                        {
                                            if (string.IsNullOrEmpty(sSourceSetType))
                                            {
                                                DoLog("Warning", "Station " + teinfo + ": Original CS1K Set Type is not available. Unable to verify selected model's Set Type");
                                            }
                                            else if (sSourceSetType != modelrec.Get(SET_FID))
                                            {
                                                DoLog("Warning", "Station " + teinfo + ": Original CS1K Set Type: " + sSourceSetType + 
                                                    " is not the same as the  selected model's Set Type: " + modelrec.Get(SET_FID) );
                                            }

                                            // A non-empty replacement system ID takes precedence
                                            // over the original system ID.
                                            if (m_sReplacedSystemId.Length > 0)
                                            {
                                                pvRec.Set(SYSTEM_ID_FID, m_sReplacedSystemId);
                                            }
                                            else
                                            {
                                                pvRec.Set(SYSTEM_ID_FID, m_sSystemId);
                                            }
                                            // Feature fields are not written in IsGfMigration
                                            // runs.
                                            if (!NMTConfig.Instance.IsGfMigration)
                                            {
                                                pvRec.Set(FEATURES1_FID, sCallRestriction);
                                                pvRec.Set(FEATURES2_FID, sCoverageGrp);
                                            }

                                            if (sTN.Length == 4)
                                            {
                                                pvRec.Set(TN_LOOP, sTN[0]);
                                                pvRec.Set(TN_SHELF, sTN[1]);
                                                pvRec.Set(TN_CARD, sTN[2]);
                                                pvRec.Set(TN_UNIT, sTN[3]);
                                            }
                                        }
                                        // Auto-answer is checked against the old extension,
                                        // because Intercom rows are keyed by the source extension.
                                        AddAutoAnswer(pvRec, sExtension);
                                    }
                                    pvRec.Set(GENERATED_FID, "n");
                                    tableRecs.Add(pvRec);

                                    // Only the first ACD row for the old extension is logged; this
                                    // is informational and does not change the record.
                                    foreach (var acdrow in ACD)
                                    {
                                        if (acdrow.Extension == sExtension)
                                        {
                                            String msg = String.Format("Station {0} migrated as '{1}' => ACDN: {2} ACID: {3}",
                                                teinfo, acdrow.Type, acdrow.ACDN, acdrow.ACID);
                                            if (acdrow.Type.Contains("Agent"))
                                            {
                                                msg += String.Format(" SPID: {0} AST: {1} PRI: {2}",
                                                    acdrow.SPID, acdrow.AST, acdrow.PRI);
                                            }
                                            DoLog("Info", msg);
                                            break;
                                        }
                                    }
                                    // Counts the migrated set under its source category; the break
                                    // stops the search after the first matching model.
                                    nortelSwitchConfig.IncrMigratedSets(CS1KCat);
                                    break;
                                }
                            }

                            // ASM Stuff
                            if (sb.IsNortelSet(sSetType, false) || sb.IsSIPstation(sSetType))
                            {
                                // Add to SipUser table
                                PvnAsmSipUser.Nortel_Cpnd dSipCpnd = new PvnAsmSipUser.Nortel_Cpnd(sNewExtension, sDomain, sFirstName, sLastName, sSetType, sCos);
                                PvnAsmSipUser.Instance.AddSetCpnd(dSipCpnd);                                
                            }
                            // A subscriber row is added for every station that has a Model, even
                            // if no model record matched.
                            AddSubscriberRow(teinfo, sCS1KTN, sSetType);
                        }
                    }
                }
                ReportProgress(0, "");

                // The SIP phase runs only when something was queued; otherwise a warning is logged
                // and the station table is still saved.
                if (PvnAsmSipUser.Instance.NortelCpnd.Count > 0 || PvnAsmSipUser.Instance.NortelButtons.Count > 0)
                {
                    DoLog("Info", "Loading Target SIP User tables");
                    PvnAsmSipUser.Instance.Load(sAsmConfig, this);

                    // An empty target table counts as a load failure. The throw skips both saves
                    // and is handled by the catch below, with ExceptionHandled set first.
                    if (PvnAsmSipUser.Instance.AsmTableRecs.Count == 0)
                    {
                        ReportProgress(100, "Migration Failed!");
                        ExceptionHandled = true;
                        throw new Exception("Failed to load Target SMGR tables");
                    }
                    DoLog("Info", "Loading Target SIP User tables complete");

                    // Existing SIP user records are cleared according to the Replace mode, before
                    // new entries are added.
                    PvnAsmSipUser.Instance.ClearAsmTables(NMTConfig.Instance.Replace);   // Clear out existing AST records only if doing replacement

                    if (NMTConfig.Instance.Replace == NMTConfig.REPLACE.ReplaceExisiting)
                    {
                        DoLog("Info", "Existing records removed from target SMGR SIP User tables.");
                    }

                    DoLog("Info", "Populating target SIP User tables");
                    iClient = 0;

                    foreach (PvnAsmSipUser.Nortel_Cpnd dSipCpnd in PvnAsmSipUser.Instance.NortelCpnd)
                    {
                        if (Canceled)
                        {
                            DoLog("Warning", "Operation Canceled");
                            ReportProgress(100, "Operation Canceled");
                            return;
                        }

                        // Same progress scheme as the station loop: the percentage reached before
                        // each entry is processed.
                        int iProgress = ((iClient * 100) / (PvnAsmSipUser.Instance.NortelCpnd.Count));
                        iClient++;
                        ReportProgress(iProgress, "Populating target SMGR SIP User tables");

                        // Entries with an empty LoginName are skipped without a log message.
                        if (dSipCpnd.LoginName.Length == 0)
                        {
                            continue;
                        }
                        // A failed add is logged, and the loop continues with the next entry.
                        if (!PvnAsmSipUser.Instance.AddSipUsers(dSipCpnd))
                        {
                            DoLog("Error", "Failed to add " + dSipCpnd.Extension + " to target SMGR SIP User tables." );
                        }
                   }

                    iClient = 0;

                    // Button entries are written after all users have been added.
                    foreach (PvnAsmSipUser.Nortel_Buttons n_button in PvnAsmSipUser.Instance.NortelButtons)
                    {
                        if (Canceled)
                        {
                            DoLog("Warning", "Operation Canceled");
                            ReportProgress(100, "Operation Canceled");
                            return;
                        }

                        int iProgress = ((iClient * 100) / (PvnAsmSipUser.Instance.NortelButtons.Count));
                        iClient++;
                        // This loop reports progress with an empty status text.
                        ReportProgress(iProgress, "");

                        if (!PvnAsmSipUser.Instance.AddSipUserButton(n_button))
                        {
                            DoLog("Error", "Failed to add station " + n_button.Extension + 
                                " button " + n_button.KeyNum + " to target SMGR SIP User buttons table.");
                        }
                    }
                    DoLog("Info", "Populating target SIP User tables complete");
                }
                else
                {
                    DoLog("Warning", "No valid extension data available to populate target SMGR SIP User tables.");
                }

                // Save ProVision station table
                BaseDevice.SaveForm(tableRecs, filename);

                PvnAsmSipUser.Instance.SaveAsmTables();
            }
            catch (System.Exception e)
            {
                // Setting Canceled makes any later check of that flag see the run as canceled; the
                // exception message is logged before the cancel notice.
                Canceled = true;
                DoLog("Error",e.Message);
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return;
            }
        }

        /// <summary>
        /// Passes the target config path on to nortelSwitchConfig, which builds the import XML.
        /// </summary>
        public void CreateMgcImportFile(string sAsmConfig)
        {
            nortelSwitchConfig.CreateMgcXml(sAsmConfig);
        }

        /// <summary>
        /// Adds one "Final" summary row per report entry. When TNs were replaced, it also lists the
        /// system IDs and the pairs of original and replacement TNs, and annotates the matching
        /// subscriber. For example, "4 0 1 2" replaced by "4 0 2 3" turns that subscriber's
        /// TerminalNumber into "4 0 2 3 (was 4 0 1 2)".
        /// </summary>
        public void CompleteMigrationReport(Dictionary<string, string> ReplacedTNs)
        {
            Dictionary<string, string> report = nortelSwitchConfig.GetMigrationReport();
            foreach (var item in report)
            {
                AddSummaryRow(item.Key, item.Value, "Final");
            }

            // With an empty dictionary, only the report rows and the completion message are
            // produced.
            if (ReplacedTNs.Count > 0)
            {
                Summary.AddSummaryRow("", "");
                Summary.AddSummaryRow("CS1K Original System ID", m_sSystemId);
                if (!string.IsNullOrEmpty(m_sReplacedSystemId)) 
                {
                    Summary.AddSummaryRow("CS1K Replacement System ID", m_sReplacedSystemId);
                }
                Summary.AddSummaryRow("", "");
                Summary.AddSummaryRow("CS1K TNs Replaced", "");
                Summary.AddSummaryRow("Original", "Replacement TN");
                foreach (KeyValuePair<string, string> item in ReplacedTNs)
                {
                    // Pairs whose original and replacement are the same are left out of the list.
                    if (item.Key != item.Value)
                    {
                        Summary.AddSummaryRow(item.Key, item.Value);
                        // The comparison trims TerminalNumber, so trailing spaces do not stop a
                        // match; only the first matching subscriber is annotated.
                        foreach(NMTDataSet.SubscribersRow row in Subscribers)
                        {
                            if (row.TerminalNumber.Trim() == item.Value)
                            {
                                row.TerminalNumber += String.Format(" (was {0})", item.Key);
                                break;
                            }
                        }
                    }
                }
            }

            DoLog("Info", "Done");
            ReportProgress(100, "Migration complete!");

        }

        /// <summary>
        /// Replaces the string with the first listed model number it contains, checked in the order
        /// below; for example, "1120E" becomes "1120". A string containing none of them is left
        /// unchanged.
        /// </summary>
        public void GetSetType(ref string sCS1KType)
        {
            if (sCS1KType.Contains("1110"))
            {
                sCS1KType = "1110";
                return;
            }
            if (sCS1KType.Contains("1120"))
            {
                sCS1KType = "1120";
                return;
            }
            if (sCS1KType.Contains("1140"))
            {
                sCS1KType = "1140";
                return;
            }
            if (sCS1KType.Contains("1150"))
            {
                sCS1KType = "1150";
                return;
            }
            if (sCS1KType.Contains("1165"))
            {
                sCS1KType = "1165";
                return;
            }
            if (sCS1KType.Contains("1210"))
            {
                sCS1KType = "1210";
                return;
            }
            if (sCS1KType.Contains("1220"))
            {
                sCS1KType = "1220";
                return;
            }
            if (sCS1KType.Contains("1230"))
            {
                sCS1KType = "1230";
                return;
            }
            if (sCS1KType.Contains("2001"))
            {
                sCS1KType = "2001";
                return;
            }
            if (sCS1KType.Contains("2002"))
            {
                sCS1KType = "2002";
                return;
            }
            if (sCS1KType.Contains("2004"))
            {
                sCS1KType = "2004";
                return;
            }
            if (sCS1KType.Contains("2007"))
            {
                sCS1KType = "2007";
                return;
            }
            if (sCS1KType.Contains("2050"))
            {
                sCS1KType = "2050";
                return;
            }
        }

        /// <summary>
        /// Looks up CovAnsGroup rows by extension. No row means an immediate return; more than one
        /// row is logged as an error, and the first row is then taken.
        /// </summary>
        public void AddCoveragePath(NetTableRecord record, string sExt)
        {
            DataRow[] rows = CovAnsGroup.Select("Extension='" + sExt + "'");
            if (rows.Length == 0)
            {
                return;
            }
            if (rows.Length > 1)
            {
                DoLog("Error", "More than one coverage answer-group for extension " + sExt);
            }
#pragma warning disable 0219
            NMTDataSet.CovAnsGroupRow cagRow = (NMTDataSet.CovAnsGroupRow)rows[0];
#pragma warning restore 0219
        }

        /// <summary>
        /// If any Intercom row for the extension has AlertType exactly "V", auto-answer is set to
        /// "icom"; otherwise the record's auto-answer field is left as it was.
        /// </summary>
        public void AddAutoAnswer(NetTableRecord record, string sExt)
        {
            DataRow[] rows = Intercom.Select("Extension='" + sExt + "'");
            if (rows.Length == 0)
            {
                return;
            }
            foreach (DataRow row in rows)
            {
                NMTDataSet.IntercomRow icomRow = (NMTDataSet.IntercomRow)row;
                if (icomRow.AlertType.Equals("V"))
                {
                    record.Set(AUTO_ANSWER_FID, "icom");
                }
            }
        }

        /// <summary>
        /// Walks the keys in list order, numbering them from 1. An empty key 1 or 2 gets
        /// "call-appr" unless bNoCallAppr is set. When bNoCallAppr is set, an existing "call-appr"
        /// is blanked and that key's Feature is left unchanged; any other non-empty value is copied
        /// into Feature. For example, values "", "", "autodial" with bNoCallAppr false become
        /// "call-appr", "call-appr", "autodial".
        /// </summary>
        private void GetButtonAssignments(List<CMStationButton> KeysNFids, NetTableRecord record, bool bNoCallAppr)
        {
            int key = 0;
            foreach (var keyFid in KeysNFids)
            {
                string fVal = record.Get(keyFid.Fid);
                int fid = keyFid.Fid;
                key++;
                if (key <= 2 && string.IsNullOrEmpty(fVal))
                {
                    if (!bNoCallAppr)
                    {
                        record.Set(fid, "call-appr");  // PVN wants a call appearance
                        keyFid.Feature = "call-appr";
                    }
                }
                else if (!string.IsNullOrEmpty(fVal))
                {
                    if (bNoCallAppr && fVal.Equals("call-appr"))
                    {
                        record.Set(fid, "");
                    }
                    else
                    {
                        keyFid.Feature = fVal;
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether a button feature may be migrated, based on its NMTConfig mapping flag.
        /// "abr-prog" and "abr-spchar" pass when either abbreviated-dial or auto-dial mapping is
        /// on. The five call-center features listed last always pass, and any unlisted feature
        /// returns false.
        /// </summary>
        bool IsOKToMap(string sFeature)
        {
            bool bRet = false;
            switch (sFeature)
            {
                case "call-appr":
                    bRet = NMTConfig.Instance.MapCallAppr;
                    break;
                case "brdg-appr":
                case "abrdg-appr":
                    bRet = NMTConfig.Instance.MapBrdgAppr;
                    break;
                case "autodial":
                    bRet = NMTConfig.Instance.MapAutoDial;
                    break;
                case "voice-mail":
                    bRet = NMTConfig.Instance.MapVoicemail;
                    break;
                case "call-park":
                    bRet = NMTConfig.Instance.MapCallPark;
                    break;
                case "abr-prog":
                case "abr-spchar":
                    bRet = NMTConfig.Instance.MapAbbrDial |
                        NMTConfig.Instance.MapAutoDial;
                    break;
                case "callr-info":
                    bRet = NMTConfig.Instance.MapCallrInfo;
                    break;
                case "account":
                    bRet = NMTConfig.Instance.MapAccount;
                    break;
                case "dial-icom":
                    bRet = NMTConfig.Instance.MapDialIcom;
                    break;
                case "send-calls":
                    bRet = NMTConfig.Instance.MapSendCalls;
                    break;
                case "call-pkup":
                    bRet = NMTConfig.Instance.MapCallPkup;
                    break;
                case "dir-pkup":
                    bRet = NMTConfig.Instance.MapDirPkup;
                    break;
                case "ext-pkup":
                    bRet = NMTConfig.Instance.MapExtPkup;
                    break;
                case "transfer":
                    bRet = NMTConfig.Instance.MapTransfer;
                    break;
                case "conference":
                    bRet = NMTConfig.Instance.MapConference;
                    break;
                case "call-fwd":
                    bRet = NMTConfig.Instance.MapCallFwd;
                    break;
                case "auto-cback":
                    bRet = NMTConfig.Instance.MapAutoCback;
                    break;
                case "exclusion":
                    bRet = NMTConfig.Instance.MapExclusion;
                    break;
                case "mct-act":
                    bRet = NMTConfig.Instance.MapMctAct;
                    break;
                case "busy-ind":
                    bRet = NMTConfig.Instance.MapBusyInd;
                    break;
                case "no-hld-cnf":
                    bRet = NMTConfig.Instance.MapNoHldCnf;
                    break;
                case "after-call":
                case "sip-sobsrv":
                case "assist":
                case "q-calls":
                case "work-code":
                    bRet = true;
                    break;
                default:
                    break;
            }
            return bRet;
        }
    }

#pragma warning restore

}

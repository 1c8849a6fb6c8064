/*
 * Builds SIP station records from the dataset's Station rows and the target configuration's model
 * table, then loads the resulting users and buttons into the target SIP user tables. LoadModel
 * fills the Model table with the models whose type passes the StationButtons checks.
 * CreatePvnTable reads the model and station forms through OpenForm and matches each station row
 * to a model record. It copies the model's fields and the source station's fields into a new
 * record, turning "abrv-dial" buttons into autodial through the GetAbbrDial* lookups and recording
 * other buttons in the Buttons table. AddButtons then maps those rows to key positions in the
 * PvnAsmSipUser singleton, whose StationData and StationButtons lists are cleared at the start of
 * each run and filled before its tables are loaded, populated and saved, while Canceled is checked
 * inside each loop.
 */
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonModel;
using PVN;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Schema;

using System.Xml.Serialization;

namespace Galdevia.ProVision.HSMT.Data
{
    /// <summary>
    /// Represents a strongly typed in-memory cache of data.
    /// </summary>
    public partial class HSMTDataSet
    {
        /// <summary>
        /// This method is used to get the tables which belong to a particular model.
        /// </summary>
        /// <param name="sConfig"></param>
        public void LoadModel(string sConfig)
        {
            // The cancel check comes before any table is touched, so a cancelled run leaves Model
            // as it was and still reports 100 percent so the progress display completes.
            if (Canceled)
            {
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return;
            }

            ReportProgress(0, "Loading Models");
            DoLog("Info", "Loading config " + sConfig);

            StationButtons stationButtons;
            // Getting the singleton runs its constructor on first use, and that constructor throws
            // when either XML file it loads is missing; the load is then abandoned before Model is
            // cleared.
            try
            {
                stationButtons = StationButtons.GetInstance();
            }
            catch (Exception exc)
            {
                DoLog("Warning", "Cannot open CMModelKeyFids.xml. " + exc.Message);
                DoLog("Info", "Done");
                ReportProgress(100, "Loading Models failed");
                return;
            }

            var strModelFileName = Path.Combine(sConfig, "model.tbl");

            // Model is cleared before the form is opened, so a model form that cannot be opened
            // leaves Model empty rather than holding stale rows.
            Model.Rows.Clear();

            var records = OpenForm(strModelFileName, false);
            if (records == null)
            {
                DoLog("Warning", "Table model cannot be opened.");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading Models failed");
                return;
            }

            // A row with empty model and type is added ahead of the loaded models; it is only
            // added once the form has opened.
            Model.AddModelRow("", "");

            var index = 0;
            foreach (var record in records)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }

                // The percentage uses the index before it is incremented, so it runs from 0 up to
                // just under 100; with 4 records the reports are 0, 25, 50 and 75. records.Count
                // cannot be zero inside the loop, so there is no division by zero.
                var percent = index * 100 / records.Count;
                index++;
                ReportProgress(percent, "");

                // Field 3 holds the model name, the same field CreatePvnTable compares station
                // models against; records with an empty model are skipped without a log entry.
                var strModel = record.Get(3);
                if (strModel == string.Empty)
                {
                    continue;
                }
                var strType = record.Get(TYPE_FID);

                if (string.IsNullOrEmpty(strType))
                {
                    DoLog("Error", "No type for Model " + strModel + ", cannot be loaded");
                    continue;
                }
                var alias = "";
                string strName;
                // The alias lookup uses the type exactly as read. When an alias exists it is what
                // the support checks test, but the Model row still stores the original type;
                // CreatePvnTable, by contrast, looks up the upper-cased type and replaces the type
                // with its alias.
                if (m_Alias.TryGetValue(strType, out alias))
                {
                    strName = strType + " (alias " + alias + ")";
                }
                else
                {
                    alias = strType;
                    strName = strType;
                }

                // A model reaches the Model table only when its effective type has a row in the
                // template table and that row's Set_Type is 2; each failing model is logged with
                // the reason and skipped.
                if (!stationButtons.IsSupported(alias) || stationButtons.IsNortelSet(alias, true))
                {
                    DoLog("Warning", "Cannot use Model " + strModel + " as " + strName + " type is not supported.");
                }
                else if (!stationButtons.IsSIP(alias))
                {
                    DoLog("Warning", "Cannot use Model " + strModel + " as " + strName + " type is not SIP type.");
                }
                else
                {
                    Model.AddModelRow(strModel, strType);
                    DoLog("Info", "Model " + strModel + " loaded");
                }
            }

            DoLog("Info", "Done");
            ReportProgress(100, "Models Loaded");
        }

        /// <summary>
        /// This method is used to get the table.
        /// </summary>
        /// <param name="sTablePath"></param>
        public List<NetTableRecord> GetTblRecs(string sTablePath)
        {
            // Opens without creating, so a table file that cannot be loaded gives null rather than
            // an empty list.
            return OpenForm(sTablePath, false);
        }

        /// <summary>
        /// Use the Passed path to create device instance to find the device type
        /// </summary>
        public int CheckDeviceType(string configPath)
        {
            // The device is opened on the directory part of configPath, everything before its last
            // backslash; a path with no backslash makes LastIndexOf return -1 and Substring throw.
            // The device is closed again as soon as its type string is read.
            var m_Device = new DeviceClass();
            var index = configPath.LastIndexOf('\\');
            var sPath = configPath.Substring(0, index);
            m_Device.OpenDevice(sPath);
            var type = m_Device.type;
            m_Device.CloseDevice();

            var idx = 0;
            // The major version is the third space-separated word up to its first dot: a type made
            // of the two-word prefix followed by "6.3" splits into three words, the third gives
            // "6", so 6 is returned. Without the prefix, or with a non-numeric version, the result
            // stays 0 because the parse failure is swallowed.
            if (type.StartsWith("Communication Manager "))
            {
                string[] arrType = type.Split(' ')[2].Split('.');
                try
                {
                    idx = Int32.Parse(arrType[0]);
                    
                }
                catch
                {

                }
            }
            return idx;
        }

        /// <summary>
        /// This method is used to get Personal Abbr-Dial entries for a partucular station
        /// </summary>
        /// <param name="stationExtn"></param>
        /// <param name="strStationListNum"></param>
        /// <param name="strDCValue"></param>
        /// <returns>returns Personal Abbreviated-Dial entries</returns>
        private string GetAbbrDialPersonal(string stationExtn, string strStationListNum, string strDCValue)
        {
            // Records are keyed by extension, "List" and list number, so extension 4001 with list
            // 2 looks for "4001List2". A missing record logs a warning and returns an empty
            // string; a non-numeric dial code makes int.Parse throw, which ends in
            // CreatePvnTable's catch.
            var strData = "";
            var sKey = stationExtn + "List" + strStationListNum;
            if (m_AbbrDialPersonal.ContainsKey(sKey))
            {
                NetTableRecord personalAbbrDialRec;
                m_AbbrDialPersonal.TryGetValue(sKey, out personalAbbrDialRec);
                var idx = 0;
                // Dial codes map to personalFidInfo entries: up to 15 to entry 0, 16 to 30 to
                // entry 1, 31 to 100 to entry 2. Codes above 100 log an error but still fall
                // through to entry 0.
                if (int.Parse(strDCValue) <= 15)
                {
                    idx = 0;
                }
                else if (int.Parse(strDCValue) > 15 && int.Parse(strDCValue) <= 30)
                {
                    idx = 1;
                }
                else if (int.Parse(strDCValue) > 30 && int.Parse(strDCValue) <= 100)
                {
                    idx = 2;
                }
                else
                {
                    DoLog("Error", "Dial code cannot be more than 100.");
                }

                // The field id is the entry's first field plus the dial code's offset from that
                // entry's starting code; code 20 in entry 1 reads field Fid + 20 − fromIdx.
                var cm = personalFidInfo[idx];
                var fid = cm.Fid + (int.Parse(strDCValue) - cm.fromIdx);
                strData = personalAbbrDialRec.Get(fid);
            }
            else
            {
                DoLog("Warning", "Abbreviated-dialing personal record for extension = " + stationExtn + " not found.");
            }
            return strData;
        }

        /// <summary>
        /// This method is used to get Group Abbr-Dial entries for the station
        /// </summary>
        /// <param name="strStationListNum"></param>
        /// <param name="strDCValue"></param>
        /// <returns>return Group Abbreviated-Dial entries</returns>
        private string GetAbbrDialGroup(string strStationListNum, string strDCValue)
        {
            // Group records are keyed by the list number alone, with no extension, so every
            // station using the same group list reads the same record.
            var strData = "";
            if (m_AbbrDialGroup.ContainsKey(strStationListNum))
            {
                NetTableRecord groupAbbrDialRec;
                m_AbbrDialGroup.TryGetValue(strStationListNum, out groupAbbrDialRec);
                var idx = 0;
                // Dial code 0 selects entry 100 of groupFidInfo; codes 1 to 99 fall into seven
                // bands of 15 (the last band is 91 to 99) selecting entries 0 to 6, and codes of
                // 100 or more log an error and use entry 0.
                if (int.Parse(strDCValue) == 0)
                {
                    idx = 100;
                }
                else if (int.Parse(strDCValue) <= 15)
                {
                    idx = 0;
                }
                else if (int.Parse(strDCValue) > 15 && int.Parse(strDCValue) <= 30)
                {
                    idx = 1;
                }
                else if (int.Parse(strDCValue) > 30 && int.Parse(strDCValue) <= 45)
                {
                    idx = 2;
                }
                else if (int.Parse(strDCValue) > 45 && int.Parse(strDCValue) <= 60)
                {
                    idx = 3;
                }
                else if (int.Parse(strDCValue) > 60 && int.Parse(strDCValue) <= 75)
                {
                    idx = 4;
                }
                else if (int.Parse(strDCValue) > 75 && int.Parse(strDCValue) <= 90)
                {
                    idx = 5;
                }
                else if (int.Parse(strDCValue) > 90 && int.Parse(strDCValue) <= 99)
                {
                    idx = 6;
                }
                else
                {
                    DoLog("Error", "Dial code cannot be more than 100.");
                }

                // As for personal lists, the field is the band's first field plus the code's
                // offset from the band start; code 47 in band 3 reads Fid + 47 − fromIdx.
                var cm = groupFidInfo[idx];
                var fid = cm.Fid + (int.Parse(strDCValue) - cm.fromIdx);
                strData = groupAbbrDialRec.Get(fid);
            }
            else
            {
                DoLog("Warning", "Abbreviated-dialing group record for Group List = " + strStationListNum + " not found.");
            }
            return strData;
        }

        /// <summary>
        /// This method is used to get Enhanced Abbr-Dial entries for the station
        /// </summary>
        /// <param name="strStationListNum"></param>
        /// <param name="strDCValue"></param>
        /// <returns>returns Enhanced Abbreviated-Dial entries</returns>
        private string GetAbbrDialEnhanced(string strStationListNum, string strDCValue)
        {
            // An enhanced dial code splits into a list prefix and a two-digit entry: "123" gives
            // prefix "1" and entry "23", "0512" gives prefix "05" and entry "12". Any other length
            // logs an error and leaves both parts empty.
            var strData = "";
            var strDCValue2 = "";
            var strDCValue3 = "";
            var len = strDCValue.Length;
            if (len == 3)
            {
                strDCValue3 = strDCValue.Substring(1);
                strDCValue2 = strDCValue.Substring(0, 1);
            }
            else if (len == 4)
            {
                strDCValue3 = strDCValue.Substring(2);
                strDCValue2 = strDCValue.Substring(0, 2);
            }
            else
            {
                DoLog("Error", "Dial code for enhanced list should be 3 or 4 digits.");
            }

            // An empty list number is written as "blank" so it still forms a key of the form
            // prefix + "List" + list.
            if (strStationListNum == "")
            {
                strStationListNum = "blank";
            }
            // A single leading zero is dropped from the prefix, so "0512" looks for "5List" plus
            // the list number.
            if (strDCValue2.StartsWith("0"))
            {
                strDCValue2 = strDCValue2.Substring(1);
            }
            var sKey = strDCValue2 + "List" + strStationListNum;
            if (m_AbbrDialEnhanced.ContainsKey(sKey))
            {
                NetTableRecord enhancedAbbrDialRec;
                m_AbbrDialEnhanced.TryGetValue(sKey, out enhancedAbbrDialRec);
                // The entry digits are added to the first enhanced dial field; entry "12" reads
                // ABBR_ENH_FIRST_DIAL_FID + 12. With empty entry digits int.Parse throws if the
                // key was found.
                var fid = ABBR_ENH_FIRST_DIAL_FID + int.Parse(strDCValue3) % 100;
                strData = enhancedAbbrDialRec.Get(fid);
            }
            else
            {
                DoLog("Warning", "Abbreviated-dialing enhanced record for Dial Code = " + strDCValue + " not found.");
            }

            return strData;
        }

        /// <summary>
        /// This method is used to get System Abbr-Dial entries for the station
        /// </summary>
        /// <param name="sExtn"></param>
        /// <param name="strDCValue"></param>
        /// <param name="keyNum"></param>
        /// <returns>returns System Abbreviated-Dial entries</returns>
        private string GetAbbrDialSystem(string sExtn, string strDCValue, int keyNum)
        {
            // Unlike the other lookups, this one also writes an autodial row to Buttons with the
            // label read from the system record; a null system record logs a warning, adds no row
            // and returns an empty string.
            var strData = "";
            var label = "";
            if (m_AbbrDialSystem == null)
            {
                DoLog("Warning", "Abbreviated-dialing system record not found.");
            }
            else
            {
                // With lists starting at 01, codes 1 to 99 read offset code − 1 and code 0 reads
                // offset 99, so 0 acts as the hundredth entry; code 7 reads offset 6.
                if (m_ListDialingStartAt01 == "y")
                {
                    var abbrDialSysDialCode = ABBR_SYS_FIRST_DIAL_01_FID;
                    var abbrDialSysDialLabel = ABBR_SYS_FIRST_LABEL_01_FID;
                    if (short.Parse(strDCValue) >= 1 && short.Parse(strDCValue) <= 99)
                    {
                        var fid = abbrDialSysDialCode + short.Parse(strDCValue) % 100 - 1;
                        strData = m_AbbrDialSystem.Get(fid);
   
                        fid = abbrDialSysDialLabel + short.Parse(strDCValue) % 100 - 1;
                        label = m_AbbrDialSystem.Get(fid);
                    }
                    else if (short.Parse(strDCValue) == 0)
                    {
                        var fid = abbrDialSysDialCode + 99;
                        strData = m_AbbrDialSystem.Get(fid);
                        
                        fid = abbrDialSysDialLabel + 99;
                        label = m_AbbrDialSystem.Get(fid);
                    }
                }
                else if (m_ListDialingStartAt01 == "n")
                {
                    var abbrDialSysDialCode = ABBR_SYS_FIRST_DIAL_11_FID;
                    var abbrDialSysDialLabel = ABBR_SYS_FIRST_LABEL_11_FID;

                    // With lists starting at 11, codes 11 to 99 read offsets 0 to 88, code 0 reads
                    // offset 89 and codes 1 to 10 read offsets 90 to 99; code 5 reads offset 94. A
                    // setting other than "y" or "n" reads nothing but still adds a row with empty
                    // data.
                    if (short.Parse(strDCValue) >= 11 && short.Parse(strDCValue) <= 99)
                    {
                        var fid = abbrDialSysDialCode + short.Parse(strDCValue) % 100 - 11;
                        strData = m_AbbrDialSystem.Get(fid);
                        
                        fid = abbrDialSysDialLabel + short.Parse(strDCValue) % 100 - 11;
                        label = m_AbbrDialSystem.Get(fid);
                    }
                    else if (short.Parse(strDCValue) == 0)
                    {
                        var fid = abbrDialSysDialCode + 89;
                        strData = m_AbbrDialSystem.Get(fid);
                        
                        fid = abbrDialSysDialLabel + 89;
                        label = m_AbbrDialSystem.Get(fid);
                    }
                    else if (short.Parse(strDCValue) >= 1 && short.Parse(strDCValue) < 11)
                    {
                        var fid = abbrDialSysDialCode + short.Parse(strDCValue) + 89;
                        strData = m_AbbrDialSystem.Get(fid);
                        
                        fid = abbrDialSysDialLabel + short.Parse(strDCValue) + 89;
                        label = m_AbbrDialSystem.Get(fid);
                    }
                }

                // A label made only of asterisks is stored as an empty label.
                if (label == "*************")
                {
                    label = "";
                }
                // The row is keyed by extension and the button's position, which AddButtons later
                // reads back for this extension.
                Buttons.AddButtonsRow(sExtn, "autodial", strData, null, null, keyNum.ToString(), label);
            }
            return strData;
        }

        /// <summary>
        /// Turns every Buttons row recorded for the extension into a PvnAsmSipUser button, placing
        /// each on an unused key of the station type's layout; it must run after the station's
        /// fields have been processed, since those steps write the rows it reads.
        /// </summary>
        private void AddButtons(NetTableRecord record, string sExt, string sType, string sDomain)
        {
            var stationButtons = StationButtons.GetInstance();
            var cmFeaturebtnInfo = CMFeatureInfo.GetInstance();
            var sExtn = sExt;
            
            if (!stationButtons.IsSupported(sType))
            {
                DoLog("Error", "Cannot assign buttons. Station type " + sType + " assigned to " + sExtn + " is not supported.");
                return;
            }
            // An empty button type asks for every key-assign of the station type; the list is
            // built fresh on each call, so IsUsed flags start false for every station.
            var stationButtonsList = stationButtons.GetButtonsList(sType, "");

            // Single quotes in the extension are doubled so the value stays inside the quoted
            // DataTable filter literal.
            var foundRows =
                Buttons.Select("Extension='" + (sExt ?? string.Empty).Replace("'", "''") + "'");

            foreach (DataRow dr in foundRows)
            {
                var strFtrBtnType = dr[FEATURE_COLUMN].ToString();
                var strLabel = dr[LABEL_COLUMN].ToString();

                int iKeyNum = short.Parse(dr[KEYNUM_COLUMN].ToString());

                var chButtonLoc = 'b';

                // Key numbers above 24 are moved to an extra location by subtracting 24 once: 30
                // becomes key 6 at '1', 60 becomes 36 at '2', 80 becomes 56 at '3'. Keys 1 to 24
                // stay at location 'b'.
                if (iKeyNum > 72)
                {
                    iKeyNum -= 24;
                    chButtonLoc = '3';
                }
                else if (iKeyNum > 48)
                {
                    iKeyNum -= 24;
                    chButtonLoc = '2';
                }
                else if (iKeyNum > 24)
                {
                    iKeyNum -= 24;
                    chButtonLoc = '1';
                }

                // The first unused layout slot with the same key number and location is taken;
                // marking it used below keeps a second row from landing on the same slot.
                CMStationButton foundCMstationButton = stationButtonsList.Find(
                x => (int.Parse(x.KeyNum) == iKeyNum && ((x.KeyType == chButtonLoc) && (!x.IsUsed))));
                if (foundCMstationButton != null)
                {
                    var strData1 = dr[DATA1_COLUMN].ToString();
                    var strData2 = dr[DATA2_COLUMN].ToString();
                    var strData3 = dr[DATA3_COLUMN].ToString();

                    string strButtonPosition;
                    const short FIRST_LOC_A_GRP_LIMIT = 8;

                    // Position names: keys outside location 'b' become "E" plus the key, base keys
                    // 1 to 8 stay as the plain number, base keys above 8 become "F" plus key − 8,
                    // so base key 11 gives "F3".
                    if (chButtonLoc != 'b')
                    {
                        strButtonPosition = "E" + iKeyNum.ToString();
                    }
                    else if (iKeyNum > FIRST_LOC_A_GRP_LIMIT)
                    {
                        iKeyNum -= 8;
                        strButtonPosition = "F" + iKeyNum.ToString();
                    }
                    else
                    {
                        strButtonPosition = iKeyNum.ToString();
                    }

                    foundCMstationButton.IsUsed = true;

                    PvnAsmSipUser.Station_KeyData data = new PvnAsmSipUser.Station_KeyData(cmFeaturebtnInfo, strData1, strData2, strData3);

                    PvnAsmSipUser.Station_Buttons stationButton = new PvnAsmSipUser.Station_Buttons(sExt, sDomain, strButtonPosition, strFtrBtnType, strLabel, data);
                    PvnAsmSipUser.Instance.AddSetButtons(stationButton);
                }
                else
                {
                    // Rows with no free matching slot are logged with their key number after the
                    // location adjustment and are not added.
                    var str = string.Format("{0} (btn {1})", strFtrBtnType, iKeyNum.ToString());
                    DoLog("Error", str + " not assigned to " + sExtn);
                }
            }
        }

        private void ConvertToAutoDial(NetTableRecord oriStationData, NetTableRecord recNew,
              int btnfid)
        {
            // A button's related fields sit at fixed 256 steps from its own field: list style at
            // +256, list number at +512 and button data at +1280. For a button field 1000 these
            // are 1256, 1512 and 2280.
            var listStyleFid = btnfid + 256;
            var listNumFid = listStyleFid + 256;
            var stnButtonDataFid = listNumFid + 256 + 256 + 256;

            string strabbrDialList;
            string strabbrDialNum;
            var strData = "";
            var listType = "";
            var abbrDialListNum = "";

            // Positions are 1-based from LINE_APPEARANCE_FID, so the first line appearance field
            // is button 1.
            var buttonPos = btnfid - LINE_APPEARANCE_FID + 1;
            strabbrDialList = oriStationData.Get(listStyleFid);
            strabbrDialNum = oriStationData.Get(listNumFid);
            var extnCaption = oriStationData.Get(EXTENSION_FID);

            if ((strabbrDialList == "") || (strabbrDialNum == ""))
            {
                DoLog("Error", "List and DC value cannot be blank. Please check key " + buttonPos + " for station " + extnCaption);
                return;
            }


            // The button's list style 1 to 3 picks which of the station's three abbreviated-dial
            // lists supplies the list type; the list number is read only for non-system lists. Any
            // other style leaves the type empty, so no lookup runs.
            switch (strabbrDialList)
            {
                case "1":
                    listType = oriStationData.Get(STATION_ABBR_DIALING_LIST_1_FID);
                    if (listType != ABBR_LIST_SYSTEM)
                        abbrDialListNum = oriStationData.Get(STATION_ABBR_DIALING_LIST_1_NUM_FID);
                    break;
                case "2":
                    listType = oriStationData.Get(STATION_ABBR_DIALING_LIST_2_FID);
                    if (listType != ABBR_LIST_SYSTEM)
                        abbrDialListNum = oriStationData.Get(STATION_ABBR_DIALING_LIST_2_NUM_FID);
                    break;
                case "3":
                    listType = oriStationData.Get(STATION_ABBR_DIALING_LIST_3_FID);
                    if (listType != ABBR_LIST_SYSTEM)
                        abbrDialListNum = oriStationData.Get(STATION_ABBR_DIALING_LIST_3_NUM_FID);
                    break;
            }

            switch (listType)
            {
                case ABBR_LIST_SYSTEM:
                     strData = GetAbbrDialSystem(extnCaption, strabbrDialNum, buttonPos);
                    break;
                case ABBR_LIST_PERSONAL:
                    strData = GetAbbrDialPersonal(extnCaption, abbrDialListNum, strabbrDialNum);
                    break;
                case ABBR_LIST_GROUP:
                    strData = GetAbbrDialGroup(abbrDialListNum, strabbrDialNum);
                    break;
                case ABBR_LIST_ENHANCED:
                    strData = GetAbbrDialEnhanced(abbrDialListNum, strabbrDialNum);
                    break;
            }
            // The button is set to autodial even when the lookup found nothing, in which case its
            // data field is written as an empty string.
            recNew.Set(btnfid, "autodial");
            recNew.Set(stnButtonDataFid, strData);
            DoLog("Info", "Button 'abbr-dial' is converted to 'autodial' for SIP station " + extnCaption);
        }

        private void GetButtonData(NetTableRecord oriStationData, int BtnFid)
        {
            // Field positions are compressed by chained thresholds: above 77 subtract 8, then
            // above 58 subtract 15, then above 24 subtract 10. Position 80 becomes 72, then 57,
            // then 47; position 60 becomes 45 then 35; position 30 becomes 20.
            var btnPos = BtnFid - LINE_APPEARANCE_FID + 1;

            var buttonPosMax = 24;
            var buttonPosMax1 = 58;

            var buttonPosMax2 = 77;
            if (btnPos > buttonPosMax2)
            {
                btnPos -= 8;
            }
            if (btnPos > buttonPosMax1)
            {
                btnPos -= 15;
            }
            if (btnPos > buttonPosMax)
            {
                btnPos -= 10;
            }

            var listStyleFid = BtnFid + 256;
            var abbrDiallistNumFid = listStyleFid + 256;
            var stnButtonDataFid = abbrDiallistNumFid + 256 + 256 + 256;
            var strData1 = "";
            var strData2 = "";
            var strData3 = "";
            // Data copied per type: busy-ind takes the +256 field, brdg-appr the +256 and +512
            // fields, autodial the +1280 field; data3 is always empty here.
            if (oriStationData.Get(BtnFid) == "busy-ind")
            {
                strData1 = oriStationData.Get(listStyleFid);
            }
            else if (oriStationData.Get(BtnFid) == "brdg-appr")
            {
                strData1 = oriStationData.Get(listStyleFid);                 
                strData2 = oriStationData.Get(abbrDiallistNumFid);
            }
            else if (oriStationData.Get(BtnFid) == "autodial")
            {
                strData1 = oriStationData.Get(stnButtonDataFid);
            }

            //Add Buttons for migration.
            Buttons.AddButtonsRow(oriStationData.Get(EXTENSION_FID), oriStationData.Get(BtnFid), strData1, strData2, strData3, btnPos.ToString(),"");
        }

        /// <summary>
        /// This method also does the translation of the form
        /// </summary>
      
         public void CreatePvnTable(string sTargetCMConfig, string sAsmConfig)
         {
             // Any exception in the run sets Canceled, logs the message and returns, so the
             // station form and target tables are not saved and Canceled stays true afterwards.
             try
             {
                 ReportProgress(0, "Loading Models");
                 DoLog("Info", "Loading models from " + sTargetCMConfig);

                 var strModelFileName = Path.Combine(sTargetCMConfig, "model.tbl");

                 // The model form must already exist, while the station form below is opened with
                 // creation allowed, so a missing station file is created empty instead of
                 // failing.
                 var modelRecords = OpenForm(strModelFileName, false);
                 if (modelRecords == null)
                 {
                     DoLog("Error", "Table model cannot be opened.");
                     DoLog("Info", "Failed");
                     ReportProgress(100, "Migration Failed!");
                     return;
                 }
                 DoLog("Info", "Model loaded");
                 ReportProgress(99, "");
 
                 ReportProgress(0, "Loading ProVision config");
                 var target = HSMTConfig.Instance.Target;
                 // The target setting decides whether the station-detail or the station table is
                 // read, filled and saved.
                 var sStationTable = target == HSMTConfig.TARGET.StationDetail ? "station-detail" : "station";
                 var strFileName =Path.Combine(sTargetCMConfig, sStationTable + ".tbl");

                 var stationRecords = OpenForm(strFileName, true);
                
                 if (stationRecords == null)
                 {
                     DoLog("Error", "Table " + sStationTable + " cannot be opened.");
                     DoLog("Info", "Failed");
                     ReportProgress(100, "Migration Failed!");
                     return;
                 }

                 var stationButtons = StationButtons.GetInstance();
               
                 //Clear remaining existing records to start with from HSMT view
                 if ( (stationRecords.Count > 0) && (HSMTConfig.Instance.Replace == HSMTConfig.REPLACE.DeleteAll) )
                 {
                     // With DeleteAll the loaded records are discarded in memory; the file is only
                     // overwritten when the form is saved at the end.
                     stationRecords.Clear();
                     DoLog("Warning", "All existing " + sStationTable + " records have been removed.");
                 }
                 DoLog("Info", sStationTable + " loaded");
                 ReportProgress(99, "");
                 var aliases = m_Alias;
                 // The singleton lists and the Buttons table are emptied so a second run does not
                 // carry over users or buttons from the first.
                 PvnAsmSipUser.Instance.StationData.Clear();
                 PvnAsmSipUser.Instance.StationButtons.Clear();
                 Buttons.Clear();

                 ReportProgress(5, "Processing stations");
                 DoLog("Info", "Processing stations");
                 var index = 0;

                // Two exclusion lists are read: the section with an empty name and the "SIPCC"
                // section of the exclusion file; a missing file gives empty lists, so nothing is
                // filtered.
                var allFilteredButtonTypes = getFilteredButtonTypes("");
                var allFilteredButtonTypes_SIPCC = getFilteredButtonTypes("SIPCC");

                 foreach (HSMTDataSet.StationRow dr in Station.Rows)
                 {
                     if (Canceled)
                     {
                         DoLog("Warning", "Operation Canceled");
                         ReportProgress(100, "Operation Canceled");
                         return;
                     }

                     // Station.Rows.Count is at least 1 inside the loop, so the percentage never
                     // divides by zero.
                     var percent = index * 100 / Station.Rows.Count;
                     index++;
                     
                     ReportProgress(percent, "Processing stations");

                     // Stations without a model are skipped completely: they get neither a station
                     // record nor SIP user data.
                     var strModel = !dr.IsModelNull() ? dr.Model.ToString() : "";
                     var strDomain = !dr.IsDomainNull() ? dr.Domain.ToString() : "";
                     var strType = "";
                     var strSet = "";
                     var strExtn = dr.Extension.ToString();
                     var strLastName = dr.LastName.ToString();
                     var strFirstName = dr.FirstName.ToString();
                     var strSecurityCode = dr.SecurityCode.ToString();

                     if (!string.IsNullOrEmpty(strModel))
                     {
                         var bWork = true;
                         // AddIfNotDefined skips an extension already in the station form;
                         // ReplaceExisiting removes the first record with that extension and then
                         // builds a new one. Other modes add the new record alongside any existing
                         // one.
                         if (HSMTConfig.Instance.Replace == HSMTConfig.REPLACE.AddIfNotDefined || HSMTConfig.Instance.Replace == HSMTConfig.REPLACE.ReplaceExisiting)
                         {
                             for (var i = 0; i < stationRecords.Count; i++)
                             {
                                 if (stationRecords[i].Get(EXTENSION_FID) == strExtn)
                                 {
                                     if (HSMTConfig.Instance.Replace == HSMTConfig.REPLACE.AddIfNotDefined)
                                     {
                                         DoLog("Warning", "Record station " + strExtn + " skipped as already present.");
                                         bWork = false;
                                         break;
                                     }
                                     DoLog("Warning", "Record station " + strExtn + " replaced with SIP station.");
                                     stationRecords.RemoveAt(i);
                                     break;
                                 }
                             }
                         }

                         if (bWork)
                         {
                             // Only the first model record whose field 3 equals the station's
                             // model is used; if none matches, no station record is built, but the
                             // SIP user data below is still added.
                             foreach (var record in modelRecords)
                             {
                                 var strModel1 = record.Get(3);

                                 strType = "";
                                 if (strModel1 == strModel)
                                 {
                                     strType = record.Get(TYPE_FID);
                                     strSet = record.Get(SET_FID);
                                     string alias;
                                     // Alias lookup is by the upper-cased type and, when found,
                                     // the alias replaces the type everywhere it is used
                                     // afterwards, including the SIPCC and 4620 checks.
                                     if (aliases.TryGetValue(strType.ToUpper(),  out alias))
                                     {
                                         strType = alias;
                                     }
                                     var recordNew = new NetTableRecord();
                                     
                                     recordNew.Set(EXTENSION_FID, strExtn);
                                     recordNew.Set(TYPE_FID, strType);
                                     recordNew.Set(SET_FID, strSet);

                                     // The name is "Last, First" when both are set, the last name
                                     // alone when only the first name is empty, and the extension
                                     // when both are empty; with last "A" and first "B" it becomes
                                     // "A, B".
                                     if ((strLastName == "") && (strFirstName == ""))
                                         recordNew.Set(NAME_FID, strExtn);
                                     else if (strFirstName == "")
                                         recordNew.Set(NAME_FID, strLastName);
                                     else
                                         recordNew.Set(NAME_FID, strLastName + ", " + strFirstName);
                                     // The emergency location extension is set to the station's
                                     // own extension.
                                     recordNew.Set(EMERGENCY_LOC_EXT, strExtn);
                                     // The station-detail target records only the model name; the
                                     // station target copies the model's fields, the source
                                     // station's fields and its buttons.
                                     if (target == HSMTConfig.TARGET.StationDetail)
                                     {
                                         recordNew.Set(MODEL_NAME_FID, strModel1);
                                     }
                                     else
                                     {
                                         foreach (var recordFid in record.Keys())
                                         {
                                             // Fields 1 and 3 and the extension and name are not
                                             // copied from the model, since the new record already
                                             // holds the station's own values for extension and
                                             // name.
                                             if ((recordFid == 3) || (recordFid == 1) || (recordFid == EXTENSION_FID) || (recordFid == NAME_FID))
                                             {
                                                 continue;
                                             }
                                             recordNew.Set(recordFid, record.Get(recordFid));
                                         }

                                         // The loop visits the whole dictionary but only acts on
                                         // the entry whose key is this extension.
                                         if (m_StationAllData.ContainsKey(strExtn))
                                         {
                                             foreach (var keyPair in m_StationAllData)
                                             {
                                                 if (keyPair.Key != strExtn) continue;
                                                 var oriStationData = keyPair.Value;
                                                 foreach (var recordFid in oriStationData.Keys())
                                                 {
                                                     // Identity, type, set, name, port, third-party call
                                                     // control type and SIP trunk fields are kept from
                                                     // the new record rather than the source station.
                                                     if ((recordFid == 3) || (recordFid == 1) || (recordFid == EXTENSION_FID) ||
                                                         (recordFid == TYPE_FID) || (recordFid == SET_FID) || (recordFid == NAME_FID) || (recordFid == PORT_FID) ||
                                                         (recordFid == TYPE_OF_3PCC_FID) || (recordFid == SIP_TRUNK_FID))
                                                     {
                                                         continue;
                                                     }
                                                     // Every remaining source field value is tested as a
                                                     // button type, so ordinary non-button values pass
                                                     // through the same copy rules when they are not on
                                                     // an exclusion list.
                                                     if (oriStationData.Get(recordFid) == "abrv-dial")
                                                     {
                                                         ConvertToAutoDial(oriStationData, recordNew, recordFid);
                                                     }
                                                     else if ((oriStationData.Get(recordFid) == "busy-ind")
                                                         || (oriStationData.Get(recordFid) == "brdg-appr")
                                                         || (oriStationData.Get(recordFid) == "autodial"))
                                                     {
                                                         recordNew.Set(recordFid, oriStationData.Get(recordFid));
                                                         GetButtonData(oriStationData, recordFid);
                                                     }
                                                     else if (strType.Contains("SIPCC"))
                                                     {
                                                         // For SIPCC types serv-obsrv is rewritten only when
                                                         // the target device's major version is 7 or higher;
                                                         // the device is opened again each time such a button
                                                         // is met.
                                                         if (oriStationData.Get(recordFid) == "serv-obsrv")
                                                         {
                                                             var sVCM = CheckDeviceType(sTargetCMConfig);
                                                             if (sVCM >= 7)
                                                             {
                                                                 recordNew.Set(recordFid, "sip-sobsrv");
                                                                 DoLog("Info", "Button 'serv-obsrv' is converted to 'sip-obsrv' for station " + strExtn);
                                                             }
                                                             else
                                                             {
                                                                 DoLog("Warning", "Button 'serv-obsrv' is not supported by SIP station for versions below 7.0X series");
                                                             }
                                                         }
                                                         else if (allFilteredButtonTypes.Contains(oriStationData.Get(recordFid)) == false)
                                                         {
                                                             if (strType.Contains("4620"))
                                                             {
                                                                 recordNew.Set(recordFid, oriStationData.Get(recordFid));
                                                             }
                                                             else if (oriStationData.Get(recordFid) != "inspect")
                                                             {
                                                                 recordNew.Set(recordFid, oriStationData.Get(recordFid));
                                                             }
                                                         }
                                                         else
                                                         {
                                                             DoLog("Warning", "Button '" + oriStationData.Get(recordFid)
                                                                 + "' is not supported by SIP station " + strExtn);
                                                         }
                                                     }
                                                     else if ((allFilteredButtonTypes.Contains(oriStationData.Get(recordFid)) == false)
                                                         && (allFilteredButtonTypes_SIPCC.Contains(oriStationData.Get(recordFid)) == false))
                                                     {
                                                         // For other types a value is copied only when it is
                                                         // on neither exclusion list; "inspect" is dropped
                                                         // unless the type contains "4620".
                                                         if (strType.Contains("4620"))
                                                         {
                                                             recordNew.Set(recordFid, oriStationData.Get(recordFid));
                                                         }
                                                         else if (oriStationData.Get(recordFid) != "inspect")
                                                         {
                                                             recordNew.Set(recordFid, oriStationData.Get(recordFid));
                                                         }
                                                     }
                                                     else
                                                     {
                                                         DoLog("Warning", "Button '" + oriStationData.Get(recordFid) + "' is not supported by SIP station " + strExtn);
                                                     }
                                                 }
                                             }
                                         }
                                         // Buttons are placed only after all fields are processed,
                                         // so rows written by GetButtonData and GetAbbrDialSystem
                                         // for this extension are already in Buttons.
                                         AddButtons(recordNew, strExtn, strType, strDomain);
                                     }
                                     // New records are marked with "n" in the generated field
                                     // before being added to the form.
                                     recordNew.Set(GENERATED_FID, "n");
                                     stationRecords.Add(recordNew);
                                     AddSubscriberRow(strExtn, strType);
                                     break;
                                 }
                             }
                             // User data is added for every processed station with a model,
                             // whether or not a model record matched.
                             PvnAsmSipUser.Station_Data OPNDStationData =
                                 new PvnAsmSipUser.Station_Data(strExtn, strDomain, strFirstName, strLastName, strType, SMGR_DEFAULT_LANGUAGE, strSecurityCode);
                             PvnAsmSipUser.Instance.AddStationData(OPNDStationData);
                         }
                     }
                 }
                 // The security code files are built from the Station table and the final station
                 // records; a failure is only logged and the migration continues.
                 if (!createStationExtensionSecurityCodeFiles(Station, stationRecords, sTargetCMConfig))
                 {
                     DoLog("Warning", "Error processing status station %1 table");
                 }
                 else
                 {
                     DoLog("Info", "Done creating MACAdress files");
                 }

                 ReportProgress(0, "");

                 // Target tables are loaded only when there is at least one user or button to add.
                 if ((PvnAsmSipUser.Instance.StationData.Count > 0 ) || (PvnAsmSipUser.Instance.StationButtons.Count > 0 ) )
                 {
                     //Load the SMGR table on the disk
                     DoLog("Info", "Loading Target SIP User tables");
                     PvnAsmSipUser.Instance.Load(sAsmConfig, this);
                     // Loading that yields no table records counts as failure; the exception is
                     // raised after ExceptionHandled is set and ends in this method's own catch,
                     // which cancels the run.
                     if (PvnAsmSipUser.Instance.AsmTableRecs.Count == 0)
                     {
                         ReportProgress(100, "Migration Failed!");
                         ExceptionHandled = true;
                         throw new Exception("Failed to load Target SMGR tables");
                     }
                     DoLog("Info", "Loading Target SIP User tables complete");

                     //Clear remaining existing records that might start sequence, not to have any logs
                     PvnAsmSipUser.Instance.ClearAsmTables(HSMTConfig.Instance.Replace);
                     if (HSMTConfig.Instance.Replace == HSMTConfig.REPLACE.DeleteAll)
                     {
                         DoLog("Info", "Existing records removed from target SMGR SIP User tables.");
                     }
                     DoLog("Info", "Populating target SIP User tables");

                     // Users, buttons and private contacts are added in that order, each loop with
                     // its own cancel check and progress count starting from 0.
                     index = 0;
                     foreach (var stationData in PvnAsmSipUser.Instance.StationData)
                     {
                         if (Canceled)
                         {
                             DoLog("Warning", "Operation Canceled");
                             ReportProgress(100, "Operation Canceled");
                             return;
                         }

                         var percent = index * 100 / PvnAsmSipUser.Instance.StationData.Count;
                         index++;
                         ReportProgress(percent, "Populating target SMGR SIP User tables");
                         if (PvnAsmSipUser.Instance.AddSipUsers(stationData,
                             PvnAsmSipUser.Instance.communicationProfileSettings))
                         {
                             DoLog("Info",
                                 stationData.Extension + " added to target SMGR SIP User and SIP User Comm. Profile tables.");
                         }
                         else
                         {
                             DoLog("Error",
                                 "Failed to add " + stationData.Extension + " to target SMGR SIP User and SIP User Comm. Profile tables.");
                         }
                     }

                     index = 0;
                     foreach (var stationButton in PvnAsmSipUser.Instance.StationButtons)
                     {
                         if (Canceled)
                         {
                             DoLog("Warning", "Operation Canceled");
                             ReportProgress(100, "Operation Canceled");
                             return;
                         }

                         var percent = index * 100 / PvnAsmSipUser.Instance.StationButtons.Count;
                         index++;
                         ReportProgress(percent, "");
                         if (PvnAsmSipUser.Instance.AddSipUserButton(stationButton))
                         {
                             DoLog("Info",
                                 "Added station " + stationButton.Extension + " button " +
                                 stationButton.KeyNum + " to target SMGR SIP User Buttons table.");
                         }
                         else
                         {
                             DoLog("Error",
                                 "Failed to add station " + stationButton.Extension + " button " +
                                 stationButton.KeyNum + " to target SMGR SIP User Buttons table.");
                         }
                     }

                     index = 0;
                     foreach (var stationenObject in PvnAsmSipUser.Instance.PrivateContacts)
                     {
                         if (Canceled)
                         {
                             DoLog("Warning", "Operation Canceled");
                             ReportProgress(100, "Operation Canceled");
                             return;
                         }

                         var percent = index * 100 / PvnAsmSipUser.Instance.PrivateContacts.Count;
                         index++;
                         ReportProgress(percent, "");
                         if (PvnAsmSipUser.Instance.AddSipUserPrivateContats(stationenObject))
                         {
                             DoLog("Info",
                                 "Added station " + stationenObject.Extension + " contact " + stationenObject.ContactName +
                                 " to target SMGR SIP User Private Contacts tables.");
                         }
                         else
                         {
                             DoLog("Error",
                                 "Failed to add station " + stationenObject.Extension + " contact " + stationenObject.ContactName +
                                 " to target SMGR SIP User Private Contacts tables.");
                         }
                     }

                     DoLog("Info", "Populating target SIP User tables complete");
                 }
                 else
                 {
                     DoLog("Warning", "No valid extension data available to populate target SMGR SIP User tables.");
                 }

                 // The station form and target tables are saved only after every loop finishes, so
                 // cancelling inside a loop leaves both unsaved.
                 BaseDevice.SaveForm(stationRecords, strFileName);

                 PvnAsmSipUser.Instance.SaveAsmTables();

             }
             catch (Exception exc)
             {
                 Canceled = true;
                 DoLog("Error", exc.Message);
                 DoLog("Warning", "Operation Canceled");
                 ReportProgress(100, "Operation Canceled");
                 return;
             }
         }

        public void AddLabels(ref PvnAsmSipUser.Station_Buttons stnButtons)
        {
            // With no label rows there is nothing to match, and the button keeps its label.
            if (this.ButtonLabel.Rows.Count == 0)
                return;

            // Quotes in the extension are doubled for the filter expression, as in AddButtons.
            var foundRows =
                this.ButtonLabel.Select("Extension='" + (stnButtons.Extension ?? string.Empty).Replace("'", "''") + "'");

            foreach (DataRow dr in foundRows)
            {
            
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }

                var keyNum = dr[KEYNUM_COLUMN].ToString();
                var label = dr[LABEL_COLUMN].ToString();
                // The first row with the same key number and a non-empty label wins; rows with
                // empty labels are passed over.
                if (keyNum == stnButtons.KeyNum && !string.IsNullOrEmpty(label))
                {
                    stnButtons.Label = label;
                    break;
                }
            }

            return;
        }

        /// <summary>
        /// This method is used to complete the migration report.
        /// </summary>
        public void CompleteMigrationReport()
        {
            // The migrated count is the number of subscriber rows at the time this is called.
            Summary.AddSummaryRow("Number of stations migrated", this.tableSubscribers.Rows.Count.ToString());
            DoLog("Info", "Done");
            ReportProgress(100, "Migration complete!");
        }

        /// <summary>
        /// This method is used to open a Pvn Form.
        /// </summary>
        /// <param name="formName"></param>
        /// <returns></returns>
        private List<NetTableRecord> OpenForm(string formName, bool bCreate)
        {
            // When loading fails and bCreate is set, the still-empty list is saved to create the
            // form and returned; if that save fails too, or bCreate is false, the result is null.
            var pvnRecords = new List<NetTableRecord>();
            try
            {
                pvnRecords = BaseDevice.LoadForm(formName);
            }
            catch
            {
                if (bCreate)
                {
                    try
                    {
                        BaseDevice.SaveForm(pvnRecords, formName);
                    }
                    catch
                    {
                        return null;
                    }
                        
                }
                else
                {
                    return null;
                }
            }
            return pvnRecords;
        }
        /// <summary>
        /// This method is used to get the list of Button types used for Filtering.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>

        private List<string> getFilteredButtonTypes(string type)
        {
            // The exclusion file has "[name]" section headers followed by one button type per
            // line; lines before the first header belong to the section with an empty name. With a
            // section "[SIPCC]" followed by "foo", type "SIPCC" returns ["foo"].
            var btnlist = new List<string>();
            var path = Path.Combine(HSMTConfig.Instance.HSMTprogFilesPath, HSMTConfig.Instance.ToolName);
            var filepath = Path.Combine(path, EXCLUDED_BUTTON_TYPES_FILE);
            if (File.Exists(filepath))
            {
                var stationTypeToLook = "";
                var lines = File.ReadAllLines(filepath);
                foreach (string line in lines)
                {
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    // Lines are not trimmed, so a header or entry with stray spaces does not
                    // match; empty lines are skipped before indexing so line[0] is safe.
                    if (line[0] == '[' && line[line.Length - 1] == ']')
                    {
                        stationTypeToLook = line.Substring(1, line.Length - 2);
                    }
                    else if (stationTypeToLook.Equals(type))
                    {
                        btnlist.Add(line);
                    }
                    
                }
            }
            else
            {
                // A missing file logs an error and returns an empty list, so no button type is
                // excluded.
                DoLog("Error", "Button exclusion list not loaded");
            }
            return btnlist;
        }
    }
}

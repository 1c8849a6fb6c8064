using System;
using System.Collections.Generic;
using System.Data;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.HSMT.Data;

namespace Galdevia.ProVision.NMT.Data {
    public partial class NMTDataSet : global::System.Data.DataSet {
        /// <summary>
        /// Builds the mnemonics for the extension's abbreviated-dial buttons. Each one goes to
        /// sFeatures1, or to sFeatures2 when the 70-character total would overflow. Up to three
        /// lists are written to fields counted up from ABBR_LIST_FID and ABBR_LIST_IDX_FID, and the
        /// SSU list is added last if a slot is left.
        /// </summary>
        private void AddAbbreviatedDial(NetTableRecord record, String sExt, String sType, String sKEM, ref String sFeatures1, ref String sFeatures2, String SSU)
        {
            // listCount is the 1-based list number used in the L and SC mnemonics. It and both
            // field ids advance together, one step per new list.
            int listCount = 1;
            int list_name_fid = ABBR_LIST_FID;
            int list_ext_fid = ABBR_LIST_IDX_FID;
            // ListNum maps to (list number, name field id, index field id).
            Dictionary<string, Tuple<int, int, int>> used_lists = new Dictionary<string, Tuple<int, int, int>>();
            DataRow[] rows2 = this.AbbrDialUser.Select("Extension='" + sExt + "'");
            foreach (DataRow row2 in rows2)
            {
                bool bNewAbbrev = false;
                NMTDataSet.AbbrDialUserRow AbbrDialUserRow = (NMTDataSet.AbbrDialUserRow)row2;
                var sListNum = ((NMTDataSet.AbbrDialUserRow)row2).ListNum;
                NMTDataSet.AbbrDialListRow AbbrDialListRow = null;
                if (!String.IsNullOrEmpty(sListNum))
                {
                    DataRow[] rowx = this.AbbrDialList.Select("ListNum='" + sListNum + "'");
                    // A row whose list is not in AbbrDialList is skipped whole, with no log and no
                    // button removed.
                    if (rowx.Length == 0)
                    {
                        continue;
                    }
                    AbbrDialListRow = (NMTDataSet.AbbrDialListRow)rowx[0];
                    if (!used_lists.ContainsKey(sListNum))
                    {
                        // Only three distinct lists fit; a row bringing a fourth is logged and its
                        // button is removed from Buttons.
                        if (used_lists.Count >= 3)
                        {
                            DoLog("Warning", "more than 3 abbreviated-dialing lists for extension " + sExt + " list " + sListNum);
                            RemoveHTLSCLButton(sExt, AbbrDialUserRow.KeyNum);
                            continue;
                        }
                        bNewAbbrev = true;
                        used_lists.Add(sListNum, Tuple.Create(listCount, list_name_fid, list_ext_fid));
                        listCount++;
                        list_name_fid++;
                        list_ext_fid++;
                    }
                }
                String sLocation = "";
                // Int16.Parse throws on a KeyNum that is not a number or lies outside the Int16
                // range.
                int nKeyNum = Int16.Parse(AbbrDialUserRow.KeyNum);
                int nKEM_count = 0;
                int nPageNum = -1;
                int nButtonsPerPage = 32;
                // AOM pages hold 16 base buttons, all others 32.
                if (sKEM.Equals("AOM"))
                    nButtonsPerPage = 16;
                if (nKeyNum > nButtonsPerPage - 1)
                {
                    switch (sKEM)
                    {
                        case "KEM2":
                            nKEM_count = 24;
                            break;
                        case "KEM3":
                            nKEM_count = 18;
                            break;
                        case "KEM4":
                            nKEM_count = 12;
                            break;
                        case "KBA":
                            nKEM_count = 22;
                            break;
                        case "DBA":
                            nKEM_count = 8;
                            break;
                        case "AOM":
                            nKEM_count = 22;
                            break;
                    }
                    // An unknown KEM leaves the key number unchanged and the location empty.
                    if (nKEM_count != 0)
                    {
                        // Pages are 1-based here: on KEM2, key 60 gives (60 - 32) / 24 + 1 = 2,
                        // location "M2", and key 28 % 24 = 4.
                        nPageNum = ((nKeyNum - (nButtonsPerPage)) / nKEM_count) + 1;
                        sLocation = "M" + nPageNum.ToString();
                        nKeyNum = ((nKeyNum - (nButtonsPerPage)) % nKEM_count);
                    }
                }
                string sKeyNumString = nKeyNum.ToString();
                string sFeature = "";
                // The type checks run in turn, so a later match overwrites sFeature. Types with
                // "500" get no key number or location.
                if (AbbrDialUserRow.Type.Equals("HOTD"))
                {
                    if (sType.Contains("500"))
                    {
                        sFeature = " HTLN" + ChangedExtension(AbbrDialUserRow.HotLineEntry);
                    }
                    else
                    {
                        sFeature = " HTL" + sKeyNumString + sLocation + "N" + ChangedExtension(AbbrDialUserRow.HotLineEntry);
                    }
                }


                if (AbbrDialUserRow.Type.Equals("HOTL"))
                {
                    if (sType.Contains("500"))
                    {
                        // The list number is the one assigned in used_lists, not ListNum itself.
                        sFeature = " HTLL" + used_lists[sListNum].Item1 + "E" + AbbrDialUserRow.HotLineEntry;
                    }
                    else
                    {
                        sFeature = " HTL" + sKeyNumString + sLocation + "L" + used_lists[sListNum].Item1 + "E" + AbbrDialUserRow.HotLineEntry;
                    }
                }
                if (AbbrDialUserRow.Type.Equals("HOTI"))
                {
                    if (sType.Contains("500"))
                    {
                        sFeature = " HTLIN" + ChangedExtension(AbbrDialUserRow.HotLineEntry);
                    }
                    else
                    {
                        // The entry is "A-B-flag". Without a dash all three parts are empty.
                        string sExtA = SplitHotLineEntry(AbbrDialUserRow)[0];     // first number is station A 
                        DataRow[] rows1 = this.AbbrDialUser.Select("Extension='" + sExtA + "'");

                        String sExtB = "";
                        String sIlog = "";
                        foreach (NMTDataSet.AbbrDialUserRow AbbrDialUserRow1 in rows1)
                        {
                            // Station A's own rows are searched for one pointing back at this
                            // extension. The last such row wins.
                            if (SplitHotLineEntry(AbbrDialUserRow1)[0] == AbbrDialUserRow.Extension)
                            {
                                sExtB = SplitHotLineEntry(AbbrDialUserRow1)[1];  // second number is station B 
                                sIlog = SplitHotLineEntry(AbbrDialUserRow1)[2];
                            }
                        }
                        // With no reverse row the intercom is one-way: B is A, and this row's own
                        // flag is used.
                        if (sExtB.Length == 0)
                        {
                            sExtB = sExtA;
                            sIlog = SplitHotLineEntry(AbbrDialUserRow)[2];
                            DoLog("Info", "Configured one-way Hotline Intercom button on station " + AbbrDialUserRow.Extension + " button " + AbbrDialUserRow.KeyNum);
                        }
                        String selector = "";
                        // Any flag other than V or R leaves selector empty, so the mnemonic ends
                        // in "F" plus ChangedExtension of "".
                        switch (sIlog)      // see User Guide ITNx508 P156
                        {
                            case "V":
                                selector = sExtB;       // Option Intercom And C, only allow station call set B
                                break;

                            case "R":
                                selector = SplitHotLineEntry(AbbrDialUserRow)[1];     // Bridged Intercom, allow station call each other.
                                break;
                        }

                        sFeature = " HTLI" + sKeyNumString + sLocation + "N" + ChangedExtension(sExtB) + "F" + ChangedExtension(selector);
                    }


                }
                // For "500" types this replaces whatever the checks above built.
                if (sType.Contains("500") && (AbbrDialUserRow.Type.Equals("TIMP") || AbbrDialUserRow.Type.Equals("BIMP")))
                {
                    sFeature = " " + AbbrDialUserRow.Type + AbbrDialUserRow.HotLineEntry;
                }

                if (!sType.Contains("500"))
                {
                    if (AbbrDialUserRow.Type.Equals("SCU") || AbbrDialUserRow.Type.Equals("SCC")
                        || AbbrDialUserRow.Type.Equals("SSU") || AbbrDialUserRow.Type.Equals("SSC"))
                    {
                        string sTypeSSUorSSC = "";
                        if (AbbrDialUserRow.Type.ToString().EndsWith("U"))
                        {
                            sTypeSSUorSSC = "U";    // Change to U
                        }
                        if (AbbrDialUserRow.Type.ToString().EndsWith("C"))
                        {
                            sTypeSSUorSSC = "C";    // Change to C
                        }
                        // KeyNum is compared as stored, before any page reduction. Key 23 gets SCK
                        // with no key number or location.
                        if (AbbrDialUserRow.KeyNum.ToString().Equals("23"))
                        {
                            sFeature = " SCK" + sTypeSSUorSSC + used_lists[sListNum].Item1.ToString();
                        }
                        else
                        {
                            sFeature = " SCB" + sKeyNumString + sLocation + sTypeSSUorSSC + used_lists[sListNum].Item1.ToString();
                        }
                    }


                    if (AbbrDialUserRow.Type.Equals("PVR") || AbbrDialUserRow.Type.Equals("PVN"))     //  They don't work
                    {
                        String sHTLN = "1234";
                        sFeature = " HOTL" + sKeyNumString + sLocation + "N" + sHTLN;
                        DoLog("Warning", "Brdg-appr to a private line assigned on on station " + AbbrDialUserRow.Extension + " button " + AbbrDialUserRow.KeyNum + ". TAC update to Feature '" + sFeature + "' required!");
                    }
                }
              
                // The limit counts both fields and the new text. With sFeatures1 at 50, sFeatures2
                // at 10 and a new mnemonic of 8, the total is 68, so it still goes to sFeatures1.
                if ((sFeature.Length + sFeatures1.Length + sFeatures2.Length) <= 70)
                {
                    sFeatures1 += sFeature;
                    if (AbbrDialListRow != null)
                    {
                        // List fields are written only when the mnemonic fits, so a list whose
                        // buttons all overflow leaves its fields empty.
                        record.Set(used_lists[sListNum].Item2, "group");
                        record.Set(used_lists[sListNum].Item3, AbbrDialListRow.CMListNum);
                    }
                }
                else
                {
                    if ((sFeature.Length + sFeatures2.Length) <= 70)
                    {
                        if ((sFeatures2.Length == 0))
                        {
                            // The first mnemonic in sFeatures2 loses its leading space so the
                            // field starts with text.
                            sFeature = sFeature.Trim();
                        }
                        sFeatures2 += sFeature;
                        if (AbbrDialListRow != null)
                        {
                            record.Set(used_lists[sListNum].Item2, "group");
                            record.Set(used_lists[sListNum].Item3, AbbrDialListRow.CMListNum);
                        }
                    }
                    else
                    {
                        DoLog("Warning", "Could not add mnemonic " + sFeature + " - Features fields are full for " + sExt);
                        RemoveHTLSCLButton(sExt, AbbrDialUserRow.KeyNum);
                        // listCount and the field ids are not rolled back, so the next new list
                        // takes the following number and fields.
                        if (bNewAbbrev)
                        {
                            used_lists.Remove(sListNum);
                        }
                    }
                }
            }

            // The SSU list only takes a list slot and fields; it adds no mnemonic.
            rows2 = this.AbbrDialList.Select("ListNum='" + SSU + "'");
            foreach (DataRow row2 in rows2)
            {
                var sListNum = ((NMTDataSet.AbbrDialListRow)row2).ListNum;
                NMTDataSet.AbbrDialListRow AbbrDialListRow = null;
                if (SSU == sListNum && rows2.Length != 0)
                {
                    AbbrDialListRow = (NMTDataSet.AbbrDialListRow)rows2[0];
                    if (!used_lists.ContainsKey(SSU))
                    {
                        if (used_lists.Count >= 3)
                        {
                            // Unlike the button rows, no button is removed when the SSU list finds
                            // no slot.
                            DoLog("Warning", "more than 3 abbreviated-dialing lists for extension " + sExt + " list " + SSU);
                        }
                        else
                        { 
                            used_lists.Add(sListNum, Tuple.Create(listCount, list_name_fid, list_ext_fid));
                            listCount++;
                            list_name_fid++;
                            list_ext_fid++;
                            if (AbbrDialListRow != null)
                            {
                                record.Set(used_lists[sListNum].Item2, "group");
                                record.Set(used_lists[sListNum].Item3, AbbrDialListRow.CMListNum);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With a dash, the array has exactly as many items as the entry has dash-separated parts.
        /// </summary>
        string[] SplitHotLineEntry(AbbrDialUserRow AbbrDialUserRow)
        {
            string[] stringArray = new string[3] { "", "", "" };
            if (AbbrDialUserRow.HotLineEntry.Contains("-"))
            {
                stringArray = AbbrDialUserRow.HotLineEntry.Split('-');
            }

            return stringArray;
        }

        private void RemoveHTLSCLButton(string sExt, string sKeyNum)
        {
            // Only the first matching button row is deleted.
            DataRow[] rows2 = this.Buttons.Select("Extension='" + sExt + "' AND KeyNum='" + sKeyNum + "'");
            if (rows2.Length != 0)
            {
                rows2[0].Delete();
                // AcceptChanges removes the deleted row at once, so later selects on Buttons no
                // longer see it. It also commits every other pending change in the table.
                this.Buttons.AcceptChanges();
            }
        }

        private string EditPersonalAbbrList(string sConfig, string sExt, string HotlineExt, int personalCnt)
        {
            return "";
        }

        /// <summary>
        /// Maps the extension's source button rows onto the station type's templates and writes
        /// features, data and labels into record.
        /// </summary>
        private void AddButtons(NetTableRecord record, string sExt, string sNewExt, string sType, string sSet, string sMWI, string sKEM, string sDomain)
        {
            StationButtons station_buttons = StationButtons.GetInstance();
            CMFeatureInfo cm_feature_info = CMFeatureInfo.GetInstance();
            string ext_new_ext = String.Empty; 
            // Logs show "new (old)" when the extension is renumbered.
            if (!sExt.Equals(sNewExt))
            {
                ext_new_ext = String.Format("{0} ({1})", sNewExt, sExt);
            }
            else
            {
                ext_new_ext = sNewExt;
            }
            // Fixed call appearances are assigned only when the new extension is not the MWI
            // extension.
            bool assignFixedCallAppr = !(sNewExt.Equals(sMWI));
            if (sType.Equals("1408") || sType.Equals("1415"))
            {
                // An empty CM_Version lets these two types through.
                if (!String.IsNullOrEmpty(CM_Version) && !CM_Version.Contains("Communication Manager 6"))
                {
                    DoLog("Error", "Station type " + sType + " assigned to " + ext_new_ext + " not supported in " + CMVersion);                
                    return;
                }
            }
            if (!station_buttons.IsSupported(sType))
            {
                DoLog("Error", "Cannot assign buttons. Station type " + sType + " assigned to " + ext_new_ext + " is not supported."); 
                return;
            }
            List<CMStationButton> buttons = station_buttons.GetButtonsList(sType, sKEM, assignFixedCallAppr);
            // Each fixed appearance writes the feature at its field id, the appearance number at
            // +256 and the MWI extension at +512. Field 10 uses 10, 266 and 522.
            if (assignFixedCallAppr && station_buttons.FixedCallApprs > 0)
            {
                int sCurAppr = 1;
                foreach (int iFID in station_buttons.FixedCallApprsFIDs)
                {
                    record.Set(iFID, "brdg-appr");
                    record.Set(iFID + 256, sCurAppr.ToString());
                    record.Set(iFID + 512, sMWI);
                    sCurAppr++;
                }
                MigrationDependency(sMWI, sExt);
            }
            List<char> modules = new List<char>();

            foreach (DataRow row in Buttons.Select("Extension='" + sExt + "'"))
            {
                bool bFoundStationButton;
                string sCMFeatureName = row[FEATURE_COLUMN].ToString();
                string sCMButtonLabel = row[LABEL_COLUMN].ToString();
                string sCMKeyNum = row[KEYNUM_COLUMN].ToString();      // original button number in migration output file

                if (!IsOKToMap(sCMFeatureName))
                {
                    DoLog("Warning", "Extension " + ext_new_ext + " button '" + sCMFeatureName + "' is not supported.");
                    continue;
                }
                // call-pkup is dropped on sets with softkeys, where the log says it already lives.
                if (sCMFeatureName.Equals("call-pkup") && station_buttons.HasSoftKeys(sType, sSet))
                {
                    DoLog("Info", "Extension " + ext_new_ext + " (type " + sType + ") has the '" + sCMFeatureName + "' feature programmed within the softkey button range.");
                    continue;
                }
                string sUserType = null;

                // voice-mail takes no button template; it sets the MWI fields and, unless Qsig,
                // the model's voice-mail field.
                if (sCMFeatureName.Equals("voice-mail"))
                {
                    if (NMTConfig.Instance.Voicemail != NMTConfig.VOICEMAIL.Qsig)
                    {
                        int nFID;
                        if ((nFID = station_buttons.GetVoiceMailFid(sType)) != 0)
                        {
                            record.Set(nFID, row[DATA1_COLUMN].ToString());
                        }
                        sUserType = "sip-adjunct";
                    }
                    else
                    {
                        sUserType = "qsig-mwi";
                    }
                    record.Set(MWI_SERV_USER_TYPE_FID, sUserType);
                    record.Set(MSG_LAMP_EXT, sMWI);
                }
                else
                {
                    bFoundStationButton = false;
                    // This return leaves the whole extension, so buttons already written for it
                    // stay and the remaining rows are not processed.
                    if (!sCMFeatureName.Equals("call-appr") && !station_buttons.IsProgrammable(sType))
                    {
                        DoLog("Error", "Cannot assign buttons. Model " + sType + " assigned to " + ext_new_ext + " is not programmable.");
                        return;
                    }
                    int feature_data_count = cm_feature_info.GetNumData(sCMFeatureName);
                    // First pass: take an unused template already carrying the same feature. Its
                    // data and label are not written.
                    foreach (CMStationButton button in buttons)    // try matching for the same feature
                    {
                        if (button.Feature.Equals(sCMFeatureName))
                        {
                            if (button.IsUsed == false)          // this button(template) is found, no need to match unused feature
                            {
                                button.IsUsed = true;
                                bFoundStationButton = true;
                                break;
                            }
                        }
                    }
                    if (bFoundStationButton == false)    // didn't find same feature.  match unused feature button
                    {
                        // 'b' is the base keys; KEM pages 0 to 2 become '1' to '3', and any other
                        // page becomes ' ', which no template matches.
                        char chKeyTypeLoc = 'b';       // will be set to '1', '2' or '3' if the Station supports KEM's and buttons fall in the KEM 
                        int iKeyNum = Int16.Parse(row[KEYNUM_COLUMN].ToString());      // original button number in migration output file
                        int nKEM_count = 0;
                        int nPageNum = -1;
                        int nButtonsPerPage = 32;
                        if (sKEM.Equals("AOM"))
                            nButtonsPerPage = 16;
                        if (iKeyNum > nButtonsPerPage - 1)
                        {
                            if (station_buttons.IsNortelSet(sType, false) || station_buttons.IsSIPstation(sType))
                            {
                                switch (sKEM)
                                {
                                    case "KEM2":
                                        nKEM_count = 24;
                                        break;
                                    case "KEM3":
                                        nKEM_count = 18;
                                        break;
                                    case "KEM4":
                                        nKEM_count = 12;
                                        break;
                                    case "KBA":
                                        nKEM_count = 22;
                                        break;
                                    case "DBA":
                                        nKEM_count = 8;
                                        break;
                                    case "AOM":
                                        nKEM_count = 22;
                                        break;
                                }
                                if (nKEM_count != 0)
                                {
                                    // Pages are 0-based here, unlike the abbreviated-dial code. On
                                    // AOM, key 40 gives (40 - 16) / 22 = 1, so '2', and key 24 %
                                    // 22 = 2.
                                    nPageNum = ((iKeyNum - (nButtonsPerPage)) / nKEM_count);
                                    iKeyNum = ((iKeyNum - (nButtonsPerPage)) % nKEM_count);
                                }

                                // With an unknown KEM nPageNum stays -1, so the button gets ' '
                                // and no template matches.
                                if (nPageNum == 0)
                                    chKeyTypeLoc = '1';   // 120-144
                                else if (nPageNum == 1)
                                    chKeyTypeLoc = '2';  // 145-169
                                else if (nPageNum == 2)
                                    chKeyTypeLoc = '3';   // 170-194

                                else
                                    chKeyTypeLoc = ' '; // no match

                            }
                        }

                        // Takes the first unused template, in list order, with the same location
                        // and a key number not below the original.
                        CMStationButton foundButton = buttons.Find(x =>
                        {

                            int foundValue = Int32.Parse(x.KeyNum);
                            if (foundValue >= iKeyNum)      // try to assign original button, but ok to assign to higher button number if that one is used.
                            {
                                return x.KeyType == chKeyTypeLoc && !x.IsUsed;   // match unused feature which has same chKeyTypeLoc       
                            }
                            return false;
                        });

                        if (foundButton != null)
                        {
                            // These continues move to the next source row, so the not-assigned
                            // warning below is not logged for this row.
                            if (foundButton.KeyType == 'f' || !String.IsNullOrEmpty(foundButton.Feature))
                            {   //station_buttons should not assign anything to fixed keys or to keys that already carry a feature.
                                continue;
                            }
                            if (NMTConfig.Instance.IsGfMigration)
                            {
                                if (iKeyNum >= station_buttons.FixedCallApprs)
                                { 
                                    // for X migrations, we still need to migrate shared appearances for fixed call-appr and fixed mWI brdg-appr.
                                    // In that case we wont need to fail or log or skip appr itself, station-button redistribution 
                                    // will take care of all details.
                                    // but make sure if optional buttons are removed they popped from data itself and are not processed here.
                                    // Ex: g1-multiple-appr   this migration will have 6 fixed buttons (BTNID 1,2,3,4,5 and 6  with 6 being msg-waiting member)
                                    // and 20 optional appearnce buttons(CM BTNIDS: 7 - 26).The buttons after BTN ID 26 are extra.
                                    // so here   nKeyNum >= stn_but.FixedCallApprs will be 7>=6.gets executed.
                                }
                                else if (sCMFeatureName == "call-appr")     // BTN ID 1,2,3,4,5
                                {
                                    // in g1-multiple-appr   this migration will have 6 fixed buttons (BTNID 1,2,3,4,5 and 6  with 6 being msg-waiting member)
                                    // and 20 optional appearnce buttons(CM BTNIDS: 7 - 26).The buttons after BTN ID 26 are extra.
                                    // so here   nKeyNum < stn_but.FixedCallApprs will be 1,2,3,4,5 < 6.in all these case we will skip this button( CM BTN = 1,2,3,4,5)
                                    // because station_migration will handle this.

                                    continue;
                                }
                                else if (sCMFeatureName == "brdg-appr" && row[DATA1_COLUMN].ToString() == sMWI)   //  6 will be brdg appearnce of m-w-b      
                               {
                                    // here even if we have assigned mWBofG1-m-a as optional appearnce button we wont assign it to station_cm programming
                                    // because it will be migrated by station_migration.
                                    continue;
                                }
                            }
                            else
                            {
                                // Call-appearance templates take only call-appr, brdg-appr or
                                // abrdg-appr.
                                if (foundButton.KeyType == 'c' &&
                                    !sCMFeatureName.Equals("call-appr") &&  !sCMFeatureName.Equals("brdg-appr") && !sCMFeatureName.Equals("abrdg-appr"))
                                {
                                    continue;   // call-appearance buttons only take call-appr, brdg-appr or abrdg-appr
                                }
                            }
                            if (sCMFeatureName.Equals("autodial"))
                            {
                                // Autodial data is written only for one-way entries.
                                if (row[DATA2_COLUMN].ToString() != "one-way")
                                {
                                    feature_data_count = 0;
                                }
                            }

                            if (foundButton.KeyType == 'e' ||
                                foundButton.KeyType == '1' ||
                                foundButton.KeyType == '2' ||
                                foundButton.KeyType == '3'
                               )
                            {
                                // Each module is added once per key type, with the KEM count of
                                // the row that first reaches it.
                                if (!modules.Contains(foundButton.KeyType))
                                {
                                    station_buttons.addModule(foundButton.KeyType, record, nKEM_count);
                                    modules.Add(foundButton.KeyType);
                                }
                               
                            }
                            // The template is marked used before the override check, so an
                            // overridden key stays taken.
                            foundButton.Feature = sCMFeatureName;
                            foundButton.IsUsed = true;

                            int nButtonFID = foundButton.Fid;

                            if (station_buttons.IsModelButtonsOverride(sType) && record.Get(nButtonFID).Length > 0)
                            {
                                DoLog("Warning", "Model override: '" + sCMFeatureName + "' not assigned to station " +  ext_new_ext + " button " + iKeyNum.ToString());
                                bFoundStationButton = true;
                                continue;
                            }

                            record.Set(nButtonFID, sCMFeatureName);
                            bFoundStationButton = true;
                            String sDataX = row[DATA1_COLUMN].ToString();
                            String sDataIDCP = row[DATA2_COLUMN].ToString();
                            string sDataFallback = row[DATA3_COLUMN].ToString();
                            int nData_FID = nButtonFID;
                            switch (sCMFeatureName)
                            {
                                case "brdg-appr":
                                    // The dependency check uses the extension as found, before
                                    // renumbering.
                                    MigrationDependency(sDataIDCP, sExt);
                                    FtrRenumber(ref sDataIDCP);
                                    break;
                                case "autodial":
                                    FtrRenumber(ref sDataX);
                                    if (string.IsNullOrEmpty(sCMButtonLabel))
                                        sCMButtonLabel = sDataX;
                                    break;
                            }

                            if (feature_data_count != 0)
                            {
                                // Both first values empty means no data is written, even when a
                                // fallback is present.
                                if (!(string.IsNullOrEmpty(sDataX) && string.IsNullOrEmpty(sDataIDCP)))
                                {
                                    int nCount = 0;
                                    for (int nData = 0; nData < feature_data_count; nData++)
                                    {
                                        string sFieldName = cm_feature_info.GetParam(sCMFeatureName, nData);

                                        // Data fields step 0x100 from the button field, so button
                                        // 0x20 uses 0x120, 0x220 and 0x320. A parameter with an
                                        // empty name uses a step but no value.
                                        nData_FID += 0x100;

                                        if (!string.IsNullOrEmpty(sFieldName))
                                        {
                                            switch (nCount)
                                            {
                                                case 0:
                                                    record.Set(nData_FID, sDataX);
                                                    break;
                                                case 1:
                                                    record.Set(nData_FID, sDataIDCP);
                                                    break;
                                                case 2:
                                                    record.Set(nData_FID, sDataFallback);
                                                    break;
                                            }
                                            nCount++;
                                        }
                                    }
                                }
                            }
                            //-----------------------------------------------------------------------------------
                            if (!sCMButtonLabel.Equals(""))
                            {
                                // M104 If we're g1-multapr or g1-msgbrdg migrations then kern-df numbering collides
                                // with fixed button id's, so just grab the next button.
                                int buttonToGo;
                                if (NMTConfig.Instance.IsGfMigration)
                                {
                                    buttonToGo = short.Parse(foundButton.KeyNum);
                                    buttonToGo++;
                                }
                                else
                                    buttonToGo = iKeyNum;
                                string nortel_button_id = buttonToGo.ToString();    // convert to string to be used by data member
                                int max_button_id = 9;
                                // Keys above 9, or above 8 for these, take the "F" prefix.
                                if (sType.Equals("CS1k-IP") || NMTConfig.Instance.IsGfMigration)
                                    max_button_id--;     // CS1k-IP has only 7 buttons, module buttons 8,9 and 10 do not exist
                                if (chKeyTypeLoc != 'b')    // 120-144 or 145-169 or 170-194
                                {
                                    // Module keys are counted from the first module key:
                                    // buttonToGo 5 on page 1 with a count of 24 gives "E29".
                                    nortel_button_id = (buttonToGo + nPageNum * nKEM_count).ToString();  // need to convert to universal
                                    nortel_button_id = "E" + nortel_button_id;
                                }
                                else if (buttonToGo > max_button_id)   // for sets that have less than 10 lines
                                {
                                    // On base keys, button 10 becomes "F10".
                                    nortel_button_id = "F" + nortel_button_id;
                                }
                                PvnAsmSipUser.Nortel_KeyData keyData = new PvnAsmSipUser.Nortel_KeyData(cm_feature_info, sDataX, sDataIDCP, sDataFallback);
                                PvnAsmSipUser.Nortel_Buttons setButtons = new PvnAsmSipUser.Nortel_Buttons(ChangedExtension(sExt), sDomain, nortel_button_id, sCMFeatureName, sCMButtonLabel, keyData);
                                PvnAsmSipUser.Instance.AddSetButtons(setButtons);
                            }
                            //-----------------------------------------------------------------------------------
                        }
                    }
                    if (bFoundStationButton == false)
                    {
                        string sLogMsg = string.Format("{0} (on original key {1})", sCMFeatureName, sCMKeyNum);
                        DoLog("Warning", sLogMsg + " not assigned to " + ext_new_ext);
                    }   // if (bFoundStationButton == false)	
                }
            }   // foreach.( DataRow row
        }

        private Dictionary<string, string> m_Alias = new Dictionary<string, string>();
        private List<string> usedSSU = new List<string>();
        private List<string> m_lMissingKeyData = new List<string>();
        /// <summary>
        /// Returns the form's records. If loading fails it saves and returns an empty list when
        /// bCreate is set, and otherwise returns null. Null is also returned when that save fails.
        /// </summary>
        private List<NetTableRecord> OpenForm(string formName, bool bCreate)
        {
            List<NetTableRecord> records = new List<NetTableRecord>();
            try
            {
                records = BaseDevice.LoadForm(formName);
            }
            catch
            {
                if (bCreate)
                {
                    try
                    {
                        BaseDevice.SaveForm(records, formName);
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
            return records;
        }

        /// <summary>
        /// Searches every customer config; the last DNB with this DN, and with this TN when one is
        /// given, supplies the value. An empty result means none matched. m_lDnbs is left holding
        /// the last config's list.
        /// </summary>
        private string GetDnbProperty(string sDN, string sTN, eDnbProperties eDnbProperty)
        {
            string sValue = "";
            foreach (var conf in m_dCustConfig)
            {
                var config = conf.Value;
                m_lDnbs = config.GetDNBs();
                var dnbTmp = m_lDnbs.FindAll(x => x.DN.Equals(sDN));
                foreach (var it in dnbTmp)
                {
                    if (it != null)
                    {
                        if (string.IsNullOrEmpty(sTN) || !(it.TN != sTN))
                        {
                            switch(eDnbProperty)
                            {
                                case eDnbProperties.DNB_TYPE:
                                    sValue = it.Type;
                                    break;

                                case eDnbProperties.DNB_BRIDGING:
                                    sValue = it.Bridging;
                                    break;
                            }
                        }
                    }
                }
            }
            return sValue;
        }

        /// <summary>
        /// Runs only when renumbering is on. The last Set row with that extension wins, and an
        /// unmatched value is left unchanged.
        /// </summary>
        private void FtrRenumber(ref string sDataX)
        {
            if (!NMTConfig.Instance.Renumbered)
            {
                return;
            }
            foreach (object t in Set.Rows)
            {
                NMTDataSet.SetRow SetRow = (NMTDataSet.SetRow)t;

                if (SetRow.Extension == sDataX)
                {
                    sDataX = SetRow.NewExtension;
                }
            }
        }

        /// <summary>
        /// Warns when the extension is not a Set row's new extension, or when that row has no
        /// model. The first matching row decides.
        /// </summary>
        private void MigrationDependency(string sDataX, string sExt)
        {
            if (String.IsNullOrEmpty(sDataX))
            {
                return;
            }

            bool bIsRowModelKnown = false;
            foreach (object t in Set.Rows)
            {
                NMTDataSet.SetRow SetRow = (NMTDataSet.SetRow)t;
                string one;
                if (SetRow.Extension == SetRow.NewExtension)
                {
                    one = SetRow.Extension;
                }
                else
                {
                    one = SetRow.NewExtension;
                }

                if (one == sDataX)
                {
                    bIsRowModelKnown = !string.IsNullOrEmpty(SetRow.Model);
                    break;
                }
            }

            if (!bIsRowModelKnown)
            {
                DoLog("Warning", string.Format("Station {0} has brdg-appr to {1} - this extension was not included in the migration.", sExt, sDataX));
            }
        }

        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        public NMTDataSet() {
            // BeginInit and EndInit bracket table creation so schema events wait until InitClass
            // is done.
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        protected NMTDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            // Binary form restores the tables in the base constructor, so only the member fields
            // are rebound here.
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            // The tables named in the stored schema are built as typed tables before the data is
            // merged in, so Merge fills typed tables instead of adding plain ones.
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["Log"] != null)) {
                    base.Tables.Add(new LogDataTable(ds.Tables["Log"]));
                }
                if ((ds.Tables["Set"] != null)) {
                    base.Tables.Add(new SetDataTable(ds.Tables["Set"]));
                }
                if ((ds.Tables["Model"] != null)) {
                    base.Tables.Add(new ModelDataTable(ds.Tables["Model"]));
                }
                if ((ds.Tables["Summary"] != null)) {
                    base.Tables.Add(new SummaryDataTable(ds.Tables["Summary"]));
                }
                if ((ds.Tables["Buttons"] != null)) {
                    base.Tables.Add(new ButtonsDataTable(ds.Tables["Buttons"]));
                }
                if ((ds.Tables["Subscribers"] != null)) {
                    base.Tables.Add(new SubscribersDataTable(ds.Tables["Subscribers"]));
                }
                if ((ds.Tables["AbbrDialUser"] != null)) {
                    base.Tables.Add(new AbbrDialUserDataTable(ds.Tables["AbbrDialUser"]));
                }
                if ((ds.Tables["AbbrDialList"] != null)) {
                    base.Tables.Add(new AbbrDialListDataTable(ds.Tables["AbbrDialList"]));
                }
                if ((ds.Tables["AbbrDialString"] != null)) {
                    base.Tables.Add(new AbbrDialStringDataTable(ds.Tables["AbbrDialString"]));
                }
                if ((ds.Tables["PickupGroup"] != null)) {
                    base.Tables.Add(new PickupGroupDataTable(ds.Tables["PickupGroup"]));
                }
                if ((ds.Tables["CovAnsGroup"] != null)) {
                    base.Tables.Add(new CovAnsGroupDataTable(ds.Tables["CovAnsGroup"]));
                }
                if ((ds.Tables["CovAnsGrpMember"] != null)) {
                    base.Tables.Add(new CovAnsGrpMemberDataTable(ds.Tables["CovAnsGrpMember"]));
                }
                if ((ds.Tables["Intercom"] != null)) {
                    base.Tables.Add(new IntercomDataTable(ds.Tables["Intercom"]));
                }
                if ((ds.Tables["DIG"] != null)) {
                    base.Tables.Add(new DIGDataTable(ds.Tables["DIG"]));
                }
                if ((ds.Tables["MultiSort"] != null)) {
                    base.Tables.Add(new MultiSortDataTable(ds.Tables["MultiSort"]));
                }
                if ((ds.Tables["CoveragePath"] != null)) {
                    base.Tables.Add(new CoveragePathDataTable(ds.Tables["CoveragePath"]));
                }
                if ((ds.Tables["CoverageRemote"] != null)) {
                    base.Tables.Add(new CoverageRemoteDataTable(ds.Tables["CoverageRemote"]));
                }
                if ((ds.Tables["ACD"] != null)) {
                    base.Tables.Add(new ACDDataTable(ds.Tables["ACD"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            // Data is read only after the schema is in place.
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public LogDataTable Log {
            get {
                return this.tableLog;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SetDataTable Set {
            get {
                return this.tableSet;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ModelDataTable Model {
            get {
                return this.tableModel;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SummaryDataTable Summary {
            get {
                return this.tableSummary;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ButtonsDataTable Buttons {
            get {
                return this.tableButtons;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SubscribersDataTable Subscribers {
            get {
                return this.tableSubscribers;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public AbbrDialUserDataTable AbbrDialUser {
            get {
                return this.tableAbbrDialUser;
            }
        }

    }
}
#pragma warning restore 1591

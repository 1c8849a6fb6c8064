/*
 * Reads the model and alias-station tables from a configuration folder into the dataset, and
 * writes the administration tables built from the dataset's rows back into that folder. Every
 * table follows the same path: OpenForm loads a .tbl file as a list of NetTableRecord, the method
 * clears the list or edits its first record, sets fields by numeric field id, and
 * BaseDevice.SaveForm writes the list back. Extensions written into records pass through
 * ChangedExtension, so the Set table must already hold its Model and NewExtension values.
 * CMOneTimeAdmin runs the table writers in a fixed order, gated by NMTConfig flags. Long loops
 * report through ReportProgress and stop early when Canceled is set, and counts of written records
 * go to SetMigratedTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Galdevia.ProVision.NMT.Data;
using Galdevia.ProVision.Common.CommonModel;
using static Galdevia.ProVision.HSMT.Data.HSMTDataSet;


namespace Galdevia.ProVision.NMT.Data
{
    public partial class NMTDataSet : global::System.Data.DataSet 
    {

        /// <summary>
        /// Loading the CM Models from model.tbl file in the migration folder
        /// </summary>
        /// <param name="sConfig"></param>
        public void LoadModel(string sConfig)
        {
            // The cancel flag is checked before anything changes, and again for each record below,
            // so a cancel partway through leaves Model holding only the rows added so far.
            if (Canceled)
            {
                this.DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return;
            }
            ReportProgress(0, "Loading Models");

            this.DoLog("Info", "Loading config " + sConfig);

            StationButtons stationButtons;
            try
            {
                // If StationButtons cannot be obtained, the method returns before Model is
                // cleared, so any earlier Model rows remain.
                stationButtons = StationButtons.GetInstance();
            }
            catch(Exception ex)
            {
                this.DoLog("Warning", "Cannot open CMModelKeyFids.xml. " + ex.Message);
                this.DoLog("Info", "Done");
                ReportProgress(100, "Loading Models failed");
                return;
            }

            string modelFile = Path.Combine(sConfig, "model.tbl");
            // Model is cleared before the file is opened, so a null result from OpenForm leaves
            // the table empty.
            Model.Rows.Clear();
            List<NetTableRecord> models = OpenForm(modelFile, false);
            if (models == null)
            {
                this.DoLog("Warning", "Table model cannot be opened.");
                this.DoLog("Info", "Done");
                ReportProgress(100, "Loading Models failed");
                return;
            }
            // After a successful open, a row with an empty name and an empty type is added first,
            // ahead of any row from the file.
            Model.AddModelRow("", "");
            int idx = 0;
            foreach (NetTableRecord model in models)
            {
                if (Canceled)
                {
                    this.DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }
                // The percentage is taken before the record is processed, so it runs below 100.
                // For example, with 4 records it reports 0, 25, 50 and 75, and the final call
                // after the loop reports 100.
                int percentage = (idx++ * 100) / models.Count;
                ReportProgress(percentage, "");

                string modelName = model.Get(MODEL_FID);
                // Records with an empty model name are skipped without logging.
                if (modelName == string.Empty) continue;
                // The type is read from a fixed field number. A record that has a name but no type
                // is logged as an error and is not loaded.
                string modelType = model.Get(5242624);
                if(string.IsNullOrEmpty(modelType))
                {
                    this.DoLog("Error", "No type for Model " + modelName + ", cannot be loaded");
                    continue;
                }
                string realmodelType;
                string fullType;
                // m_Alias is filled by LoadAlias, so LoadAlias must run first for aliases to
                // resolve. If "A" maps to "B", support is checked against "B", the log shows "A
                // (alias B)", and the row still stores "A".
                if (m_Alias.TryGetValue(modelType, out realmodelType))
                {
                    fullType = modelType + " (alias " + realmodelType + ")";
                }
                else
                {
                    realmodelType = modelType;
                    fullType = modelType;
                }

                // logging and data migration
                if (!stationButtons.IsSupported(realmodelType))
                {
                    this.DoLog("Warning", "Cannot use Model " + modelName + " as " + fullType + " type is not supported.");
                    continue;
                }
                else
                {
                    if (!stationButtons.IsNortelSet(realmodelType, true) && 
                        (!NMTConfig.Instance.MigrateAll))
                    {
                        this.DoLog("Warning", "Cannot use Model " + modelName + " as " + fullType + " type is not supported.");
                        continue;
                    }
                }
                // The stored type is the type as read from the file, not its alias target.
                Model.AddModelRow(modelName, modelType);
                this.DoLog("Info", "Model " + modelName + " loaded");
            }
            
            this.DoLog("Info", "Done");
            ReportProgress(100, "Models Loaded");
        }

        /// <summary>
        /// Fills m_Alias from the alias-station table. LoadModel resolves its types through this
        /// dictionary.
        /// </summary>
        public void LoadAlias(string sConfig)
        {
            // When MigrateAll is off, the method returns without clearing m_Alias, so any earlier
            // entries stay in effect.
            if (!NMTConfig.Instance.MigrateAll)
            {
                return;
            }
            ReportProgress(0, "Loading Aliases");

            this.DoLog("Info", "Loading Aliases " + sConfig);
            string modelFile = Path.Combine(sConfig, "alias station.tbl");
            m_Alias.Clear();

            List<NetTableRecord> aliasStation = OpenForm(modelFile, false);
            if (aliasStation == null)
            {
                this.DoLog("Warning", "Table alias station cannot be opened.");
                this.DoLog("Info", "Done");
                ReportProgress(100, "Loading Aliases failed");
                return;
            }
            // The field counter is reset for each record, so each record is read from its first
            // field.
            foreach (NetTableRecord alias in aliasStation)
            {
                int i = 0;
                string irregardless = null;
                do
                {
                    // The counter is incremented before use, so the first pair read is i = 1. The
                    // alias key and its type come from two field numbers formed by OR-ing i into
                    // two different bases. Reading a record stops at its first empty key.
                    i++;
                    irregardless = alias.Get(i | 0x1ff00);
                    if (string.IsNullOrEmpty(irregardless)) break;
                    string type = alias.Get(i | 0x2ff00);
                    if (!string.IsNullOrEmpty(type))
                    {
                        // m_Alias is shared across all records, so a key that appears twice in the
                        // table makes Dictionary.Add throw. An alias with an empty type is not
                        // stored, but it is still logged as loaded.
                        m_Alias.Add(irregardless, type);
                    }
                    this.DoLog("Info", "Alias " + irregardless + " loaded");
                }
                while (!string.IsNullOrEmpty(irregardless));

            }
            this.DoLog("Info", "Done");
            ReportProgress(100, "Aliases Loaded");
        }

        /// <summary>
        /// Assign port number for Galdevia DCP or IP stations depends on station type in CM
        /// For H.323 stations, and CS1K stations, we put "IP" in CS1K VoIP port 
        /// </summary>
        /// <param name="sType">CM individual station type</param>
        /// <param name="bVirtual"></param>
        /// <returns>port for this type, for Galdevia DCP or IP stations</returns>
         private string AssignPort(string sType, bool bVirtual)
         {
             // The checks run in order and the first match wins. For example, "9601" gives "WT",
             // "9608" gives "IP", "CS1K" gives "IP" and "virtual" gives an empty string. The
             // prefix tests are case-sensitive, while the "h.323" and "virtual" tests ignore case
             // through ToLower.
             if (sType.StartsWith("9601"))
             {
                 return "WT";
             }

             // not for H.248 meanwhile

             if (sType.ToLower().Equals("h.323") || sType.StartsWith("46") || 
                 sType.StartsWith("96") && !sType.StartsWith("9601"))
             {
                 // && binds tighter than ||, so the condition reads: h.323, or a "46" prefix, or a
                 // "96" prefix that is not "9601". "9601" types have already returned above.
                 return "IP";
             }

             if (sType.StartsWith("CS1"))
             {
                 return "IP";
             }

             if (sType.ToLower().Equals("virtual"))
             {
                 return string.Empty;
             }

             // This branch applies only when IsGfMigration is set. A "2500" type gives "X". Any
             // other type gives an empty string when bVirtual is false, and falls through to "X"
             // when bVirtual is true.
             if (NMTConfig.Instance.IsGfMigration)
             {
                if (sType.StartsWith("2500"))
                {
                    return "X";
                }
                else
                {
                    if (!bVirtual)
                    {
                        return string.Empty; // virtual is possible, not for relese 1
                    }
                }
             }

             

             // Without IsGfMigration, every type not matched above, such as "2500" or "6408", gets
             // "X".
             return "X"; // all others
         }

        /// <summary>
        /// create intercom groups
        /// </summary>
        public void CMOneTimeAdmin(string sConfig)
        {
            // The four steps under MigrateAll run in this order, and each is gated by its own Map
            // flag. The log lines are written even when a flag is off. Auto callback writes the
            // access codes before the queue parameters.
            if (NMTConfig.Instance.MigrateAll)
            {
                DoLog("Info", "Adding Park extensions");
                if (NMTConfig.Instance.MapCallPark)
                {
                    AddParkExtensions(sConfig);
                }
                DoLog("Info", "Adding Auto Callback administration");
                if (NMTConfig.Instance.MapAutoCback)
                {
                    AssignFACForAutoCback(sConfig);
                    SetAutoCbackQueue(sConfig);
                }
                DoLog("Info", "Adding Coverage answer-groups");
                if (NMTConfig.Instance.MapCovAnsGrp)
                {
                    CreateCovAnsGroups(sConfig);
                }
                DoLog("Info", "Adding Intercom groups");
                if (NMTConfig.Instance.MapDialIcom)
                {
                    CreateIcom(sConfig);
                }
            }
            // Coverage remote and coverage paths run on every call, whatever the flags.
            // Abbreviated dialing runs if either MapAbbrDial or MapHotLine is set.
            DoLog("Info", "Adding Coverage remote");
            CreatePvnCoverageRemote(sConfig);
            DoLog("Info", "Adding Coverage paths");
            CreatePvnCoveragePath(sConfig);
            DoLog("Info", "Adding Abbreviated-dialing system list");
            if (NMTConfig.Instance.MapAbbrDial || NMTConfig.Instance.MapHotLine)
            {
                AddAbbrDialLists(sConfig);
            }
            DoLog("Info", "Adding Call Pickup groups");
            if (NMTConfig.Instance.MapCallPkup)
            {
                CreatePkupGroups(sConfig);
            }
        }

        public void CreateIcom(string sConfig)
        {
            // Any records already in the intercom file are discarded, and the list is rebuilt from
            // the DIG and Intercom tables.
            string icomFile = Path.Combine(sConfig, "intercom-group.tbl");
            List<NetTableRecord> icomList = OpenForm(icomFile, true);
            if (icomList.Count > 0)
            {
                icomList.Clear();
                this.DoLog("Warning", "All existing intercom-group records have been removed.");
            }
            int idx = 0;
            Dictionary<string, string> icomNameMap = new Dictionary<string, string>();
            foreach (DIGRow dig in this.DIG)
            {
                NetTableRecord ntr = new NetTableRecord();
                string grpNum = dig.GroupNum;
                DataRow[] icoms = Intercom.Select("GroupNum='" + grpNum + "'");
                int memCount = icoms.Length;
                // A group with exactly one member is dropped, and its dial-icom buttons are
                // removed. A group with no members does not match this test and is written as a
                // record with no members.
                if (memCount == 1)
                {
                    DoLog("Warning", "Intercom group " + grpNum + " will not be added, has only one member");
                    DataRow[] icomButtons = Buttons.Select("Feature='dial-icom' and Data1='" + grpNum + "'");
                    foreach (DataRow brow in icomButtons)
                    {
                        // Delete only marks each row. DataTable.Select returns current rows by
                        // default, so the button scan after the save does not see these rows.
                        brow.Delete();
                    }
                    continue;
                }

                if (memCount > 32)
                {
                    DoLog("Warning", "Intercom group " + grpNum + " has more than 32 members. Some members will be ignored");
                }
                // Groups are renumbered in DIG order, skipping the dropped ones. For example,
                // groups "5" and "9" with two members each become "1" and "2", and the map records
                // 5→1 and 9→2 for the button update below.
                ntr.Set(ICOM_GRP_NUM_FID, (++idx).ToString());
                // Dictionary.Add throws if DIG holds the same GroupNum twice.
                icomNameMap.Add(grpNum, idx.ToString());
                ntr.Set(ICOM_LEN_FID, dig.DialCodeLen);
                // Two field sequences advance in step: the n-th member's extension goes to
                // ICOM_EXT_FID + n - 1, and its member number goes to ICOM_DC_FID + n - 1.
                int memFid = ICOM_EXT_FID;
                int dcFid = ICOM_DC_FID;
                int memIdx = 0;
                foreach (IntercomRow icom in icoms)
                {
                    // memIdx is incremented before the test, so members 1 to 32 are written, and
                    // the 33rd and later are logged as errors.
                    if (++memIdx > 32)
                    {
                        DoLog("Error", "Cannot add Member " + icom.MemNum + " Extension " + icom.Extension);
                        continue;
                    }
                    ntr.Set(memFid++, ChangedExtension(icom.Extension));
                    ntr.Set(dcFid++, icom.MemNum);
                }
                ntr.Set(GENERATED_FID, "n");
                icomList.Add(ntr);
            }
            // The file is saved before the buttons are updated. Each dial-icom button's Data1 is
            // then changed from the old group number to the new one.
            BaseDevice.SaveForm(icomList, icomFile);
            DataRow[] icomButtonRows = Buttons.Select("Feature='dial-icom'");
            foreach (DataRow brow in icomButtonRows)
            {
                string tmp = null;
                // A button whose group number is not in the map, such as one for a dropped group,
                // keeps its Data1 unchanged.
                if(icomNameMap.TryGetValue(((ButtonsRow)brow).Data1, out tmp))
                {
                    ((ButtonsRow)brow).Data1 = tmp;
                }
            }
        }

        /// <summary>
        /// Create ANS Groups
        /// </summary>
        /// <param name="sConfig"></param>
        public void CreateCovAnsGroups(string sConfig)
        {
            // Any existing answer-group records are discarded, and one record is built per
            // CovAnsGroup row from its members in CovAnsGrpMember.
            string ansCoverFile = Path.Combine(sConfig, "coverage answer-group.tbl");
            List<NetTableRecord> covAnsGroupList = OpenForm(ansCoverFile, true);
            if (covAnsGroupList.Count > 0)
            {
                covAnsGroupList.Clear();
                DoLog("Warning", "All existing Coverage answer-group records have been removed.");
            }

            // The result of the version check picks which pair of limit constants bounds both the
            // group number and the member count.
            bool bPvnCM63Plus = isCM6dot3Plus();
            foreach (CovAnsGroupRow grp in CovAnsGroup)
            {
                NetTableRecord ntr = new NetTableRecord();
                string grpNum = grp.GroupNum;
                string name = grp.Name;
                DataRow[] members = CovAnsGrpMember.Select("GroupNum='" + grpNum + "'");
                int memCount = members.Length;
                // Convert.ToInt32 throws on a group number that is not numeric.
                int grpNumVal = Convert.ToInt32(grp.GroupNum);
                int maxNumGrp = bPvnCM63Plus ? COV_ANS_GRP_MAX_CM63 : COV_ANS_GRP_MAX_CM62;
                int maxNumCGrpMem = bPvnCM63Plus ? COV_ANS_GRP_MEM_MAX_CM63 : COV_ANS_GRP_MEM_MAX_CM62;
                // A group is rejected if its number exceeds the group limit or its member count
                // exceeds the member limit. The error lists the extension of every member, so
                // those sets can be found.
                if (memCount > maxNumCGrpMem || grpNumVal > maxNumGrp)
                {
                    string ext = grp.Extension;
                    // When both limits are exceeded, only the member limit is named in the
                    // message.
                    string maxValStr = memCount > maxNumCGrpMem ? 
                        ("The maximum number of Coverage answer-group members is: " + maxNumCGrpMem + ".") :
                        ("The maximum number of Coverage answer-groups is: " + maxNumGrp + ". ");
                    string sMhost = maxValStr + "MCR " + ext + ":" + name + 
                        " will not be migrated (" + memCount + " members). The sets with DN ";
                    int memNum = 0;
                    foreach (CovAnsGrpMemberRow mem in members)
                    {
                        if (memNum != 0)
                        {
                            sMhost += ", ";
                        }

                        sMhost += mem.MemberExtension;
                        memNum++;
                    }
                    sMhost += " have MCR " + ext;
                    DoLog("Error", sMhost);
                    continue;
                }
                ntr.Set(ANS_GRP_NUM_FID, grpNum);
                ntr.Set(ANS_GRP_NAME_FID, name);
                // Members fill consecutive fields starting at ANS_GRP_MEM_FID, in the order Select
                // returns them. There is no upper bound here other than the limit check above.
                int pos = ANS_GRP_MEM_FID;
                foreach (CovAnsGrpMemberRow member in members)
                {
                    ntr.Set(pos++, ChangedExtension(member.MemberExtension));
                }
                ntr.Set(GENERATED_FID, "n");
                covAnsGroupList.Add(ntr);
            }
            BaseDevice.SaveForm(covAnsGroupList, ansCoverFile);
        }

        /// <summary>
        /// Create Pkup Group and Extended Pickup group
        /// </summary>
        /// <param name="sConfig"></param>
        public void CreatePkupGroups(string sConfig)
        {
            // Builds two files from the PickupGroup table: one pickup-group record per group
            // number, then extended pickup records that list those group numbers.
            List<int> pkupGrps = new List<int>();
            string pkupFile = Path.Combine(sConfig, "pickup-group.tbl");
            List<NetTableRecord> pkupList = OpenForm(pkupFile, true);
            if (pkupList.Count > 0)
            {
                pkupList.Clear();
                DoLog("Warning", "All existing Pickup Group records have been removed.");
            }
            foreach (PickupGroupRow grow in this.PickupGroup)
            {
                // Each row is one member, so group numbers are collected without duplicates.
                // Int32.Parse throws on a value that is not numeric.
                int groupNum = Int32.Parse(grow["GroupNum"].ToString());
                if (!pkupGrps.Contains(groupNum)) { pkupGrps.Add(groupNum); }
            }
            pkupGrps.Remove(0);
            // Group 0 is removed before sorting and is never migrated. If no groups remain, the
            // method returns before either file is saved.
            pkupGrps.Sort();

            // no pickup groups to migrate
            if (pkupGrps.Count == 0) { return; }

            ReportProgress(0, "Adding Call Pickup Groups");
            // The extra one in the divisor keeps the percentage below 100. For example, with 3
            // groups it reports 0, 25 and 50.
            int totalAns = pkupGrps.Count + 1;
            int ansIdx = 0;


            foreach (int pkupGrp in pkupGrps)
            {
                DataRow[] mbrs;

                string grpnum = pkupGrp.ToString();

                mbrs = PickupGroup.Select("GroupNum='" + grpnum + "'");
                int memCount = mbrs.Length;
                // A group with more than 50 members is skipped, and its member extensions are
                // listed in the error. It still appears in the extended pickup records below,
                // because pkupGrps is not changed here.
                if (memCount > 50)
                {
                    string sMhost = "call Pickup Group " + grpnum + " will not be migrated (" + memCount + " members). The group members are ";
                    int memNum = 0;
                    foreach (DataRow mbr in mbrs)
                    {
                        string ext = mbr[EXT_COLUMN].ToString();
                        if (memNum != 0)
                        {
                            sMhost += ", ";
                        }

                        sMhost += ext;
                        memNum++;
                    }
                    DoLog("Error", sMhost);
                    continue;
                }
                NetTableRecord ntr = new NetTableRecord();
                ntr.Set(PKUP_GRP_NUM_FID, grpnum);
                int pos = PKUP_GRP_MEM_FID;
                foreach (DataRow mbr in mbrs)
                {
                    string ext = mbr[EXT_COLUMN].ToString();
                    ntr.Set(pos++, ChangedExtension(ext));
                }
                ntr.Set(GENERATED_FID, "n");
                pkupList.Add(ntr);

                // ansIdx advances only for written groups, so its final value is the count passed
                // for PICKUP_GROUP.
                int percentage = (ansIdx * 100) / totalAns;
                ansIdx++;
                ReportProgress(percentage, "");

            }
            BaseDevice.SaveForm(pkupList, pkupFile);
            nortelSwitchConfig.SetMigratedTables("PICKUP_GROUP", ansIdx);

            // Extended pick up groups

            int extendedPickupGroup = 0;
            NetTableRecord newextPkup = null;
            string extPkupFile = Path.Combine(sConfig, "extended-pickup-group.tbl");
            List<NetTableRecord> extPkupList = OpenForm(extPkupFile, true);
            if (extPkupList.Count > 0)
            {
                extPkupList.Clear();
                DoLog("Warning", "All existing Pickup Group records have been removed.");
            }
            List<int> firstPkups = new List<int>();
            // groupNums starts as the free slot indices 0 to n-1 of the first record. Slots taken
            // below by a group's own number are removed, and the rest are left for groups that
            // cannot use their own number.
            List<int> groupNums = new List<int>();
            // The first record takes up to 25 groups: all of them when there are 25 or fewer,
            // otherwise indices 0 to 24. For example, with 30 groups it takes the first 25 sorted
            // numbers and leaves 5 for the records that follow.
            for (int i = 0; i <= (pkupGrps.Count < 25 ? pkupGrps.Count - 1 : 24); i++)
            {
                firstPkups.Add(pkupGrps[i]);
                groupNums.Add(i);
            }
            // restgroupNums starts as a copy of firstPkups and ends up holding the groups that get
            // no slot matching their own number.
            List<int> restgroupNums = new List<int>(firstPkups);
            foreach (int pkup in firstPkups)
            {
                // The groups taken by the first record are removed, so pkupGrps now holds only the
                // groups for the later records.
                pkupGrps.Remove(pkup);
            }
            newextPkup = new NetTableRecord();
            newextPkup.Set(EXT_PKUP_NUM_FID, "1"); // CM5E - this is always 1 *******
            foreach (int pkup in firstPkups)
            {
                // A group numbered 24 or lower goes into the slot with its own number, and the
                // others fill the free slots in order. For example, groups [1, 2, 30] give slots 1
                // and 2 to groups 1 and 2, leaving groupNums = [0], so group 30 goes to slot 0.
                if (pkup <= 24)
                {
                    newextPkup.Set(EXT_PKUP_MEM_FID + pkup, pkup.ToString());
                    restgroupNums.Remove(pkup);
                    groupNums.Remove(pkup);
                }
            }
            int ii = 0;
            foreach (int pkup in restgroupNums)
            {
                // List<int>.Remove above removes by value, so groupNums[ii] walks the slots that
                // no group claimed, in ascending order.
                newextPkup.Set(EXT_PKUP_MEM_FID + groupNums[ii], pkup.ToString());
                ii++;
            }
            extPkupList.Add(newextPkup);
            extendedPickupGroup++;
            // Later records are numbered from 2 upward, and each uses slots 0 to 24 in order.
            int mbrctr = 0;
            int pktrctr = 1;
            newextPkup = null;
            foreach (int pkupGrp in pkupGrps)
            {
                string pgrp = pkupGrp.ToString();
                // This is the only cancel check in the method. Returning here leaves the
                // pickup-group file already saved and the extended file unsaved.
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }
                // A counter value of 0 means no record is open, so a new record is started.
                if (mbrctr == 0)
                {
                    pktrctr++;
                    newextPkup = new NetTableRecord();
                    newextPkup.Set(EXT_PKUP_NUM_FID, pktrctr.ToString());
                }
                if (newextPkup != null)
                {
                    newextPkup.Set(EXT_PKUP_MEM_FID + mbrctr, pgrp);
                    mbrctr++;
                }
                // After 25 groups the record is stored and the counter resets. For example, 60
                // groups fill record 1 with 25, record 2 with 25 and record 3 with the last 10,
                // and 3 is reported for EXTENDED_PICKUP.
                if (mbrctr > 24)
                {
                    // Ran out of outlets this record - store it and start a new one
                    if (newextPkup != null)
                    {
                        extPkupList.Add(newextPkup);
                        newextPkup = null;
                        extendedPickupGroup++;
                    }
                    mbrctr = 0;
                }
            }
            // We still have a not full pickup group outstanding - store it
            if (newextPkup != null)
            {
                extPkupList.Add(newextPkup);
                extendedPickupGroup++;
            }
            BaseDevice.SaveForm(extPkupList, extPkupFile);
            nortelSwitchConfig.SetMigratedTables("EXTENDED_PICKUP", extendedPickupGroup);
        }

        /// <summary>
        /// Enable the Auto Callback Queuing field
        /// Enable Prohibit Bringing the Queue Forward field
        /// </summary>
        /// <param name="sConfig"></param>
        public void SetAutoCbackQueue(string sConfig)
        {
            // Only the first record of the file is edited. A new one is created only when the file
            // yields no records, and any further records are saved back unchanged.
            string otbFile = Path.Combine(sConfig, "system-parameters features.tbl");
            List<NetTableRecord> ntrlist = OpenForm(otbFile, true);
            if (ntrlist.Count == 0)
            {
                NetTableRecord ntr = new NetTableRecord();
                ntr.Set(AUTOCBACK_QUEUE_FID, "y");
                ntr.Set(PROHIBIT_BRIGING_FID, "y");
                ntr.Set(GENERATED_FID, "n");
                ntrlist.Add(ntr);
            }
            else
            {
                ntrlist[0].Set(AUTOCBACK_QUEUE_FID, "y");
                ntrlist[0].Set(PROHIBIT_BRIGING_FID, "y");
                ntrlist[0].Set(GENERATED_FID, "n");
            }
            BaseDevice.SaveForm(ntrlist, otbFile);
        }

        /// <summary>
        /// Assign Feature Access Codes for Auto Callback
        /// </summary>
        /// <param name="sConfig"></param>
        public void AssignFACForAutoCback(string sConfig)
        {
            // The same rule as SetAutoCbackQueue applies: the fixed activate and deactivate codes
            // are written into the first record, or into a new record when there is none.
            string otbFile = Path.Combine(sConfig, "feature-access-codes.tbl");
            List<NetTableRecord> ntrlist = OpenForm(otbFile, true);
            if (ntrlist.Count == 0)
            {
                NetTableRecord ntr = new NetTableRecord();
                ntr.Set(AUTOCBACK_ACT_FID, "*11");
                ntr.Set(AUTOCBACK_DEACT_FID, "*12");
                ntr.Set(GENERATED_FID, "n");
                ntrlist.Add(ntr);
            }
            else
            {
                ntrlist[0].Set(AUTOCBACK_ACT_FID, "*11");
                ntrlist[0].Set(AUTOCBACK_DEACT_FID, "*12");
                ntrlist[0].Set(GENERATED_FID, "n");
            }
            BaseDevice.SaveForm(ntrlist, otbFile);
        }

        /// <summary>
        /// Add Abrrv Dial Lists
        /// </summary>
        /// <param name="sConfig"></param>
        public void AddAbbrDialLists(string sConfig)
        {
            int enhList = 0;
            int groupList = 0;
            int hotLine = 0;
            int speedList = 0;
            // The group file is emptied first, because AddGroupList appends one record per call.
            ClearAbbrDial(sConfig);

            ReportProgress(0, "Adding Abbreviated dial lists ");
            int totalAns = this.AbbrDialList.Count + 1;
            int ansIdx = 0;
            
            foreach (AbbrDialListRow listRow in this.AbbrDialList)
            {

                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }

                // At most two enhanced lists are accepted. The running count 1 or 2 becomes the
                // list number written into AddEnhancedList's records.
                if (listRow.ListType.Equals(eAbbrDialListType.TYPE_ENHANCED.ToString()))
                {
                    if (enhList >= 2)
                    {
                        DoLog("Error", "Only two enhanced lists are allowed");
                        continue;
                    }
                    else
                    {
                        enhList++;
                        AddEnhancedList(sConfig, listRow.ListNum, listRow.Privileged, listRow.ListSize, enhList);
                    }
                }
                if (listRow.ListType.Equals(eAbbrDialListType.TYPE_GROUP.ToString()))
                {
                    // The counter is incremented before the cap test, so accepted lists are
                    // numbered 1, 2, 3 and so on in table order. CMListNum stores that number on
                    // the source row.
                    groupList++;
                    if (groupList > COV_ANS_GRP_MAX_CM62)
                    {
                        DoLog("Error", "Only 1000 group lists are allowed");
                        continue;
                    }
                    else
                    {
                        AddGroupList(sConfig, listRow.ListNum, listRow.ListSize, groupList, listRow.ProgramExt);
                        listRow.CMListNum = groupList.ToString(); // to speed up NVPairExt
                        // List numbers of 10000 and above are counted as hotlines, and lower
                        // numbers as speed lists. Int32.Parse throws on a value that is not
                        // numeric.
                        if (Int32.Parse(listRow.ListNum) >= 10000)
                        {
                            hotLine++;
                        }
                        else
                        {
                            speedList++;
                        }
                    }
                }
                // Personal lists have no cap, and each call adds one record to the personal file.
                if (listRow.ListType.Equals(eAbbrDialListType.TYPE_PERSONAL.ToString()))
                {
                    AddPersonalList(sConfig, listRow.ListNum, listRow.ListSize);
                }
                // Finished with this list - update progress
                int percentage = (ansIdx * 100) / totalAns;
                // A list skipped by continue does not advance ansIdx, so the progress reported for
                // the following lists is lower.
                ansIdx++;
                ReportProgress(percentage, "");
            }
            // Only group lists are counted. Enhanced and personal lists add nothing to either
            // total.
            nortelSwitchConfig.SetMigratedTables("ABBR_LIST_HOT", hotLine);
            nortelSwitchConfig.SetMigratedTables("ABBR_LIST_SPEED", speedList);
        }

        /// <summary>
        /// empty Abrrv Dial Lists
        /// </summary>
        /// <param name="sConfig"></param>
        public void ClearAbbrDial(string sConfig)
        {
            // Saving the emptied list writes an empty group file, so the appends that follow start
            // from nothing.
            string absFile = Path.Combine(sConfig, "abbreviated-dialing group.tbl");
            List<NetTableRecord> absList = OpenForm(absFile, true);
            if (absList.Count != 0) absList.Clear();
            BaseDevice.SaveForm(absList, absFile);
        }

        /// <summary>
        /// Add group list to abbrev. dial form.
        /// </summary>
        /// <param name="sConfig"></param>
        /// <param name="ListNum"></param>
        /// <param name="ListSize"></param>
        /// <param name="GroupListIdx"></param>
        /// <param name="programExt"></param>
        public void AddGroupList(string sConfig, string ListNum, string ListSize, int GroupListIdx, string programExt)
        {
            // Each call reopens the file, appends one record and saves, so the file grows by one
            // record per group list.
            string absFile = Path.Combine(sConfig, "abbreviated-dialing group.tbl");
            List<NetTableRecord> absList = OpenForm(absFile, true);
            NetTableRecord newNtr = new NetTableRecord();
            DataRow[] strings = AbbrDialString.Select("ListNum='" + ListNum + "'");
            newNtr.Set(ABBR_GROUP_LISTNUM_FID, GroupListIdx.ToString());
            if (Int32.Parse(ListNum) >= 10000)
            {
                newNtr.Set(ABBR_GROUP_NAME_FID, "Hotline");
            }
            else
            {
                newNtr.Set(ABBR_GROUP_NAME_FID, "Speed List " + ListNum);
            }
            if (!String.IsNullOrEmpty(programExt))
            {
                newNtr.Set(ABBR_GROUP_PRGR_EXT_FID, programExt);
            }
            newNtr.Set(ABBR_GROUP_SIZE_FID, "100");

            // groupFidInfo holds ranges that map list indices to field ids. The search starts from
            // entry 6, and each index is placed relative to the start of the range that contains
            // it.
            var fidInfo = groupFidInfo[6];
            int firstField = fidInfo.Fid;
            foreach (DataRow stringRow in strings)
            {
                int index = Int32.Parse(((AbbrDialStringRow)stringRow).ListIdx);
                // Processing stops at the first index above 99, in Select order, so later entries
                // are dropped even if their index is lower.
                if (index > 99)
                {
                    DoLog("Warning", "Abbreviated dial index greater than 100 for " + ((AbbrDialStringRow)stringRow).ListNum + "...  Ignoring rest of the entries.");
                    break;
                }
                // Index 0 is mapped to COV_ANS_GRP_MEM_MAX_CM63 and lands in the range that covers
                // that number.
                if (index == 0) { index = (COV_ANS_GRP_MEM_MAX_CM63); }

                // If no range contains the index, the previous range is kept.
                if (index < fidInfo.fromIdx || index > fidInfo.toIdx)
                {
                    foreach(var g in groupFidInfo)
                    {
                        if(index >= g.fromIdx && index <= g.toIdx)
                        {
                            fidInfo = g;
                            firstField = fidInfo.Fid;
                            break;
                        }
                    }
                }

                // For a range with fromIdx 10 and Fid F, index 13 goes to field F + 3.
                int pos2 = firstField + (index - fidInfo.fromIdx);
                string extnum = ((AbbrDialStringRow)stringRow).DialStr;
                newNtr.Set(pos2, ChangedExtension(extnum));
            }
            newNtr.Set(GENERATED_FID, "n");
            absList.Add(newNtr);
            BaseDevice.SaveForm(absList, absFile);
        }

        /// <summary>
        /// Add personal list to abbrev. dial form.
        /// </summary>
        /// <param name="sConfig"></param>
        /// <param name="ListNum"></param>
        /// <param name="ListSize"></param>
        public void AddPersonalList(string sConfig, string ListNum, string ListSize)
        {
            string absFile = Path.Combine(sConfig, "abbreviated-dialing personal.tbl");
            List<NetTableRecord> absList = OpenForm(absFile, true);
            NetTableRecord newNtr = new NetTableRecord();
            int index = 0;
            DataRow[] users = AbbrDialUser.Select("ListNum='" + ListNum + "'");
            // A personal list is written only when exactly one user owns it. Zero users or several
            // users each log an error, and nothing is added.
            if (users.Length == 0)
            {
                DoLog("Error", "No user for abbreviated-dialing personal list " + ListNum);
                return;
            }
            if (users.Length > 1)
            {
                DoLog("Error", "More than one user for abbreviated-dialing personal list " + ListNum);
                return;
            }
            string extnum = ((AbbrDialUserRow)users[0]).Extension;
            DataRow[] strings = AbbrDialString.Select("ListNum='" + ListNum + "'");
            newNtr.Set(ABBR_PRSNL_EXT_FID, extnum);
            newNtr.Set(ABBR_PRSNL_LISTNUM_FID, "1");
            int sz = 5;
            // int.TryParse sets sz to 0 when it fails, so a size that is not numeric gives 0, not
            // 5.
            int.TryParse(ListSize, out sz);
            // The size is rounded up to a multiple of 5: "7" gives 10, "10" stays 10, and "0"
            // stays 0. It is then capped.
            sz = ((sz + 4) / 5) * 5;
            if (sz > COV_ANS_GRP_MEM_MAX_CM63)
            {
                sz = COV_ANS_GRP_MEM_MAX_CM63;
            }
            newNtr.Set(ABBR_PRSNL_SIZE_FID, sz.ToString());

            int i = 0;
            var fidInfo = personalFidInfo[i];
            int firstField = fidInfo.Fid;
            foreach (DataRow stringRow in strings)
            {
                // The stored index is zero-based and becomes one-based here.
                index = Int32.Parse(((AbbrDialStringRow)stringRow).ListIdx) + 1;
                if (index > COV_ANS_GRP_MEM_MAX_CM63)
                {
                    DoLog("Warning", "Abbreviated dial index greater than 100 for " + ((AbbrDialStringRow)stringRow).ListNum + "...  Ignoring rest of the entries.");
                    break;
                }
                // The range advances one step per entry, so entries must arrive in ascending index
                // order. A jump over a whole range lands at an offset past the current range.
                if (index > fidInfo.toIdx)
                {
                    i++;
                    fidInfo = personalFidInfo[i];
                    firstField = fidInfo.Fid;
                }

                // The position is relative to the range start. For example, with fromIdx 1, index
                // 4 goes to Fid + 3.
                int pos = firstField + (index - fidInfo.fromIdx);
                string dialStr = ((AbbrDialStringRow)stringRow).DialStr;
                newNtr.Set(pos, ChangedExtension(dialStr));
            }
            newNtr.Set(GENERATED_FID, "n");
            absList.Add(newNtr);
            BaseDevice.SaveForm(absList, absFile);
        }

        /// <summary>
        /// Add enhanced abbreviated-dialing entry and synchronize.
        /// </summary>
        /// <param name="sConfig"></param>
        /// <param name="ListNum"></param>
        /// <param name="Privileged"></param>
        /// <param name="ListSize"></param>
        /// <param name="EnhListCnt"></param>
        public void AddEnhancedList(string sConfig, string ListNum, string Privileged, string ListSize, int EnhListCnt)
        {
            // Entries are split into blocks of COV_ANS_GRP_MEM_MAX_CM63 indices, and each block
            // becomes one record. The block number is written as the start digit, and the offset
            // within the block selects the field.
            string absFile = Path.Combine(sConfig, "abbreviated-dialing enhanced.tbl");
            List<NetTableRecord> absList = OpenForm(absFile, true);

            DataRow[] strings = AbbrDialString.Select("ListNum='" + ListNum + "'");
            NetTableRecord ent = null;
            int sIndex = 0;
            int maxCount = COV_ANS_GRP_MEM_MAX_CM63;
            int fidStart = ABBR_ENH_FIRST_DIAL_FID;
            int s;
            int prevIndex = -1;
            foreach (DataRow stringRow in strings)
            {
                sIndex = Int32.Parse(((AbbrDialStringRow)stringRow).ListIdx);
                // A new record starts on the first entry and whenever the block changes. If
                // indices alternate between blocks, a new record is started at every switch.
                if (((sIndex / COV_ANS_GRP_MEM_MAX_CM63) != (prevIndex / COV_ANS_GRP_MEM_MAX_CM63)) || prevIndex == -1)
                {
                    if (prevIndex >= 0)
                    {
                        ent.Set(GENERATED_FID, "n");
                        absList.Add(ent);
                    }
                    ent = new NetTableRecord();
                    ent.Set(ABBR_ENH_SIZE_FID, maxCount.ToString()); // SZ
                    // With K = COV_ANS_GRP_MEM_MAX_CM63, index K + 5 falls in block 1, so the
                    // start digit is "1" and the field is ABBR_ENH_FIRST_DIAL_FID + 5.
                    ent.Set(ABBR_ENH_START_DGT, (sIndex / COV_ANS_GRP_MEM_MAX_CM63).ToString()); // 1ST
                    ent.Set(ABBR_ENH_LIST_NUM, EnhListCnt.ToString()); // LIST#
                    ent.Set(ABBR_ENH_PRVL_FID, Privileged); // PRVL
                }
                s = fidStart + sIndex % COV_ANS_GRP_MEM_MAX_CM63;
                ent.Set(s, ChangedExtension(((AbbrDialStringRow)stringRow).DialStr));
                prevIndex = sIndex;
            }
            // If the list has no strings, no record is created and the file is not saved.
            if (ent != null)
            {
                ent.Set(GENERATED_FID, "n");
                absList.Add(ent);
                BaseDevice.SaveForm(absList, absFile);
            }
        }

        /// <summary>
        /// Assign Park Extensions
        /// </summary>
        /// <param name="sConfig"></param>
        public void AddParkExtensions(string sConfig)
        {
            string sStartParkExt;
            int iCountParkExt;
            // The start extension and the count of park extensions come from SetMigratedTables'
            // owner object. The start extension is passed through ChangedExtension before it is
            // stored.
            nortelSwitchConfig.GetParkExt(out sStartParkExt, out iCountParkExt);
            string conFile = Path.Combine(sConfig, "console-parameters.tbl");
            List<NetTableRecord> conList = OpenForm(conFile, true);
            NetTableRecord ntr = null;
            // Only the first record is edited, or a new one is created when the file has none.
            if (conList.Count == 0)
            {
                ntr = new NetTableRecord();
                ntr.Set(START_PARK_EXT_FID, ChangedExtension(sStartParkExt));
                ntr.Set(PARK_EXT_COUNT_FID, iCountParkExt.ToString());
                ntr.Set(GENERATED_FID, "n");
                conList.Add(ntr);
            }
            else
            {
                conList[0].Set(START_PARK_EXT_FID, ChangedExtension(sStartParkExt));
                conList[0].Set(PARK_EXT_COUNT_FID, iCountParkExt.ToString());
                conList[0].Set(GENERATED_FID, "n");
            }
            BaseDevice.SaveForm(conList, conFile);
        }

        /// <summary>
        /// Scans the Set table row by row and returns the NewExtension of the first row whose Model
        /// is non-null and non-empty and whose Extension equals the argument. Otherwise it returns
        /// the argument unchanged. Each call walks the whole table in the worst case.
        /// </summary>
        private string ChangedExtension(string sOldExt)
        {
            foreach (object row in this.Set.Rows)
            {
                SetRow set = (SetRow)row;
                if (set.IsModelNull() == false &&
                    string.IsNullOrEmpty(set.Model.ToString()) ==  false &&
                    set.Extension.ToString() == sOldExt)
                {
                    return set.NewExtension.ToString();
                }
            }
            return sOldExt;
        }

        /// <summary>
        /// Create PVN COverage Remote
        /// </summary>
        public void CreatePvnCoverageRemote(string sConfig)
        {
            NetTableRecord ntr = null;
            string covRemFile = Path.Combine(sConfig, "coverage remote.tbl");
            List<NetTableRecord> covRemlist = OpenForm(covRemFile, true);
            // The table must yield exactly 10 records, which are the only slots the loop below can
            // fill. Any other count logs a warning and writes nothing.
            if (covRemlist.Count != 10)
            {
                DoLog("Warning", "Remote Coverage table is empty. ");
                return;
            }
            // totalCoverage is a global slot counter that carries over between rows, so each
            // remote number takes the next free slot after the previous one.
            int totalCoverage = 0;
            int totalAdded = 0;
            foreach (CoverageRemoteRow crRow in CoverageRemote)
            {
                for (; totalCoverage < 10000; totalCoverage++)
                {
                    // A slot number splits into a record index and an offset within that record.
                    // FigureOutRemFID turns the offset into a field id.
                    int recIndex = totalCoverage / COV_ANS_GRP_MAX_CM62;
                    int recFidInd = totalCoverage % COV_ANS_GRP_MAX_CM62;
                    int remFID = FigureOutRemFID(recFidInd);
                    ntr = covRemlist[recIndex];
                    // A slot is used only if the record already has that field and it is blank, so
                    // occupied slots are skipped. For example, with slots 0 and 1 filled, the
                    // first row takes slot 2 and gets Index "3".
                    if (ntr.Has(remFID) && string.IsNullOrWhiteSpace(ntr.Get(remFID)))
                    {
                        crRow.Index = (recIndex * COV_ANS_GRP_MAX_CM62 + recFidInd + 1).ToString();
                        ntr.Set(remFID, crRow.Number);
                        // The loop exits by break, so the for-increment does not run. This manual
                        // increment moves the next search past the slot just used.
                        totalCoverage++;
                        totalAdded++;
                        break;
                    }
                }
                // When the counter reaches the slot bound, the remaining rows are not placed. The
                // warning reports how many rows were added out of the total.
                if (totalCoverage >= 10000)
                {
                    DoLog("Warning", "Coverage Remote CM limit exceeds: " + totalAdded.ToString() + " added of " + CoverageRemote.Rows.Count.ToString());
                    break;
                }
            }
            nortelSwitchConfig.SetMigratedTables("COVERAGE_REMOTE", totalAdded);
            BaseDevice.SaveForm(covRemlist, covRemFile);
        }

        /// <summary>
        /// DEF Remote Cov Group Brd Record
        /// </summary>
        /// <param name="iRem">Index of the remote coverage number</param>
        /// <returns></returns>
        public int FigureOutRemFID(int iRem)
        {
            // Offsets map onto five field-id bands of up to 225 each: 0 to 224, 225 to 449, 450 to
            // 674, 675 to 899, and 900 up to COV_ANS_GRP_MAX_CM62. For example, 500 gives
            // REM_COV_REM_FID3 + 50.
            if (0 <= iRem && iRem < 225)
            {
                return REM_COV_REM_FID1 + iRem;
            }
            else
            {
                if (iRem < 450)
                {
                    iRem = iRem - 225;
                    return REM_COV_REM_FID2 + iRem;
                }
                else
                {
                    if (iRem < 675)
                    {
                        iRem = iRem - 450;
                        return REM_COV_REM_FID3 + iRem;
                    }
                    else
                    {
                        if (iRem < 900)
                        {
                            iRem = iRem - 675;
                            return REM_COV_REM_FID4 + iRem;
                        }
                        else
                        {
                            if (iRem < COV_ANS_GRP_MAX_CM62)
                            {
                                iRem = iRem - 900;
                                return REM_COV_REM_FID5 + iRem;
                            }
                        }
                    }
                }
            }
            // A negative offset, or one at or beyond COV_ANS_GRP_MAX_CM62, gives 0.
            return 0;
        }
    }
}

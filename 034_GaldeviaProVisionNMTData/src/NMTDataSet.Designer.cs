using System;
using System.Linq;

namespace Galdevia.ProVision.NMT.Data {
    
    
    public partial class NMTDataSet : System.Data.DataSet {

        //Retrieve Extension
        private bool GetStationExtension(NortelSet nortelSet)
        {
            foreach (System.Collections.Generic.KeyValuePair<string, NortelCustConfig> kvCustomers in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = kvCustomers.Value;
                System.Collections.Generic.List<NortelDnb> DNBs = nortelCustConfig.GetDNBs();
                System.Collections.Generic.List<NortelDnb> DNBs_NotAssigned = nortelCustConfig.GetDNBs_NotAssigned();

                if (!nortelCustConfig.GetAllSets().Contains(nortelSet))
                {
                    continue;
                }
                System.Collections.Generic.List<NortelKey> nDNKeys = nortelSet.Keys.FindAll(x => ((x.Type.Equals("MCR") || x.Type.Equals("MCN") || ((x.Type.Equals("SCR") || x.Type.Equals("SCN")) && !(short.Parse(x.KeyNum) > 9)))));
                if (nDNKeys == null)
                {
                    return false;
                }

                /* Get DN of the prime and Short Hunt keys first */
                foreach (NortelKey key in nDNKeys.FindAll(x => (x.SHposition == 1 && !(short.Parse(x.KeyNum) > 9))))
                {
                    /* Check if it's the Master DNB */
                    NortelDnb nKeyDnb = DNBs_NotAssigned.Find(x => (x.TN.Equals(nortelSet.sTN) && x.KeyNum.Equals(key.KeyNum)));
                    if (nKeyDnb != null && nKeyDnb.IsMARP)
                    {
                        nortelSet.sDN = nKeyDnb.DN;
                        nortelSet.sMsgLampExt = nKeyDnb.DN;
                        nortelSet.sName1 = nKeyDnb.Name1;
                        nortelSet.sName2 = nKeyDnb.Name2;
                        DNBs_NotAssigned.RemoveAll(x => x.DN.Equals(nKeyDnb.DN));
                        m_lSHobj.Add(new SHclass(nortelSet, nortelSet, key, nKeyDnb));
                        return false;
                    }
                }

                foreach (NortelKey key in nDNKeys)
                {
                    System.Collections.Generic.List<NortelDnb> nKeyDnbs = DNBs_NotAssigned.FindAll(x => x.DN.Equals(key.Data1));
                    if (nKeyDnbs == null)
                    {
                        return false;
                    }
                    NortelDnb nKeyDnb = nKeyDnbs.Find(x => (x.TN.Equals(nortelSet.sTN) && x.KeyNum.Equals(key.KeyNum)));
                    nKeyDnbs.Remove(nKeyDnb);

                    if (nKeyDnb != null)
                    {
                        /* Check if it's the Master DNB */
                        if (key.Prime && nKeyDnb.IsMARP)
                        {
                            nortelSet.sDN = nKeyDnb.DN;
                            nortelSet.sMsgLampExt = nKeyDnb.DN;
                            nortelSet.sName1 = nKeyDnb.Name1;
                            nortelSet.sName2 = nKeyDnb.Name2;
                            DNBs_NotAssigned.RemoveAll(x => x.DN.Equals(nKeyDnb.DN));
                            return false;
                        }
                        else
                        {
                            /* Check if the DN matches a MARP key in another set
                             * If so then we can't use it as the extension for this set
                             */
                            bool bMatch = false;
                            foreach (NortelDnb dnb in nKeyDnbs)
                            {
                                NortelSet anotherSet = nortelCustConfig.GetAllSets().Find(x => x.sTN.Equals(dnb.TN));
                                if (anotherSet == null)
                                {
                                    DoLog("Warning", "Get extension: Cannot find extension for TN '" + dnb.TN + "'");
                                    continue;
                                }
                                NortelKey nAnotherKey = anotherSet.Keys.Find(x => x.KeyNum.Equals(dnb.KeyNum));
                                if (nAnotherKey == null)
                                {
                                    if (!m_lMissingKeyData.Contains(dnb.TN + "-" + dnb.KeyNum))
                                    {
                                        DoLog("Warning", "Get extension: Cannot find data for TN '" + dnb.TN + "' - key '" + dnb.KeyNum + "'");
                                        m_lMissingKeyData.Add(dnb.TN + "-" + dnb.KeyNum);
                                    }
                                    continue;
                                }
                                if (dnb.IsMARP &&
                                        (nAnotherKey.SHposition == 1 ||
                                        (nAnotherKey.Prime && (short.Parse(nAnotherKey.KeyNum) <= 9 || nAnotherKey.Type.Equals("MCR") || nAnotherKey.Type.Equals("MCN")))))
                                {
                                    bMatch = true;
                                    break;
                                }
                                if (nAnotherKey.SHposition > 1)
                                {
                                    NortelDnb nContactDnb = DNBs.Find(x => (x.TN.Equals(dnb.TN) && x.KeyNum.Equals(nAnotherKey.ContactDnKey.KeyNum)));
                                    if (nContactDnb == null)
                                    {
                                        DoLog("Warning", "Get extension: Cannot find Short Hunt Contact DN for TN '" + dnb.TN + "' - key '" + nAnotherKey.ContactDnKey.KeyNum + "'");
                                        continue;
                                    }
                                    if (nContactDnb.IsMARP)
                                    {
                                        bMatch = true;
                                        break;
                                    }
                                }
                            }
                            if (!bMatch)
                            {
                                nortelSet.sDN = nKeyDnb.DN;
                                nortelSet.sMsgLampExt = nKeyDnb.DN;
                                nortelSet.sName1 = nKeyDnb.Name1;
                                nortelSet.sName2 = nKeyDnb.Name2;
                                DNBs_NotAssigned.RemoveAll(x => x.DN.Equals(nKeyDnb.DN));
                                return false;
                            }
                        }
                    }
                }

                /* Set extension to ACD extension */
                if (nortelSet.ACDSet.eType != BaseNortel.eAgentType.NORTEL_NONE)
                {
                    /* Make sure there's a DN for the ACD agent */

                    System.Collections.Generic.List<NortelKey> nKeys = nortelSet.Keys.FindAll(x => x.Type.Equals("ACD") && short.Parse(x.KeyNum).Equals(0));
                    if (nKeys.Count == 0)
                    {
                        return false;
                    }
                    NortelKey nKeyACD = nKeys.First();
                    /* Data2 contains the DN */
                    int iDndu = 0;
                    if (int.TryParse(nKeyACD.Data2, out iDndu) && DNBs_NotAssigned.FindAll(x => x.DN.Equals(nKeyACD.Data2)).Count != 0)
                    {
                        nortelSet.sDN = nKeyACD.Data2;
                        nortelSet.sMsgLampExt = nKeyACD.Data2;
                        return DNBs_NotAssigned.RemoveAll(x => x.DN.Equals(nKeyACD.Data2)).Equals(0);
                    }
                }

                /* No MARP key, pick one from the free extension pool */
                string ext = null;
                do
                {
                    ext = NMTConfig.Instance.GetExtFromPool();
                    if (!string.IsNullOrEmpty(ext) && DNBs.Find(x => x.DN.Equals(ext)) == null)
                    {
                        nortelSet.sDN = ext;
                        string sName1 = "";
                        string sName2 = "";
                        NortelKey nDNkey = nortelSet.Keys.Find(x => x.Type.Equals(("MCR")) || x.Type.Equals(("MCN")) || x.Type.Equals(("SCR")) || x.Type.Equals(("SCN")));
                        if (nDNkey != null)
                        {
                            NortelDnb nMasterDn = DNBs.Find(x => (x.TN.Equals(nortelSet.sTN) && x.KeyNum.Equals(nDNkey.KeyNum)));
                            if (nMasterDn != null)
                            {
                                nortelSet.sMsgLampExt = nMasterDn.DN;
                                sName1 = nMasterDn.Name1;
                                sName2 = nMasterDn.Name2;
                            }
                            else
                            {
                                nortelSet.sDN = "";
                                return false;
                            }
                        }
                        nortelSet.sName1 = sName1;
                        nortelSet.sName2 = sName2;
                        DoLog("Info", "TN '" + nortelSet.sTN + "' assigned '" + nortelSet.sDN + "' from the free extension pool.");
                        return true;
                    }
                } while (!string.IsNullOrEmpty(ext));

                DoLog("Error", "Get extension: Cannont assign set '" + nortelSet.sTN + "' - Additional Extension Pool range has been exhausted");
                ExceptionHandled = true;
                throw new Exception("Additional Extension Pool range has been exhausted");
            }
            DoLog("Warning", "Get extension: Cannot assigned an extension to set '" + nortelSet.sTN + "' - will not be migrated");
            nortelSwitchConfig.RemoveNortelSet(nortelSet);
            return false;
        }

        private void ProcessACDposIds()
        {
            foreach (System.Collections.Generic.KeyValuePair<string, NortelCustConfig> kvCustomers in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = kvCustomers.Value;

                System.Collections.Generic.List<NortelDnb> DNBs = new System.Collections.Generic.List<NortelDnb>(nortelCustConfig.GetDNBs_NotAssigned());
                int j = 0;
                int iAGCmCheck = 0;
                foreach (NortelDnb nortelDNB in DNBs)
                {
                    int iProgress = j * COV_ANS_GRP_MEM_MAX_CM63 / DNBs.Count;
                    j++;

                    if (nortelDNB.Type == "ACID")
                    {
                        nortelCustConfig.RemoveNortelDnb(nortelDNB);
                        System.Collections.Generic.List<NortelSet> pSetsList = nortelSwitchConfig.GetAllSets().FindAll(x => x.sTN.StartsWith(nortelDNB.TN));
                        if (pSetsList.Count == 1)
                        {
                            if (pSetsList[0].eCategory == BaseNortel.eSetCategory.NORTEL_CALLPILOT)
                            {
                                DoLog("Warning", string.Format("ACID {0} with DN {1} is member of {2} - ACDN {3} - will not be migrated.", nortelDNB.DN, pSetsList[0].sDN, pSetsList[0].ACDSet.sType, pSetsList[0].ACDSet.sACDN));
                                nortelSwitchConfig.RemoveNortelSet(pSetsList[0]);
                            }
                            else if (pSetsList[0].eCategory == BaseNortel.eSetCategory.NORTEL_ICB)
                            {
                                DoLog("Warning", string.Format("ACID {0} with DN {1} is member of {2} - ACDN {3} - will not be migrated.", nortelDNB.DN, pSetsList[0].sDN, pSetsList[0].ACDSet.sType, pSetsList[0].ACDSet.sACDN));
                                nortelSwitchConfig.RemoveNortelSet(pSetsList[0]);
                                // the whole set is removed, line above, so nothing else to do here
                            }
                            else
                            {
                                DoLog("Info", string.Format("ACID {0} will be migrated as call-appr on station {1} button 0", nortelDNB.DN, pSetsList[0].sDN));
                            }
                            iAGCmCheck++;
                        }
                    }
                    ReportProgress(iProgress, "Processing ACD Stations");
                }
                DoLog("Info", "Processed " + iAGCmCheck + " ACID type DNs, which will be migrated as call-appr buttons on ACD stations.");
            }
        }

        private void CreateVirtualStations()
        {
            foreach (System.Collections.Generic.KeyValuePair<string, NortelCustConfig> kvCustomers in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = kvCustomers.Value;
                System.Collections.Generic.List<NortelDnb> DNBs = nortelCustConfig.GetDNBs();
                System.Collections.Generic.List<NortelDnb> DNBs_NotAssigned = nortelCustConfig.GetDNBs_NotAssigned();

                System.Collections.Generic.List<NortelDnb> dnbCopyList = new System.Collections.Generic.List<NortelDnb>(DNBs);
                int j = 0;
                foreach (NortelDnb dnb in dnbCopyList)
                {
                    System.Collections.Generic.List<NortelDnb> dnbs = DNBs_NotAssigned.FindAll(x => x.DN.Equals(dnb.DN));
                    if (dnbs.Count == 0)
                    {
                        /* This DNs is already assigned, either when the whole set was migrated
                         * or as part of a SH station previously migrated
                         */
                        continue;
                    }
                    /* Still exists hence create a virtual phone for it */

                    NortelKey nLstKey = null;
                    bool bShMarp = true;
                    foreach (NortelDnb _dnb in dnbs)
                    {
                        NortelSet pSet = nortelCustConfig.GetAllSets().Find(x => x.sTN.Equals(_dnb.TN));
                        if (pSet == null || (dnbs.Count.Equals(1) && _dnb.TN == ""))
                        {
                            /* Orphan DN */
                            if (!m_lMissingKeyData.Contains(_dnb.DN + "- x"))
                            {
                                DoLog("Warning", "Create virtual stations: Cannot find TN for extension '" + _dnb.DN + "' - will not be migrated");
                                m_lMissingKeyData.Add(_dnb.DN + "- x");
                            }
                            nortelCustConfig.RemoveNortelDnb(_dnb);
                            continue;
                        }

                        if (_dnb.TN == "")
                        {
                            DoLog("Warning", "Create virtual stations: Missing or invalid TN for extension '" + _dnb.DN + "'' - will not be migrated");
                            nortelCustConfig.RemoveNortelDnb(_dnb);
                            continue;
                        }

                        nLstKey = pSet.Keys.Find(x => x.KeyNum.Equals(_dnb.KeyNum));
                        if (nLstKey == null)
                        {
                            if (!m_lMissingKeyData.Contains(_dnb.DN + "-" + _dnb.KeyNum))
                            {
                                DoLog("Warning", "Create virtual stations: Cannot find TN for extension '" + _dnb.DN + "' with key '" + _dnb.KeyNum + "'");
                                m_lMissingKeyData.Add(_dnb.DN + "-" + _dnb.KeyNum);
                            }
                            continue;
                        }

                        if (nLstKey.SHposition.Equals(1) && _dnb.IsMARP)
                        {
                            /* First SH station on a SH pair */
                            NortelSet newSet = new NortelSet(_dnb.DN, _dnb.Name1, _dnb.Name2, "Virtual");
                            nortelCustConfig.GetAllSets().Add(newSet);
                            m_lSHobj.Add(new SHclass(newSet, pSet, nLstKey, _dnb));
                            newSet.Keys.Clear();
                            for (int i = 1; i <= nLstKey.SHsize && i <= 10; i++)
                            {
                                string sKeyNum = "0";
                                if (i == 10)
                                {
                                    sKeyNum = "10";
                                }
                                else
                                {
                                    sKeyNum += i;
                                }

                                NortelKey key = new NortelKey(sKeyNum, ("MCR " + newSet.sDN), "", false, "");
                                newSet.Keys.Add(key);
                            }
                            DNBs_NotAssigned.RemoveAll(x => x.DN.Equals(_dnb.DN));
                            bShMarp = false;
                            break;
                        }
                        else if (nLstKey.SHposition > 1)
                        {
                            int iContactDNKeyNum = short.Parse(nLstKey.KeyNum) - nLstKey.SHposition + 1;
                            NortelDnb nContactDnb = DNBs.Find(x => (x.TN.Equals(_dnb.TN) && short.Parse(x.KeyNum).Equals(iContactDNKeyNum)));
                            if (nContactDnb == null)
                            {
                                DoLog("Warning", "Create virtual stations: No extension for TN '" + _dnb.TN + "', key '" + iContactDNKeyNum + "'");
                                continue;
                            }

                            if (nContactDnb.IsMARP)
                            {
                                bShMarp = false;
                            }
                        }
                    }
                    if (bShMarp)
                    {
                        /* Still not found a SH marp key for this DN, so create a normal virtual set */
                        NortelSet nNewPhone = null;
                        if (nLstKey!= null && nLstKey.Type.Equals("HOT"))
                        {
                            if (NMTConfig.Instance.MigrateAll)
                            {
                                continue;
                            }
                            nNewPhone = new NortelSet(dnb.DN, "", "", "Virtual-Hotline");
                        }
                        else
                        {
                            nNewPhone = new NortelSet(dnb.DN, dnb.Name1, dnb.Name2, "Virtual");
                        }

                        nortelCustConfig.GetAllSets().Add(nNewPhone);
                        DNBs_NotAssigned.RemoveAll(x => x.DN.Equals(dnb.DN));
                    }
                    int iProgress = j * COV_ANS_GRP_MEM_MAX_CM63 / dnbCopyList.Count;
                    j++;
                    ReportProgress(iProgress, "Creating Virtual Stations");
                }
                continue;
            }
        }

        private void CreateSHvirtualStations()
        {
            foreach (System.Collections.Generic.KeyValuePair<string, NortelCustConfig> kvCustomers in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = kvCustomers.Value;
                System.Collections.Generic.List<NortelDnb> DNBs_Assigned = nortelCustConfig.GetDNBs();
                int j = 0;
                foreach (SHclass shObj in m_lSHobj)
                {
                    int iProgress = j * COV_ANS_GRP_MEM_MAX_CM63 / m_lSHobj.Count;
                    j++;
                    if (!DNBs_Assigned.Exists(x => x.DN.Equals(shObj.ContactDnb.DN) && x.TN.Equals(shObj.ContactDnb.TN)))
                    {
                        continue;
                    }
                    int iNumOfVirtuals = -1;
                    int iLastKeyNum = -1;
                    if (shObj.SHset.sType.Equals("Virtual"))
                    {
                        iNumOfVirtuals = shObj.ContactKey.SHsize - 10;
                        iLastKeyNum = short.Parse(shObj.ContactKey.KeyNum) + 9;
                    }
                    else
                    {
                        iNumOfVirtuals = shObj.ContactKey.SHsize - (10 - short.Parse(shObj.ContactKey.KeyNum));
                        iLastKeyNum = 9;
                    }

                    int iVdn = 0;
                    NortelSet nNewSet = null;
                    for(int i = 1; i <= iNumOfVirtuals; i++)
                    {
                        int iKeyNum = ((i - 1) % 10 + 1);
                        if (iKeyNum.Equals(1))
                        {
                            NortelKey nSHskey = shObj.RealSet.Keys.Find(x => short.Parse(x.KeyNum).Equals(iLastKeyNum + i));
                            if (nSHskey == null)
                            {
                                if (!m_lMissingKeyData.Contains(shObj.RealSet.sTN + "-" + (iLastKeyNum + i)))
                                {
                                    DoLog("Warning", "Create short hunt stations: Cannot find data for TN '" + shObj.RealSet.sTN + "' - key '" + (iLastKeyNum + i) + "'");
                                    m_lMissingKeyData.Add(shObj.RealSet.sTN + "-" + (iLastKeyNum + i));
                                }
                                i += 9;
                                iVdn++;
                                continue;
                            }
                            string sDN = nSHskey.Data1;
                            if (nortelCustConfig.GetAllSets().Exists(x => x.sDN.Equals(sDN)))
                            {
                                string ext = null;
                                do
                                {
                                    ext = NMTConfig.Instance.GetExtFromPool();
                                    if (!string.IsNullOrEmpty(ext) && DNBs_Assigned.Find(x => x.DN.Equals(ext)) == null)
                                    {
                                        sDN = ext;
                                        break;
                                    }
                                } while (!string.IsNullOrEmpty(ext));
                            }

                            nNewSet = new NortelSet(sDN, shObj.ContactDnb.Name1, shObj.ContactDnb.Name2, "Virtual-ShortHunt");
                            nNewSet.bVirtSHSet = true;
                            nNewSet.Keys.Clear();
                            shObj.SHset.aShDn[iVdn++] = sDN;
                            nortelCustConfig.GetAllSets().Add(nNewSet);
                            DoLog("Info", "Created short hunt station for extension '" + sDN + "'");
                        }
                        string sKeyNum = "0";
                        if (iKeyNum.Equals(10))
                        {
                            sKeyNum = "10";
                        }
                        else
                        {
                            sKeyNum += iKeyNum;
                        }
                        NortelKey nVirtualKey = new NortelKey(sKeyNum, ("MCR " + nNewSet.sDN), "", false, "");
                        nNewSet.Keys.Add(nVirtualKey);
                    }
                    ReportProgress(iProgress, "Creating Short Hunt Virtual Stations");
                }
            }
        }

        private void CreateCoveragePaths()
        {
            System.Collections.Generic.List<CoveragePathObj> lCovPath = new System.Collections.Generic.List<CoveragePathObj>();
            CoveragePathObj nullCovPath = new CoveragePathObj("", false, false, false, true);
            nullCovPath.index = "1";
            lCovPath.Add(nullCovPath);
            this.CoveragePath.AddCoveragePathRow("1", "", false.ToString(), false.ToString(), false.ToString(), true.ToString(), "", "", "", "", "", "");
            int iLastCovPath = 0;

            foreach (System.Collections.Generic.KeyValuePair<string, NortelCustConfig> kvCustomers in m_dCustConfig)
            {
                NortelCustConfig nortelCustConfig = kvCustomers.Value;
                System.Collections.Generic.List<NortelDnb> DNBs = nortelCustConfig.GetDNBs();
                int iCovPath;
                try
                {
                    iCovPath = int.Parse(CMCovPath);
                    if (iCovPath < 1 || iCovPath > 10000)
                    {
                        throw new Exception();
                    }
                    if (iCovPath >= 2)
                    {
                        iCovPath--;
                    }
                }
                catch
                {
                    DoLog("Error", string.Format("Cannot create CM coverage paths. Please check the provided Coverage Path number - {0}.", CMCovPath));
                    return;
                }
                iCovPath = Math.Max(iCovPath, iLastCovPath);

                int i = 0;
                System.Collections.Generic.List<string> orphanedHUNTs = new System.Collections.Generic.List<string>();
                foreach (NortelDnb dnb in DNBs)
                {
                    /* Build a set of coverage paths only if the set has a MARP */
                    if (dnb.IsMARP)
                    {
                        /* Create coverage paths */
                        CoveragePathObj[] aCoveragePath;
                        NortelSet tmpSet = nortelSwitchConfig.GetAllSets().Find(x => x.sTN.Equals(dnb.TN));
                        if (tmpSet == null)
                        {
                            DoLog("Warning", "Create coverage paths: No Set for TN '" + dnb.TN + "'");
                            continue;
                        }

                        if (tmpSet.bVirtSHSet)
                        {
                            continue;
                        }

                        bool bShFirstMarp = false;
                        if (!string.IsNullOrEmpty(tmpSet.aShDn[0]))
                        {
                            bShFirstMarp = true;
                        }

                        aCoveragePath = new CoveragePathObj[3];
                        bool bPathExists = false;
                        if (!string.IsNullOrEmpty(tmpSet.sExFDN))
                        {
                            aCoveragePath[0] = new CoveragePathObj(tmpSet.sExFDN, true, false, false, false);
                            bPathExists = true;
                        }
                        if (!string.IsNullOrEmpty(tmpSet.sInFDN))
                        {
                            aCoveragePath[1] = new CoveragePathObj(tmpSet.sInFDN, false, true, false, false);
                            bPathExists = true;
                        }
                        if (!string.IsNullOrEmpty(tmpSet.sHUNT))
                        {
                            aCoveragePath[2] = new CoveragePathObj(tmpSet.sHUNT, false, false, !bShFirstMarp, true);
                            bPathExists = true;
                        }
                        if (!bPathExists)
                        {
                            tmpSet.sCovNum1 = nullCovPath.index;
                        }
                        else
                        {
                            if (aCoveragePath[2] != null)
                            {
                                aCoveragePath[2].Merge(ref aCoveragePath[0]);
                                aCoveragePath[2].Merge(ref aCoveragePath[1]);
                            }
                            if (aCoveragePath[0] != null)
                            {
                                aCoveragePath[0].Merge(ref aCoveragePath[1]);
                            }
                            CoveragePathObj exi = null;
                            string iIndex = "";
                            for (int x = 0; x <= 2; x++)
                            {
                                if (aCoveragePath[x] != null)
                                {
                                    /* Remove the duplicates and use the existing cov path set */
                                    exi = lCovPath.Find(y => (y.point1.Equals(aCoveragePath[x].point1) && y.link.Equals(iIndex) && (y.extFNA == aCoveragePath[x].extFNA) && (y.intFNA == aCoveragePath[x].intFNA && (y.busy == aCoveragePath[x].busy) && (y.sac == aCoveragePath[x].sac))));
                                    if (exi != null)
                                    {
                                        aCoveragePath[x] = exi;
                                    }
                                    else
                                    {
                                        iCovPath++;
                                        aCoveragePath[x].index = iCovPath.ToString();
                                        aCoveragePath[x].link = iIndex;
                                        this.CoveragePath.AddCoveragePathRow(aCoveragePath[x].index, aCoveragePath[x].link, aCoveragePath[x].extFNA.ToString(), aCoveragePath[x].intFNA.ToString(), aCoveragePath[x].busy.ToString(), aCoveragePath[x].sac.ToString(), aCoveragePath[x].point1, "", "", "", "", "");
                                        lCovPath.Add(aCoveragePath[x]);

                                        if (!string.IsNullOrEmpty(aCoveragePath[x].point1) && DNBs.Find(y => y.DN.Equals(aCoveragePath[x].point1)) == null)
                                        {
                                            orphanedHUNTs.Add(aCoveragePath[x].point1);
                                        }
                                    }
                                    iIndex = aCoveragePath[x].index;
                                }
                            }
                            if (bShFirstMarp)
                            {
                                iCovPath++;
                                string[] sEvent = { "", "", "", "", "", "" };
                                int j = 0;
                                for (int k = 0; k < 5; k++)
                                {
                                    if (!string.IsNullOrEmpty(tmpSet.aShDn[k]))
                                    {
                                        sEvent[j] = tmpSet.aShDn[k];
                                        j++;
                                    }
                                }

                                if (string.IsNullOrEmpty(sEvent[j]))
                                {
                                    if (!string.IsNullOrEmpty(tmpSet.sHUNT))
                                    {
                                        sEvent[j] = tmpSet.sHUNT;
                                    }
                                }
                                this.CoveragePath.AddCoveragePathRow(iCovPath.ToString(), iIndex, false.ToString(), false.ToString(), true.ToString(), false.ToString(), sEvent[0], sEvent[1], sEvent[2], sEvent[3], sEvent[4], sEvent[5]);
                                iIndex = iCovPath.ToString();

                                if (!string.IsNullOrEmpty(tmpSet.sHUNT) && DNBs.Find(y => y.DN.Equals(tmpSet.sHUNT)) == null)
                                {
                                    orphanedHUNTs.Add(tmpSet.sHUNT);
                                }
                            }

                            tmpSet.sCovNum1 = iIndex;
                            int iProgress = i * COV_ANS_GRP_MEM_MAX_CM63 / DNBs.Count;
                            i++;
                            ReportProgress(iProgress, "Creating Coverage Paths");
                        }
                    }
                }

                foreach (string dn in orphanedHUNTs.Distinct().ToList())
                {
                    CoverageRemote.AddCoverageRemoteRow("", dn);
                }

                if (iCovPath > 10000)
                {
                    AddSummaryRow("Number of Coverage Paths", iCovPath.ToString(), "Site Evaluation");
                    AddSummaryRow("FNAL Call Forward NA treatment for local calls", m_eFNAL.ToString("G"), "Site Evaluation");
                    AddSummaryRow("FNAD (Call Forward NA treatment for DID(External) calls)", m_eFNAD.ToString("G"), "Site Evaluation");
                    AddSummaryRow("ATDN (Attendant Directory Number)", m_sATTDN, "Site Evaluation");
                    DoLog("Error", "Create coverage paths: Failed to migrate data. Limit exceeded: " + iCovPath);
                    ExceptionHandled = true;
                    throw new Exception("Failed to migrate data \nCoverage Paths limit exceeded 10000 supported by Communication Manager \nPress \"Report\" for details");
                }
                DoLog("Info", "Created coverage paths: " + iCovPath);
                iLastCovPath = iCovPath;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;

namespace Galdevia.ProVision.NMT.Data {
    
    
    public partial class NMTDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Turns one Nortel set's keys into button, abbreviated dial, virtual set and pickup group
        /// rows. short.Parse calls throw on a non-numeric KeyNum or sRnpg.
        /// </summary>
        private void ConvertToCM(NortelSet nortelSet)
        {
            string sExt = nortelSet.sDN;
            // Each flag lets only the first key of its kind on this set produce a button. Later
            // duplicates are skipped.
            bool SSA = false;
            bool DPKUP = false;
            bool TRN = false;
            bool AO = false;
            bool PKUP = false;
            bool PRI = false;

            // buttonMatch holds (DN, button) pairs already bridged on this set, plus the marker
            // ("call-appr", 0) for the single own-DN appearance. iMarpAssignments counts call and
            // bridged appearances and caps MCR/MCN own-DN and CWT appearances at 10.
            List<Tuple<string, int>> buttonMatch = new List<Tuple<string, int>>();
            int iMarpAssignments = 0;

            PVN.Table pvnTable = new PVN.Table();

            // Every key is visited once per customer config. The one-per-set flags, buttonMatch
            // and iMarpAssignments are declared outside this loop, so their limits span all
            // customer configs. lDNB and dHotMatch are rebuilt for each config.
            foreach (KeyValuePair<string, NortelCustConfig> kv in m_dCustConfig)
            {
                NortelCustConfig nortelCust = kv.Value;

                // Get all physical set DNB's on this switch
                List<NortelDnb> lDNB = nortelCust.GetDNBs();

                //Record extension number assigned to HOTman for each key
                Dictionary<string, string> dHotMatch = new Dictionary<string, string>();

                // Inside the switch, continue moves to the next key, and break ends the case with
                // the same effect, since nothing follows the switch. A break inside the DNB loops
                // below leaves only that inner loop.
                foreach (NortelKey nortelKey in nortelSet.Keys)
                {
                    string m_sKeyType = nortelKey.Type;
                    string Data1 = nortelKey.Data1;
                    string Data2 = nortelKey.Data2;
                    string Data3 = nortelKey.Data3;
                    string KeyNum = nortelKey.KeyNum;
                    string Tooltip = nortelKey.Label;
                    string bWatch;
                    bool bKeyMatched = false;

                    switch (m_sKeyType)
                    {
                        case "ACD":
                            bWatch = "r";
                            Buttons.AddButtonsRow(sExt, "call-appr", bWatch, m_sKeyType, Data1 + "-" + Data2 + "-" + Data3, KeyNum, Tooltip);
                            break;
                        case "SCN":
                        case "SCR":
                            //call-appr
                            bWatch = m_sKeyType.Equals("SCR") ? "r" : "n";
                            // FindAll returns a new list, so removing DNBs from the customer
                            // inside the loop below does not disturb this enumeration.
                            List<NortelDnb> lSameDNBs = lDNB.FindAll(x => x.DN.Equals(Data1));
                            // This key is a short hunt position whose contact is this same set. If
                            // the contact DNB is a MARP, keys 0 to 9 become plain call
                            // appearances.
                            if (nortelKey.SHposition > 0 && nortelKey.ContactDnKey.Data1.Equals(sExt))
                            {
                                // SHposition for this key - needs 'MARP'
                                NortelDnb nContactDnb = lDNB.Find(x => x.TN.Equals(nortelSet.sTN) && x.KeyNum.Equals(nortelKey.ContactDnKey.KeyNum));
                                if (nContactDnb == null)
                                {
                                    DoLog("Warning", ("Key conversion: No DNB for TN '" + nortelSet.sTN + "', key '" + nortelKey.ContactDnKey.KeyNum + "'"));
                                    continue;
                                }
                                else if (nContactDnb.IsMARP && (short.Parse(nortelKey.KeyNum) <= 9  ))
                                {
                                    Buttons.AddButtonsRow(sExt, "call-appr", bWatch, "n", null, KeyNum, Tooltip);
                                    iMarpAssignments++;
                                    continue;
                                }
                            }
                            // Own-DN keys 0 to 9 give at most one call appearance across all
                            // SCN/SCR keys of this set. Keys above 9 go on to the bridged
                            // matching.
                            if (Data1.Equals(sExt) && (short.Parse(nortelKey.KeyNum) <= 9 ))
                            {
                                // Call Appearance
                                {
                                    if (buttonMatch.Contains(Tuple.Create("call-appr", 0)))
                                    {
                                        // Maximum of 1 call appearance
                                        continue;
                                    }
                                }
                                buttonMatch.Add(Tuple.Create("call-appr", 0));
                                Buttons.AddButtonsRow(sExt, "call-appr", bWatch, "n", null, KeyNum, Tooltip);
                                iMarpAssignments++;
                                continue;
                            }

                            foreach (NortelDnb dnb in lSameDNBs)
                            {
                                // A DNB whose TN has no set is removed from the customer, so later
                                // lookups of the same DN no longer see it.
                                NortelSet anotherNortelSet = nortelCust.GetAllSets().Find(x => (x.sTN.Equals(dnb.TN)));
                                if (anotherNortelSet == null)
                                {
                                    DoLog("Warning", ("Key conversion: Cannot find (" +m_sKeyType+ ") extension for TN '" + dnb.TN + "' - will not be migrated"));
                                    nortelCust.RemoveNortelDnb(dnb);   //Remove unmatch DNB key
                                    continue;
                                }
                                NortelKey anotherNortelKey = anotherNortelSet.Keys.Find(y => y.KeyNum.Equals(dnb.KeyNum));
                                if (anotherNortelKey == null)
                                {
                                    // Warnings are keyed by "TN-KeyNum" and shared across sets, so
                                    // each missing key is logged only once per conversion.
                                    if (!m_lMissingKeyData.Contains(dnb.TN + "-" + dnb.KeyNum))
                                    {
                                        DoLog("Warning", ("Key conversion: Cannot find data for TN '" + dnb.TN + "' - key '" + dnb.KeyNum + "'"));
                                        m_lMissingKeyData.Add(dnb.TN + "-" + dnb.KeyNum);
                                    }
                                    continue;
                                }
                                else
                                {
                                    if (anotherNortelKey.SHposition > 0)
                                    {
                                        // Match if only the Short Hunt set is a MARP
                                        NortelDnb nContactDnb = lDNB.Find(x => x.TN.Equals(anotherNortelSet.sTN) && x.KeyNum == anotherNortelKey.ContactDnKey.KeyNum);
                                        if (nContactDnb == null)
                                        {
                                            if (!m_lMissingKeyData.Contains(anotherNortelSet.sTN + "-" + anotherNortelKey.ContactDnKey.KeyNum))
                                            {
                                                DoLog("Warning", ("Key conversion: Cannot find Short Hunt Contact DN for TN '" + anotherNortelSet.sTN + "' - key '" + anotherNortelKey.ContactDnKey.KeyNum + "'"));
                                                m_lMissingKeyData.Add(anotherNortelSet.sTN + "-" + anotherNortelKey.ContactDnKey.KeyNum);
                                            }
                                            continue;
                                        }
                                        else if (nContactDnb.IsMARP)
                                        {
                                            SHclass shCls = m_lSHobj.Find(x => x.SHset.sDN.Equals(nContactDnb.DN));
                                            if (shCls == null)
                                            {
                                                DoLog("Warning", ("Key conversion: Cannot find data for Short Hunt Contact DN '" + nContactDnb.DN + "'"));
                                                continue;
                                            }

                                            // spare is how many short hunt positions fit on the
                                            // contact set's own DN. A virtual contact has all ten.
                                            // A physical contact on key k has 10-k left, so a
                                            // contact on key 3 has 7.
                                            int spare = -1;
                                            if (shCls.SHset.sType.Equals("Virtual"))
                                            {
                                                spare = 10;
                                            }
                                            else
                                            {
                                                spare = 10 - short.Parse(nContactDnb.KeyNum);
                                            }

                                            string sShdn;
                                            int iShdnButton;
                                            // Maps the short hunt position to a target DN and
                                            // button. Positions up to spare land on the contact
                                            // set's own DN. Later positions fall into blocks of
                                            // ten on the overflow DNs in aShDn. Example: a
                                            // non-virtual contact on key 3 gives spare 7, so
                                            // position 12 gives (12-7-1)=4, which is index 0,
                                            // button 5. Position 18 gives 10, which is index 1,
                                            // button 1. On a virtual contact (spare 10), position
                                            // 25 gives 14, which is index 1, button 5.
                                            if (anotherNortelKey.SHposition - spare <= 0)
                                            {
                                                if (shCls.SHset.sType.Equals("Virtual"))
                                                {
                                                    // On a virtual contact, buttons count from the
                                                    // contact key. Example: contact key 2 and hunt key 5
                                                    // give button 4.
                                                    iShdnButton = short.Parse(anotherNortelKey.KeyNum) - short.Parse(nContactDnb.KeyNum) + 1;
                                                }
                                                else
                                                {
                                                    iShdnButton = short.Parse(anotherNortelKey.KeyNum);
                                                }
                                                sShdn = shCls.SHset.sDN;
                                            }
                                            else
                                            {
                                                //ShclsDN
                                                int index = (anotherNortelKey.SHposition - spare - 1) / 10;
                                                iShdnButton = (anotherNortelKey.SHposition - spare - 1) % 10 + 1;
                                                // aShDn must hold an entry for every block of ten
                                                // positions past spare. A missing entry throws
                                                // ArgumentOutOfRangeException.
                                                sShdn = shCls.SHset.aShDn[index];
                                            }

                                            // A second key that resolves to the same DN and button
                                            // exits the DNB loop with bKeyMatched still false. The
                                            // key then falls through to the same-SCN match below
                                            // instead of being dropped.
                                            if (buttonMatch.Contains(Tuple.Create(sShdn, iShdnButton)))
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                // The tuple is recorded before any GF shift, so
                                                // duplicate detection always compares unshifted
                                                // button numbers.
                                                buttonMatch.Add(Tuple.Create(sShdn, iShdnButton));
                                                string sType = "brdg-appr";
                                                string tmpstr;

                                                if (NMTConfig.Instance.IsGfMigration)
                                                {
                                                    if (anotherNortelSet.sType.Contains("500"))
                                                    {
                                                        sType = "abrdg-appr";
                                                        tmpstr = Data1;
                                                    }
                                                    else
                                                    {
                                                        // In a GF migration, bridged button numbers on
                                                        // non-500 sets are shifted up by one. Example:
                                                        // button 4 is written as "5".
                                                        tmpstr = (++iShdnButton).ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    tmpstr = iShdnButton.ToString();
                                                }
                                                // Column meaning depends on the button type. Call
                                                // appearances put the ring flag third and "n"
                                                // fourth. Bridged appearances put the button number
                                                // or dial data third, the bridged DN fourth and the
                                                // ring flag fifth.
                                                Buttons.AddButtonsRow(sExt, sType, tmpstr, sShdn, bWatch, KeyNum, Tooltip);
                                                iMarpAssignments++;
                                                bKeyMatched = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // A bridged button was added from a short hunt MARP, so the same-SCN
                            // match is not tried.
                            if (bKeyMatched)
                            {
                                continue;
                            }
                            // Match any set with same SCN
                            {
                                // Fallback: bridge to the set whose primary DN is Data1, using
                                // that set's first SCN/SCR/MCN/MCR key on the DN. Nothing is added
                                // if the set or key is absent, or the pair was already bridged.
                                NortelSet nSet = nortelCust.GetAllSets().Find(x => x.sDN.Equals(Data1));
                                if (nSet == null)
                                {
                                    continue;
                                }

                                NortelKey nKey = nSet.Keys.Find(x => (x.Type.Equals("SCN") || x.Type.Equals("SCR") || x.Type.Equals("MCN") || x.Type.Equals("MCR")) && x.Data1.Equals(Data1));
                                // int.Parse throws if the matched key number is not numeric, even
                                // though the GF branch below allows for a non-numeric one.
                                if (nKey == null || buttonMatch.Contains(Tuple.Create(Data1, int.Parse(nKey.KeyNum))))
                                {
                                    continue;
                                }

                                buttonMatch.Add(Tuple.Create(Data1, int.Parse(nKey.KeyNum)));
                                string sType = "brdg-appr";

                                string tmpstr;
                                // In a GF migration, 500 sets get "abrdg-appr" with the raw key
                                // number. Other sets get the key number plus one, or Data1 when
                                // the key number is not numeric.
                                if (NMTConfig.Instance.IsGfMigration)
                                {
                                    if (nSet.sType.Contains("500"))
                                    {
                                        sType = "abrdg-appr";
                                        tmpstr = nKey.KeyNum;
                                    }
                                    else if (int.TryParse(nKey.KeyNum, out int num))
                                    {
                                        tmpstr = (++num).ToString();
                                    }
                                    else
                                    {
                                        tmpstr = Data1;
                                    }
                                }
                                else
                                {
                                    // Virtual sets are always bridged on button "01". Physical
                                    // sets use the matching key number as it stands.
                                    if (nSet.sType.Contains("Virtual"))
                                    {
                                        tmpstr = "01";
                                    }
                                    else
                                    {
                                        tmpstr = nKey.KeyNum;
                                    }
                                }
                                Buttons.AddButtonsRow(sExt, sType, tmpstr, Data1, bWatch, KeyNum, Tooltip);
                            }
                            break;
                        case "MCR":
                        case "MCN":
                            #region MCR-MCN
                            bWatch = m_sKeyType.Equals("MCR") ? "r" : "n";
                            lSameDNBs = lDNB.FindAll(x => x.DN.Equals(Data1));
                            if (nortelKey.SHposition > 0 && nortelKey.ContactDnKey.Data1.Equals(sExt))
                            {
                                NortelDnb nContactDnb = lDNB.Find(x => x.TN.Equals(nortelSet.sTN) && x.KeyNum.Equals(nortelKey.ContactDnKey.KeyNum));
                                if (nContactDnb == null)
                                {
                                    DoLog("Warning", ("Key conversion: Cannot find Short Hunt Contact DN for TN '" + nortelSet.sTN + "' - key '" + nortelKey.ContactDnKey.KeyNum + "'"));
                                    continue;
                                }
                                else if (nContactDnb.IsMARP && (short.Parse(nortelKey.KeyNum) <= 9))
                                {
                                    Buttons.AddButtonsRow(sExt, "call-appr", bWatch, "n", null, KeyNum, Tooltip);
                                    iMarpAssignments++;
                                    continue;
                                }
                            }
                            // Unlike SCN/SCR, own-DN MCR/MCN keys are not limited to one or to
                            // keys 0 to 9. They are limited only by the running total of 10
                            // appearances.
                            if (Data1.Equals(sExt) && (iMarpAssignments < 10))
                            {
                                // Call Appearance
                                Buttons.AddButtonsRow(sExt, "call-appr", bWatch, "n", null, KeyNum, Tooltip);
                                iMarpAssignments++;
                                continue;
                            }
                            foreach (NortelDnb dnb in lSameDNBs)
                            {
                                NortelSet anotherNortelSet = nortelCust.GetAllSets().Find(x => (x.sTN.Equals(dnb.TN)));
                                if (anotherNortelSet == null)
                                {
                                    DoLog("Warning", ("Key conversion: Cannot find (" + m_sKeyType + ") extension for TN '" + dnb.TN + "' - will not be migrated"));
                                    nortelCust.RemoveNortelDnb(dnb);   //Remove unmatch DNB key
                                    continue;
                                }

                                NortelKey anotherNortelKey = anotherNortelSet.Keys.Find(y => y.KeyNum.Equals(dnb.KeyNum));
                                if (anotherNortelKey == null)
                                {
                                    if (!m_lMissingKeyData.Contains(dnb.TN + "-" + dnb.KeyNum))
                                    {
                                        DoLog("Warning", ("Key conversion: Cannot find data for TN '" + dnb.TN + "' - key '" + dnb.KeyNum + "'"));
                                        m_lMissingKeyData.Add(dnb.TN + "-" + dnb.KeyNum);
                                    }
                                    continue;
                                }
                                else
                                {
                                    if (anotherNortelKey.SHposition > 0)
                                    {
                                        // Match if only the Short Hunt set is a MARP
                                        NortelDnb nContactDnb = lDNB.Find(x => x.TN.Equals(anotherNortelSet.sTN) && x.KeyNum == anotherNortelKey.ContactDnKey.KeyNum);
                                        if (nContactDnb == null)
                                        {
                                            DoLog("Warning", ("Key conversion: Cannot find Short Hunt Contact DN for TN '" + anotherNortelSet.sTN + "' - key '" + anotherNortelKey.ContactDnKey.KeyNum + "'"));
                                            continue;
                                        }
                                        else if (nContactDnb.IsMARP)
                                        {
                                            SHclass shCls = m_lSHobj.Find(x => x.SHset.sDN.Equals(nContactDnb.DN));
                                            if (shCls == null)
                                            {
                                                DoLog("Warning", ("Key conversion: Cannot find data for Short Hunt Contact DN '" + nContactDnb.DN + "'"));
                                                continue;
                                            }

                                            int spare = -1;
                                            if (shCls.SHset.sType.Equals("Virtual"))
                                            {
                                                spare = 10;
                                            }
                                            else
                                            {
                                                spare = 10 - short.Parse(nContactDnb.KeyNum);
                                            }

                                            string sShdn;
                                            int iShdnButton;
                                            // Same position-to-button mapping as the SCN/SCR case
                                            // above.
                                            if (anotherNortelKey.SHposition - spare <= 0)
                                            {
                                                if (shCls.SHset.sType.Equals("Virtual"))
                                                {
                                                    iShdnButton = short.Parse(anotherNortelKey.KeyNum) - short.Parse(nContactDnb.KeyNum) + 1;
                                                }
                                                else
                                                {
                                                    iShdnButton = short.Parse(anotherNortelKey.KeyNum);
                                                }
                                                sShdn = shCls.SHset.sDN;
                                            }
                                            else
                                            {
                                                //ShclsDN
                                                int index = (anotherNortelKey.SHposition - spare - 1) / 10;
                                                iShdnButton = (anotherNortelKey.SHposition - spare - 1) % 10 + 1;
                                                sShdn = shCls.SHset.aShDn[index];
                                            }

                                            if (buttonMatch.Contains(Tuple.Create(sShdn, iShdnButton)))
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                buttonMatch.Add(Tuple.Create(sShdn, iShdnButton));
                                                // The shift is applied after the pair is recorded in
                                                // buttonMatch, so duplicates compare unshifted
                                                // numbers.
                                                if (NMTConfig.Instance.IsGfMigration)
                                                {
                                                    iShdnButton++; 
                                                }

                                                Buttons.AddButtonsRow(sExt, "brdg-appr", iShdnButton.ToString(), sShdn, bWatch, KeyNum, Tooltip);
                                                iMarpAssignments++;
                                                bKeyMatched = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                            }
                            if (bKeyMatched)
                            {
                                continue;
                            }
                            {
                                // The MCR/MCN fallback bridges with "a" and does not consult
                                // buttonMatch, so repeated keys on the same DN each add a row.
                                NortelSet nSet = nortelCust.GetAllSets().Find(x => (x.sDN.Equals(Data1)));
                                if (nSet == null)
                                {
                                    continue;
                                }
                                else
                                {
                                    Buttons.AddButtonsRow(sExt, "brdg-appr", "a", Data1, bWatch, KeyNum, Tooltip);
                                }
                                
                            }
                            break;

                            #endregion MCR-MCN
                        case "ADL":
                            Buttons.AddButtonsRow(sExt, "autodial", Data1, Data2, null, KeyNum, Tooltip);
                            break;
                        case "DPU":
                            if (DPKUP)
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "dir-pkup", null, null, null, KeyNum, Tooltip);
                            DPKUP = true;
                            break;
                        case "GPU":
                            // GPU keys are limited to one by the PRI flag.
                            if (PRI)
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "ext-pkup", null, null, null, KeyNum, Tooltip);
                            PRI = true;
                            break;
                        case "MSB":
                            if (NMTConfig.Instance.IsGfMigration)
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "send-calls", null, null, null, KeyNum, Tooltip);
                            break;
                        case "NRD":
                            if (NMTConfig.Instance.IsGfMigration)
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "after-call", null, null, null, KeyNum, Tooltip);
                            break;
                        case "OBV":
                            Buttons.AddButtonsRow(sExt, "sip-sobsrv", "y", null, null, KeyNum, Tooltip);
                            break;
                        case "ASP":  //Position busy
                            Buttons.AddButtonsRow(sExt, "assist", null, null, null, KeyNum, Tooltip);
                            break;
                        case "ACNT":
                            Buttons.AddButtonsRow(sExt, "work-code", null, null, null, KeyNum, Tooltip);
                            break;
                        case "ATW":  //Position busy
                        case "AWC":  //ACD positon busy direct agent calls only
                            Buttons.AddButtonsRow(sExt, "q-calls", null, null, null, KeyNum, Tooltip);
                            break;
                        case "DWC":  //ACD positon busy direct agent call row only
                            if (NMTConfig.Instance.IsGfMigration)
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "q-calls", Data1, null, null, KeyNum, Tooltip);
                            break;
                        // CH keys produce a button only in a GF migration with Data1 "D", carrying
                        // Data2. All other CH keys are dropped.
                        case "CH":
                            if (NMTConfig.Instance.IsGfMigration)
                            {
                                if (!Data1.Equals("D"))
                                {
                                    continue;
                                }
                                else
                                {
                                    Buttons.AddButtonsRow(sExt, "no-hld-cnf", Data2, null, null, KeyNum, Tooltip);
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        case "NHC":
                            Buttons.AddButtonsRow(sExt, "no-hld-cnf", null, null, null, KeyNum, Tooltip);
                            break;
                        case "CWT":
                            // A call-waiting key becomes an extra call appearance only below 10
                            // appearances, and only if this set's DN has a DNB on the customer.
                            if (iMarpAssignments >= 10)
                            {
                                continue;
                            }
                            NortelDnb nDnb = lDNB.Find(x => x.DN.Equals(sExt));
                            if (nDnb == null)
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "call-appr", "r", "n", null, KeyNum, Tooltip);
                            iMarpAssignments++;
                            break;
                        case "SCC":
                        case "SCU":
                        case "SSC":
                        case "SSU":
                            if (NMTConfig.Instance.IsGfMigration)
                            {
                                continue;
                            }

                            string strType = m_sKeyType;
                            // StoreAbbrDialData may demote a controller type to a user type
                            // through strType. The user row stores the possibly changed type.
                            if (!StoreAbbrDialData(Data1, sExt, ref strType))
                            {
                                continue;
                            }
                            AbbrDialUser.AddAbbrDialUserRow(sExt, Data1, KeyNum, strType, "");
                            // 500 sets, and key 23 on 3903/3904/3905 sets, get only the
                            // abbreviated dial user row and no button. KeyNum is parsed only for
                            // those three types.
                            if (nortelSet.sType.Equals("500") 
                                || ((nortelSet.sType.Equals("3903") || nortelSet.sType.Equals("3904") || nortelSet.sType.Equals("3905")) && (short.Parse(KeyNum) == 23)))
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "autodial", null, null, null, KeyNum, "");
                            break;
                        case "BFS":
                            // The busy lamp target is looked up by TN across the whole switch, not
                            // just this customer.
                            foreach (NortelSet xset in nortelSwitchConfig.GetAllSets())
                            {
                                if (xset.sTN == Data1)
                                {
                                    Data2 = xset.sDN;
                                    break;
                                }
                            }
                            // If no set has TN Data1, Data2 keeps the key's own value and is still
                            // used when non-empty.
                            if (!string.IsNullOrEmpty(Data2))
                            {
                                Buttons.AddButtonsRow(sExt, "busy-ind", Data2, "", "", KeyNum, "");
                                nortelCust.NortelSetsWithBFS.Add($"{sExt} - key {KeyNum}", $"{Data2} - {Data1}");
                            }
                            else
                            {
                                string txt = $"Key conversion: Cannot find Busy-Ind ext for {sExt} button {KeyNum}";
                                DoLog("Error", txt);
                            }

                            break;
                        case "HOT":
                            // A HOT U key whose DN has a DNB removes that DNB and is skipped. With
                            // no DNB, it matches none of the cases below and adds nothing.
                            if (Data3.Equals("U"))
                            {
                                NortelDnb Dnb = lDNB.Find(x => x.DN.Equals(Data1));
                                if (Dnb != null)
                                {
                                    string strMsg = string.Format("Key conversion: Found 'HOT U {0}' on TN {1}  - will not be migrated", Data1, Dnb.TN);
                                    DoLog("Warning", strMsg);
                                    nortelCust.RemoveNortelDnb(Dnb);   //Remove unmatch key
                                    continue;
                                }
                            }

                            // For HOT D, 500 sets get only the HOTD dial row. Other sets with a
                            // destination get a bridged appearance as well, unless this is a GF
                            // migration.
                            if (Data3.Equals("D"))
                            {
                                if (!nortelSet.sType.Equals("500"))
                                {
                                    // This path adds a one-way autodial button and skips the HOTD
                                    // dial row.
                                    if (string.IsNullOrEmpty(Data2))
                                    {
                                        // Missing HOTD destination - just repeat HOTD dial string
                                        // HOT <DN> D
                                        Buttons.AddButtonsRow(sExt, "autodial", Data1, "one-way", null, KeyNum, Tooltip);
                                        continue;
                                    }
                                    else if (NMTConfig.Instance.IsGfMigration)
                                    {
                                        // Autodial
                                        // HOT <DN> D <DN>
                                        // if ADL  is defined, do not add another entry
                                        continue;
                                    }
                                    else
                                    {
                                        // Bridge Appearance
                                        Buttons.AddButtonsRow(sExt, "brdg-appr", "a", Data2, "r", KeyNum, Tooltip);
                                    }
                                }

                                // Reached for 500 sets and for non-GF sets bridged to Data2.
                                AbbrDialUser.AddAbbrDialUserRow(sExt, "", KeyNum, "HOTD", Data1);
                            }

                            if (Data3.Equals("I"))
                            {
                                string sDestExt;
                                if (NMTConfig.Instance.IsGfMigration)
                                {
                                    continue;
                                }
                                else
                                {
                                    if (!nortelSet.sType.Equals("500"))
                                    {
                                        string sHotMate = null; ;
                                        // Within one customer config, keys with the same hotline
                                        // DN share one virtual hotline set.
                                        if (dHotMatch.ContainsKey(Data1))
                                        {
                                            dHotMatch.TryGetValue(Data1, out sHotMate);
                                        }
                                        if (string.IsNullOrEmpty(sHotMate))
                                        {
                                            // Get extension from the pool
                                            do
                                            {
                                                // Pool extensions already on a DNB of this customer
                                                // are skipped. A null or empty result means the pool
                                                // is exhausted and ends the loop.
                                                sHotMate = NMTConfig.Instance.GetExtFromPool();
                                                if (!string.IsNullOrEmpty(sHotMate))
                                                {
                                                    // Skip pool extension if already used
                                                    if (lDNB.Find(x => x.DN.Equals(sHotMate)) == null)
                                                    {
                                                        break;
                                                    }
                                                }
                                            } while (!string.IsNullOrEmpty(sHotMate));

                                            // Exhaustion is fatal for the whole conversion.
                                            // ExceptionHandled is set so the error is not logged
                                            // again.
                                            if (string.IsNullOrEmpty(sHotMate))
                                            {
                                                string txt = "Key Conversion: Cannont convert  Set '" + nortelSet.sTN + "' - Additional Extension Pool range has been exhausted";
                                                DoLog("Error", txt);
                                                ExceptionHandled = true;
                                                throw new Exception("Additional Extension Pool range has been exhausted");
                                            }

                                            string strName1 = nortelSet.sName1;
                                            string strName2 = nortelSet.sName2;
                                            // A virtual set with no names is named after the
                                            // extension.
                                            if (string.IsNullOrEmpty(nortelSet.sName1) && string.IsNullOrEmpty(nortelSet.sName2))
                                            {
                                                strName1 = sExt;
                                            }

                                            Set.AddSetRow(sHotMate, "Virtual-Hotline", "", pvnTable.GetUnicode(strName1), pvnTable.GetUnicode(strName2), "", "", "", "NORTEL_VIRTUAL", ""
                                                , "", "", "", "", "", "", "", "", "", sHotMate, "", "", "1", "", "", "", false, "");
                                            // The virtual hotline set gets its single call
                                            // appearance on key "0".
                                            Buttons.AddButtonsRow(sHotMate, "call-appr", null, null, null, "0", "");
                                            dHotMatch.Add(Data1, sHotMate);
                                        }

                                        // Bridge Appearance
                                        Buttons.AddButtonsRow(sExt, "brdg-appr", "a", sHotMate, "r", KeyNum, Tooltip);
                                        // Example: Data1 "4100", pool extension "5000" and Data2
                                        // "2" give "4100-5000-2".
                                        sDestExt = string.Format("{0}-{1}-{2}", Data1, sHotMate, Data2);
                                    }
                                    else
                                    {
                                        sDestExt = Data1;
                                    }
                                }

                                // HOT <DN> I <DN>
                                AbbrDialUser.AddAbbrDialUserRow(sExt, "", KeyNum, "HOTI", sDestExt);
                            }

                            // Hotline list keys are converted only outside a GF migration.
                            if (Data3.Equals("L") && NMTConfig.Instance.IsGfMigration == false)
                            {
                                String sListIndex = null;
                                String sListId = null;

                                NortelSpeedCallList nsclHot = nortelCust.GetHotlineList();
                                if (nsclHot == null)
                                {
                                    DoLog("Error", "Key conversion: Hotline list doesn't exist");
                                    continue;
                                }
                                List<NortelSpeedCallList> nsclAll = nortelCust.GetSpeedLists();

                                string sNameH;
                                if (nsclHot != null && nsclHot.DialStrings.TryGetValue(Data1, out sNameH))
                                {
                                    // start with ACL 10000, enter all dial string instances.
                                    int iCallList = 10000;
                                    // Only call lists 10000 to 10009 are searched, and the first
                                    // list whose dial string equals the hotline entry's value
                                    // wins.
                                    while (iCallList < 10010)
                                    {
                                        NortelSpeedCallList nscl = nsclAll.Find(x => x.CallListNum.Equals(iCallList.ToString()));
                                        if (nscl != null)
                                        {
                                            string match = null;
                                            // find dial string for this List
                                            foreach (KeyValuePair<string, string> entry in nscl.DialStrings)
                                            {
                                                if (entry.Value.Equals(sNameH))
                                                {
                                                    match = entry.Key;
                                                    break;
                                                }
                                            }
                                            if (match != null)
                                            {
                                                // found in list
                                                int i = int.Parse(match);
                                                // The entry index is zero-padded to two digits, so
                                                // entry 3 becomes "03".
                                                sListIndex = (i).ToString().PadLeft(2, '0');
                                                sListId = iCallList.ToString(); // CCMS access this disk image of the ABD table by List ID
                                                break;
                                            }
                                        }
                                        iCallList++;
                                    }

                                    // If no list in the range holds the dial string, no HOTL row
                                    // is written, but non-500 sets still get the bridged button.
                                    if (sListId != null)
                                    {
                                        // HOT <DN> L <entry>
                                        AbbrDialUser.AddAbbrDialUserRow(sExt, sListId, KeyNum, "HOTL", sListIndex);
                                    }
                                }
                                else
                                {
                                    DoLog("Warning", "Key conversion: Value for hot line list entry #" + Data1 + " doesn't exist for Ext " + sExt); ;
                                    continue;
                                }

                                if (nortelSet.sType.Equals("500"))
                                {
                                    continue;
                                }
                                Buttons.AddButtonsRow(sExt, "brdg-appr", "a", Data2, "r", KeyNum, Tooltip);
                            }
                            break;
                        case "PVR":
                        case "PVN":
                            string sWatch = m_sKeyType.Equals("PVR") ? "r" : "n"; ;
                            // Rows.Contains looks up the Set table's primary key, so one virtual
                            // private line set is created per DN however many keys point to it.
                            if (Set.Rows.Contains(Data1) == false)
                            {
                                // Add Set record if this Virtual Hotline set is not defined
                                Set.AddSetRow(Data1, "Virtual-Private Line", "", Data1.ToString(), "Private Line", "", "", "", "NORTEL_VIRTUAL", ""
                                                , "", "", "", "", "", "", "", "", "", Data1, "", "", "1", "", "", "", false, "");
                                Buttons.AddButtonsRow(Data1, "call-appr", null, null, sWatch, "0", "");
                            }
                            Buttons.AddButtonsRow(sExt, "brdg-appr", "a", Data1, sWatch, KeyNum, Tooltip);

                            if (NMTConfig.Instance.IsGfMigration == false)
                            {
                                // PVN  <virtual set DN>
                                AbbrDialUser.AddAbbrDialUserRow(sExt, "", KeyNum, m_sKeyType, Data1);
                            }
                            break;
                        case "TRN":
                            if (NMTConfig.Instance.IsGfMigration || TRN)
                            {
                                continue;
                            }
                            else
                            {
                                Buttons.AddButtonsRow(sExt, "transfer", null, null, null, KeyNum, "");
                                TRN = true;
                            }
                            break;
                        case "AO3":
                        case "AO6":
                            if (NMTConfig.Instance.IsGfMigration || AO)
                            {
                                continue;
                            }
                            else
                            {
                                Buttons.AddButtonsRow(sExt, "conference", null, null, null, KeyNum, "");
                                AO = true;
                            }
                            break;
                        case "CFW":
                            if (!NMTConfig.Instance.IsGfMigration)
                            {
                                // Outside a GF migration, the forward destination is not carried
                                // over.
                                Data1 = "";
                            }
                            Buttons.AddButtonsRow(sExt, "call-fwd", Data1, null, null, KeyNum, "");
                            break;
                        case "RGA":
                            Buttons.AddButtonsRow(sExt, "auto-cback", null, null, null, KeyNum, "");
                            break;
                        case "RNP":
                            if (PKUP)
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "call-pkup", null, null, null, KeyNum, "");
                            PKUP = true;
                            break;
                        case "PRS":
                            if (SSA)
                            {
                                continue;
                            }
                            Buttons.AddButtonsRow(sExt, "exclusion", null, null, null, KeyNum, "");
                            SSA = true;
                            break;
                        case "TRC":
                            Buttons.AddButtonsRow(sExt, "mct-act", null, null, null, KeyNum, "");
                            break;
                    }
                }
            }

            // Sets whose pickup group parses to zero or less join no group.
            if (short.Parse(nortelSet.sRnpg) > 0)
            {
                PickupGroup.AddPickupGroupRow(nortelSet.sRnpg, sExt);
                // m_lPickupGrp keeps each group number once, across all converted sets.
                if (m_lPickupGrp.Contains(nortelSet.sRnpg) == false)
                {
                    m_lPickupGrp.Add(nortelSet.sRnpg);
                }
            }

        }

        /// <summary>
        /// Makes sure the speed call list ListNum exists in the abbreviated dial tables. Returns
        /// false only when the switch has no such list. sType may be rewritten from a controller
        /// type to the matching user type.
        /// </summary>
        private bool StoreAbbrDialData(string ListNum, string sDN, ref string sType)
        {
            // Save speed call data to memory
            NortelSpeedCallList nscl = null;
            // Speed call lists are searched across the whole switch, not per customer.
            foreach (NortelSpeedCallList entry in nortelSwitchConfig.GetAllSpeedLists())
            {
                if (entry.CallListNum == ListNum)
                {
                    nscl = entry;
                    break;
                }
            }
            if (nscl == null)
            {
                // A missing list is logged for every key type except "HOT".
                if (!string.Equals(sType, "HOT"))
                {
                    DoLog("Warning", ("SCL " + ListNum + " not found."));
                }
                return false;
            }

            // The first SCC/SSC key on a list becomes its controller. Later controller keys are
            // demoted to SCU/SSU and logged.
            if (sType.Equals("SCC") || sType.Equals("SSC"))
            {
                if (string.IsNullOrEmpty(nscl.ControllerExt))
                {
                    nscl.ControllerExt = sDN;
                    DoLog("Info", ("SCL " + ListNum + ": controller will be extension " + sDN + "."));
                }
                else
                {
                    DoLog("Warning", ("SCL " + ListNum + ": Extension " + sDN + " will be changed from controller to user."));
                    if (sType.Equals("SSC"))
                    {
                        sType = "SSU";
                    }
                    else
                    {
                        sType = "SCU";
                    }
                }
            }

            // Does it already exist?
            DataRow[] dupes = AbbrDialList.Select("ListNum='" + nscl.CallListNum + "'");
            // A list already present is not added again, and its dial strings are not re-stored.
            if (dupes.Length > 0)
            {
                
                if (sType.Equals("SSC") ||(sType.Equals("SCC") && !string.IsNullOrEmpty(nscl.ControllerExt)))
                {
                    // Update program exten in case user button is processed before controller
                    ((AbbrDialListRow)dupes[0]).ProgramExt = nscl.ControllerExt;
                }
                return true;
            }

            // This list number has not been used
            // Add ABBREV_DIAL_LIST.
            eAbbrDialListType eType;
            // Every list is stored with the group type.
            eType = eAbbrDialListType.TYPE_GROUP;
            AbbrDialList.AddAbbrDialListRow(nscl.CallListNum, eType.ToString(), nscl.ControllerExt
                , "n", nscl.Size, "");


            // Save all dial strings
            // ABBREV_DIAL_STRING
            foreach (KeyValuePair<string, string> entry in nscl.DialStrings)
            {
                // index should be 0~9
                string dialstr = entry.Value;
                // Empty dial strings are skipped.
                if (!string.IsNullOrEmpty(dialstr))
                {
                    //Some switches have "*" between codes to indicate a pause
                    //Replace with "~p"
                    if (dialstr.Contains("*"))
                    {
                        string sOrigDialstr = dialstr;
                        dialstr = sOrigDialstr.Replace("*", "~p");
                        DoLog("Info", $"SCL {ListNum}: Dial string {sOrigDialstr} contains a pause.");
                    }

                    // Length is checked after pause replacement, so each "*" counts as two
                    // characters. Example: "12*34" becomes "12~p34", which is 6 long. Longer
                    // strings are logged and left out.
                    if (dialstr.Length > 24)
                    {
                        DoLog("Error", $"SCL {ListNum}: Dial string {dialstr} length exceeds 24 digits.");
                    }
                    else
                    {
                        // User database will be updated for program extension later with SSU and SCU key entries
                        AbbrDialString.AddAbbrDialStringRow(nscl.CallListNum, entry.Key, dialstr);
                    }
                }
            }

            // Returns true even when some dial strings were left out for length.
            return true;
        }
    }
}

#pragma warning restore 1591

/*
 * Writes per-station extension and security-code text files for the migration, and optionally an
 * upgrade file of the codes held in the built station records.
 * createStationExtensionSecurityCodeFiles is called by CreatePvnTable with the Station table and
 * the final station records; the files are written in order under using blocks and given file
 * permissions once closed. getRSACryptoServiceProveriderXml searches the local machine's personal
 * certificate store for an RSA private key, and whether it finds one decides if those codes are
 * decrypted before they go into the upgrade file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonModel;
using System.Security.Cryptography.X509Certificates;

using System.Security.Cryptography;

namespace Galdevia.ProVision.HSMT.Data
{
    partial class HSMTDataSet
    {
        private const string STATION_EXTNS_FILE = "StationExtensions.txt";
        private const string STATION_SEC_CODE_FILE = "StationSecurityCodes.txt";
        private const string STATION_SEC_CODE_UPGRADE_FILE = "CMStationSecCode.txt";
        private const string STATION_SEC_CODE_CARRIAGE_RETURN = "\r\n";
        private const string STATION_ENCODING_TYPE_UTF16 = "Unicode";
        private const string STATION_SEC_CODE_CIPHERTEXT_LABEL = "Ciphertext ";

        /// <summary>
        /// Returns the XML form of the first certificate private key in the local machine's
        /// personal store that can be exported, including private parameters; it returns null when
        /// no certificate has a usable key or the store cannot be read.
        /// </summary>
        private string getRSACryptoServiceProveriderXml()
        {
            string sRSACryptoServiceProveriderXml = null; 
            X509Store store = null;
            try
            {
                using (store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
                {
                    store.Open(OpenFlags.ReadOnly);
                    if (store.Certificates.Count > 0)
                    {
                        foreach (X509Certificate2 cert in store.Certificates)
                        {                          
                            if (!cert.HasPrivateKey)
                            {
                                continue;
                            }
                            try
                            {
                                // A key that cannot be exported is logged and the search moves on
                                // to the next certificate.
                                sRSACryptoServiceProveriderXml = cert.PrivateKey.ToXmlString(true);
                                break;
                            }
                            catch (Exception exc)
                            {
                                DoLog("Warning", "Unable to read private key of certificate " + cert.Subject + ": " + exc.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                DoLog("Warning", "Unable to read certificate store: " + exc.Message);
            }
            finally
            {
                store.Close();
                store.Dispose();
            }

            return sRSACryptoServiceProveriderXml;
        }

        private bool createStationExtensionSecurityCodeFiles(System.Data.DataTable statusStationDataTable, List<NetTableRecord> stationRecords, string sOutputConfig)
        {
            // An empty table returns true at once without creating any file.
            int recordCount = statusStationDataTable.Rows.Count;
            if (recordCount <= 0)
            {
                return true;
            }

            string sRSACryptoServiceProveriderXml = getRSACryptoServiceProveriderXml();
            // Decryption is attempted only when a private key was found; otherwise the codes go
            // into the upgrade file exactly as stored in the records.
            bool bIsFIPSEnabled = sRSACryptoServiceProveriderXml == null ? false : true;
            

            string extenPath = Path.Combine(sOutputConfig, STATION_EXTNS_FILE);
            string secCodePath = Path.Combine(sOutputConfig, STATION_SEC_CODE_FILE);
            // The upgrade file goes to the configured output path, while the other two files go to
            // the given output configuration directory.
            string secCodeUpgradePath = Path.Combine(HSMTConfig.Instance.OutputPath, STATION_SEC_CODE_UPGRADE_FILE);
            
            DoLog("Info", "Creating station extension file: " + extenPath);
            DoLog("Info", "Creating station security code file: " + secCodePath);

            bool bSecCodeUpgrade = false;
            // The upgrade file is written only when a target configuration is set and the security
            // code setting is not LoadSecCode.
            if ((HSMTConfig.Instance.TargetCMConfig != string.Empty) && 
                (HSMTConfig.Instance.StationSecurityCodeUpgrade != HSMTConfig.STATION_SEC_CODE.LoadSecCode))
            {
                bSecCodeUpgrade = true;
                DoLog("Info", "Creating station security code upgrade file: " + secCodeUpgradePath);
            }                


            try
            {
                using (StreamWriter extenStreamWriter = new StreamWriter(extenPath))
                using (StreamWriter secCodeStreamWriter = new StreamWriter(secCodePath))
                {
                    // The upgrade writer stays null unless the upgrade file is wanted, which is
                    // why every use of it below sits under the same flag.
                    StreamWriter secCodeUpgradeStreamWriter = null;
                    if (bSecCodeUpgrade)
                    {
                        secCodeUpgradeStreamWriter = new StreamWriter(secCodeUpgradePath);
                    }                    

                    // Rows with an empty extension are left out of all three files.
                    for (int iSourceRecPos = 0; iSourceRecPos < recordCount; iSourceRecPos++)
                    {
                        // Get station extension
                        string strExtension = statusStationDataTable.Rows[iSourceRecPos]["Extension"].ToString();

                        // Get security code from source form
                        string strSecurityCode = statusStationDataTable.Rows[iSourceRecPos]["Security Code"].ToString();                        

                        // Check for extension
                        if (strExtension.Length > 0)
                        {
                            // If security code exists in form, push it onto an upgrade file
                            if (bSecCodeUpgrade)
                            {                                
                                // Lookup SMGR record base on the extension
                                foreach (NetTableRecord stationRecord in stationRecords)
                                {
                                    // The first station record with the same extension supplies
                                    // the code; these are the records built or kept by
                                    // CreatePvnTable.
                                    string sExtension = stationRecord.Get(EXTENSION_FID);

                                    if (sExtension == strExtension)
                                    {
                                        // Get secure code
                                        string strCMSecCode = stationRecord.Get(SECURITY_CODE_FID);
                                        
                                        // If a security code is present then encrypt it and put it into the file
                                        if (strCMSecCode.Length > 0)
                                        {
                                            // Determine if this is starfish or crocodile release
                                            // For Starfish or later releases, security code will be in encrypted form.
                                            // To get the clear text from encrypted form, CM provides special command in FIPS ON mode
                                            if (bIsFIPSEnabled == true)
                                            {
                                                // Decryption uses PKCS#1 v1.5 padding because the
                                                // OAEP flag is false. Bad Base64, a non-matching key
                                                // or wrong padding all end in the catch below.
                                                try
                                                {
                                                    // Replace leading ciphertext label for proper decryption
                                                    strCMSecCode = strCMSecCode.Replace(STATION_SEC_CODE_CIPHERTEXT_LABEL, "");

                                                    // Encrypted string is a Base-64 string - convert it back to an array of bytes
                                                    byte[] cipherText = Convert.FromBase64String(strCMSecCode);

                                                    // Decrypt cipher text to get clear text
                                                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                                                    {
                                                        // Import private key based on Xml
                                                        rsa.FromXmlString(sRSACryptoServiceProveriderXml);

                                                        // Decrypt to obtain array of bytes
                                                        byte[] decryptedBytes = rsa.Decrypt(cipherText, false);

                                                        // convert decrypted array of bytes to plain text with encoding
                                                        strCMSecCode = System.Text.Encoding.UTF8.GetString(decryptedBytes);
                                                    }                                                   
                                                }
                                                catch (Exception)
                                                {
                                                    this.DoLog("Warning", "Station extension: " + strExtension + " - Unable to decrypt security code, setting it to none...");
                                                    // A code that cannot be decrypted is written as
                                                    // empty, so the upgrade line still appears for that
                                                    // extension.
                                                    strCMSecCode = string.Empty;
                                                }           
                                            }

                                            // Add to upgrade file, remove encoding else starfish won't pickup the passwords!
                                            secCodeUpgradeStreamWriter.WriteLine(strExtension + "\t" + strCMSecCode + "\tNO");
                                            // Upgrade lines have the form extension, tab, code,
                                            // tab, "NO"; a record with an empty stored code gets
                                            // no line.
                                            secCodeUpgradeStreamWriter.Flush();
                                        }

                                        // Exit loop to found record
                                        break;
                                    }
                                }
                            }

                            // Put update extension file to station extensions file
                            extenStreamWriter.WriteLine(strExtension + "\t" + strSecurityCode + "\tNO");
                            // The extension file holds the source security code in readable form,
                            // in the same tab-separated layout as the upgrade file.
                            extenStreamWriter.Flush();

                            // Put security coded file
                            string sLine;

                            // Codes are encrypted with HSMTCrypto using 128-bit keys in OFB mode
                            // and hex output; an empty code gives a line with the extension and an
                            // empty second column. Lines end in an explicit CRLF regardless of
                            // platform.
                            if (strSecurityCode == string.Empty)
                                sLine = strExtension +  "\t" + "" + "\r\n";
                            else
                                sLine = strExtension + "\t" + HSMTCrypto.EncryptString(StationCredentialsShipKey, strSecurityCode, HSMTCrypto.ENCODING.HEX, HSMTCrypto.KEYSIZEBITS.BITS128, HSMTCrypto.MODE.OFB) + "\r\n";
                            secCodeStreamWriter.Write(sLine);
                        }
                    }

                    // Close upgradefile if opened
                    if (bSecCodeUpgrade)
                    {
                        // The upgrade writer is not inside a using block, so it is closed here
                        // explicitly.
                        secCodeUpgradeStreamWriter.Close();
                    }
                }
                // Permissions are applied after the writers are disposed, so they act on the
                // complete files.
                Galdevia.ProVision.Common.BaseCommon.ApplyFilePermissions(extenPath);
                Galdevia.ProVision.Common.BaseCommon.ApplyFilePermissions(secCodePath);
                if (bSecCodeUpgrade)
                {
                    Galdevia.ProVision.Common.BaseCommon.ApplyFilePermissions(secCodeUpgradePath);
                }
            }
            catch (Exception exc)
            {
                // Any exception while writing returns false; CreatePvnTable only logs it, and
                // files written so far remain.
                this.DoLog("Warning", "createStationExtensionSecurityCodeFiles() Error writing station security codes: - Extension: " + exc.Message);
                return false;
            }

            return true;
        }
    }
}

/*
 * Turns a JSON site-data string into per-device tables plus stored agency data, and can also empty
 * the database. A caller picks the consumer at construction, optionally sets a BackgroundWorker,
 * then calls SiteConfigAsJsonString or ScrubMySqlDb and reads ImportResult afterwards. For
 * Torsarix input the JSON is deserialized into TorsaRixData, passed to one table parser per device
 * in turn, and then the raw JSON is stored under the agency name. Both public methods catch any
 * exception into ImportResult and report progress 100 through the worker when one is set.
 */
using System;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Text;
using System.ComponentModel;


using Galdevia.ProVision.JsonSiteData;


namespace Galdevia.ProVision.PvnWebServiceParser
{
    public class JsontoPvnParser
    {
         /// <summary>
         /// Only Torsarix is handled; Generic makes SiteConfigAsJsonString return false without
         /// parsing.
         /// </summary>
         public enum WebServiceConsumer
         {
             Generic,
             Torsarix,
         }

        /// <summary>
        /// Passed to each table parser to say which device's tables it builds.
        /// </summary>
        public enum AuraDevice
        {
            CM,
            SMGR,
            AVM,
            MIMETO,
            CP,
            CMS,
            
        }

        /// <summary>
        /// Progress percentage reported once, after a public operation ends, whether it succeeded
        /// or not.
        /// </summary>
        private const int FINISHED = 100; 
        private WebServiceConsumer m_consumer;
        private string m_sResult;  
        /// <summary>
        /// Optional; handed to every table parser so they can report progress, and when null no
        /// final progress is reported.
        /// </summary>
        private BackgroundWorker m_BgWkr;
        
        public string ImportResult
        {
            get { return m_sResult; }
        }

        /// <summary>
        /// Write-only, and read when the parsers are built, so it must be set before a public
        /// method is called for the parsers to receive it.
        /// </summary>
        public BackgroundWorker BGworker
        {
            set { m_BgWkr = value; }
        }
        
        public JsontoPvnParser( WebServiceConsumer consumer )
        {
            m_consumer = consumer;
            // Default message; only a thrown exception replaces it, so ImportResult keeps this
            // text when a non-Torsarix consumer returns false.
            m_sResult = "The JSON & SMGR file was successfully imported!";
        }


        ~JsontoPvnParser()
        {

        }

        /// <summary>
        /// Never throws. Returns false when the consumer is not Torsarix or when parsing or storing
        /// fails, in which case ImportResult holds the exception's source and message.
        /// </summary>
        public bool SiteConfigAsJsonString(string siteData, string rulesXmlLocation, string resultsLocation, string jsonFileName = "", string configPath = "", bool skipNewData = false)
        {
            bool boolResult = true; 
            
            try
            {

                if(m_consumer == WebServiceConsumer.Torsarix)
                {
                    ParseTorsarixJsonString(siteData, rulesXmlLocation, resultsLocation, jsonFileName, configPath, skipNewData);
                }
                else
                {
                    boolResult = false;
                }
            }
            catch (Exception e)
            {
                m_sResult = string.Format("{0}: {1}", e.Source, e.Message);
                boolResult = false;
            }

            if (this.m_BgWkr != null)
            {
                m_BgWkr.ReportProgress(FINISHED);
            }

            return boolResult; 
        }

        /// <summary>
        /// Returns true and sets a confirmation message on success; otherwise returns false with
        /// ImportResult holding the exception's source and message.
        /// </summary>
        public bool ScrubMySqlDb()
        {
            bool boolResult = true;

            try
            {
                ScrubDb();
                m_sResult = "MySQL database tables are now empty.";
            }
            catch (Exception e)
            {
                m_sResult = string.Format("{0}: {1}", e.Source, e.Message);
                boolResult = false;
            }

            if (this.m_BgWkr != null)
            {
                m_BgWkr.ReportProgress(FINISHED);
            }
            return boolResult;
        }

    
        #region "Private"

        private void ParseTorsarixJsonString( string agencyData, string rulesXmlLocation, string resultsLocation, string jsonFileName, string configPath = "", bool skipNewData = false)
        {
            TorsaRixData agency = new TorsaRixData(); 
            // The serializer maps JSON members onto the TorsaRixData data contract.
            var ser = new DataContractJsonSerializer(typeof(TorsaRixData));

            // The serializer reads from a stream, so the string is encoded as UTF-8 bytes first.
            using ( MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(agencyData)) )
            {
                // deserialize and cast
                agency = ser.ReadObject(ms) as TorsaRixData;
            }

            PvnTablesForTorsarix(agency, rulesXmlLocation, resultsLocation, jsonFileName, configPath, skipNewData );

            // Stores the original JSON text, not the parsed object, under the agency name; it runs
            // only after every table parser has finished, since any exception skips it.
            TableParser.StoreAgencyData(resultsLocation, agencyData, agency.agencyName );

        }

        private void PvnTablesForTorsarix(TorsaRixData agency, string rulesXmlLocation, string resultsLocation, string jsonFileName, string configPath = "", bool skipNewData = false )
        {
            // Parsers run in a fixed order: CM, SMGR, AVM, CMS, then customer portal; an exception
            // in one stops all later ones.
            CmTableParser cmTParser = new CmTableParser(agency, AuraDevice.CM, rulesXmlLocation, resultsLocation, this.m_BgWkr, configPath, skipNewData);
            cmTParser.CreateTables();


            /************************************************/
            /******************** SMGR ***********************/
            SmgrTableParser smgrParser = new SmgrTableParser(agency, AuraDevice.SMGR, rulesXmlLocation, resultsLocation, this.m_BgWkr, configPath, skipNewData);
            smgrParser.CreateTables();

            /************************************************/
            /******************** Office LInx ***********************/
            OfficeLinxTableParser officeLinxParser = new OfficeLinxTableParser(agency, AuraDevice.AVM, rulesXmlLocation, resultsLocation, this.m_BgWkr, configPath, skipNewData);
            officeLinxParser.CreateTables();

            CmsTableParser cmsParser = new CmsTableParser(agency, AuraDevice.CMS, rulesXmlLocation, resultsLocation, this.m_BgWkr, configPath, skipNewData);
            cmsParser.CreateTables();

            // Unlike the others, this parser gets no rules location, config path or skip flag.
            new CustPortalParser(agency, AuraDevice.CP, resultsLocation, m_BgWkr).CreateTables();
        }

        private void ScrubDb()
        {
            // Uses the customer portal parser's static routine, so no parsed data or worker is
            // involved.
            CustPortalParser.ScrubDatabase();
        }

        #endregion
    }
}

#pragma warning disable 1591

using System;

namespace Galdevia.ProVision.CART.Data {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class ProjectDataset : CARTDataset {
        public virtual global::System.Data.DataSet Dataset {
            get {
                return this;
            }
        }

        #region Public Methods
        /// <summary>
        /// LogEvent method is used to log the Event details in the Data
        /// </summary>
        /// <param name="severity">Severity of the Event</param>
        /// <param name="topicName">Event topic name</param>
        /// <param name="stepName">Name of the Step in which this Event has occurred</param>
        /// <param name="message">Event Message</param>
        public void LogEvent(string severity, string topicName, string stepName, string message)
        {
            DateTime ts;
            int n = EventLog.Rows.Count;

            if (n > 0)
            {
                ts = Common.CommonData.BaseConfig.NextTimeStamp(EventLog[n - 1].Time);
            }
            else
            {
                ts = DateTime.Now;
            }
            if (topicName == "")
            {
                this.EventLog.AddEventLogRow(severity, ts, message);
            }
            else if (topicName == "Route-Pattern")
            {
                this.RoutePattern.AddRoutePatternRow(severity, stepName, message);
            }
            else if (topicName == "Trunk Groups")
            {
                this.TrunkGroup.AddTrunkGroupRow(severity, stepName, message);
            }
            else if (topicName == "Locations")
            {
                this.Locations.AddLocationsRow(severity, stepName, message);
            }                        
            else if (topicName == "Dialplan")
            {
                this.DialPlan.AddDialPlanRow(severity, stepName, message);
            }
            else if (topicName == "IP Network Region")
            {
                this.IPNetworkRegion.AddIPNetworkRegionRow(severity, stepName, message);
            }
            else if (topicName == "ARS-AAR")
            {
                this.ARSAAR.AddARSAARRow(severity, stepName, message);
            }
            else if (topicName == "COS Group")
            {
                this.COS.AddCOSRow(severity, stepName, message);
            }
            else if (topicName == "COR")
            {
                this.COR.AddCORRow(severity, stepName, message);
            }
            else
            {
                this.UserDefined.AddUserDefinedRow(severity, topicName, stepName, message);
            }
        }

        public void showSummary(string strEmpty, string description)
        {
            this.mSummary.AddmSummaryRow(strEmpty, description);
        }
        #endregion
    }
}

#pragma warning restore 1591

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
        /// <param name="config">Config the Event belongs to</param>
        /// <param name="topicName">Event topic name</param>
        /// <param name="stepName">Name of the Step in which this Event has occurred</param>
        /// <param name="message">Event Message</param>
        public void LogEvent(string severity, string config, string topicName, string stepName, string message)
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
                this.RoutePattern.AddRoutePatternRow(severity, config, stepName, message);
            }
            else if (topicName == "Trunk Groups")
            {
                this.TrunkGroup.AddTrunkGroupRow(severity, config, stepName, message);
            }
            else if (topicName == "Locations")
            {
                this.Locations.AddLocationsRow(severity, config, stepName, message);
            }                        
            else if (topicName == "Dialplan")
            {
                this.DialPlan.AddDialPlanRow(severity, config, stepName, message);
            }
            else if (topicName == "IP Network Region")
            {
                this.IPNetworkRegion.AddIPNetworkRegionRow(severity, config, stepName, message);
            }
            else if (topicName == "ARS-AAR")
            {
                this.ARSAAR.AddARSAARRow(severity, config, stepName, message);
            }
            else if (topicName == "COS Group")
            {
                this.COS.AddCOSRow(severity, config, stepName, message);
            }
            else if (topicName == "COR")
            {
                this.COR.AddCORRow(severity, config, stepName, message);
            }
            else if (topicName == "IP-Codec-Set")
            {
                this.IPCodecSet.AddIPCodecSetRow(severity, config, stepName, message);
            }
            else if (topicName == "Solution Level Checks")
            {
                this.SLC.AddSLCRow(severity, config, stepName, message);
            }
            else if (topicName == "Signaling Group")
            {
                this.SignalingGroup.AddSignalingGroupRow(severity, config, stepName, message);
            }
            else if (topicName == "System Parameters")
            {
                this.SystemParameters.AddSystemParametersRow(severity, config, stepName, message);
            }
            else if (topicName == "Announcements")
            {
                this.Announcements.AddAnnouncementsRow(severity, config, stepName, message);
            }
            else if (topicName == "Node Names IP")
            {
                this.NodeNamesIP.AddNodeNamesIPRow(severity, config, stepName, message);
            }
            else if (topicName == "IPserver Interface")
            {
                this.IPServerInterface.AddIPServerInterfaceRow(severity, config, stepName, message);
            }
            else if (topicName == "Measurements")
            {
                this.Measurements.AddMeasurementsRow(severity, config, stepName, message);
            }
            else if (topicName == "Remote Access")
            {
                this.RemoteAccess.AddRemoteAccessRow(severity, config, stepName, message);
            }
            else if (topicName == "Platform Checks")
            {
                this.PlatformCheck.AddPlatformCheckRow(severity, config, stepName, message);
            }
            else
            {
                this.UserDefined.AddUserDefinedRow(severity, config, topicName, stepName, message);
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

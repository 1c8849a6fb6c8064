/*
 * Holds one user's communication profile as nine strings that outside code can read but not set
 * directly. The values come in either through the full constructor or through setValues, which
 * maps list positions to fields in a fixed order. The presence profile is optional: it starts as
 * an empty string and setValues changes it only when the list has a ninth entry.
 */
using System.Collections.Generic;

namespace Galdevia.ProVision.HSMT.Data
{
	public class PvnAsmUserCommunicationProfileSettings
	{
		#region Private attributes
		private string primarySessionManager;
		private string secondarySessionManager;
		private string originationSequence;
		private string terminationSequence;
		private string homeLocation;
		private string emergencyCallingOriginalSequence;
		private string emergencyCallingTerminationSequence;
		private string endpointProfileSystem;
		#endregion

		#region Public attributes
		public string PrimarySessionManager
		{
			get
			{
				return primarySessionManager;
			}
		}
		public string SecondarySessionManager
		{
			get
			{
				return secondarySessionManager;
			}
		}
		public string OriginationSequence
		{
			get
			{
				return originationSequence;
			}
		}
		public string TerminationSequence
		{
			get
			{
				return terminationSequence;
			}
		}
		public string HomeLocation
		{
			get
			{
				return homeLocation;
			}
		}
		public string EmergencyCallingOriginalSequence
		{
			get
			{
				return emergencyCallingOriginalSequence;
			}
		}
		public string EmergencyCallingTerminationSequence
		{
			get
			{
				return emergencyCallingTerminationSequence;
			}
		}
		public string EndpointProfileSystem
		{
			get
			{
				return endpointProfileSystem;
			}
		}
		public string PresenceProfile
		{
			get
			{
				return presenceProfile;
			}
		}
		/// <summary>
		/// Set here so the parameterless constructor, and a setValues call with only eight entries,
		/// still leave it non-null.
		/// </summary>
		private string presenceProfile = "";
		#endregion

		#region Initialisation
		/// <summary>
		/// Leaves every field except presenceProfile null until setValues is called.
		/// </summary>
		public PvnAsmUserCommunicationProfileSettings()
		{
		}
		public PvnAsmUserCommunicationProfileSettings(string primarySessionManager, string secondarySessionManager, string originationSequence, string terminationSequence, string homeLocation, string emergencyCallingOriginalSequence, string emergencyCallingTerminationSequence, string endpointProfileSystem, string presenceProfile)
		{
			this.primarySessionManager = primarySessionManager;
			this.secondarySessionManager = secondarySessionManager;
			this.originationSequence = originationSequence;
			this.terminationSequence = terminationSequence;
			this.homeLocation = homeLocation;
			this.emergencyCallingOriginalSequence = emergencyCallingOriginalSequence;
			this.emergencyCallingTerminationSequence = emergencyCallingTerminationSequence;
			this.endpointProfileSystem = endpointProfileSystem;
			this.presenceProfile = presenceProfile;
		}
		/// <summary>
		/// Takes the values by position: 0 primary and 1 secondary session manager, 2 origination
		/// and 3 termination sequence, 4 home location, 5 and 6 emergency sequences, 7 endpoint
		/// profile system. A list with fewer than eight items throws ArgumentOutOfRangeException
		/// partway through, after the earlier fields have already been overwritten.
		/// </summary>
		public void setValues(List<string> values)
		{
			primarySessionManager = values[0];
			secondarySessionManager = values[1];
			originationSequence = values[2];
			terminationSequence = values[3];
			homeLocation = values[4];
			emergencyCallingOriginalSequence = values[5];
			emergencyCallingTerminationSequence = values[6];
			endpointProfileSystem = values[7];
			// With exactly eight values, presenceProfile keeps its previous value instead of being
			// reset; with nine or more it takes index 8, and any further entries are ignored.
			if (values.Count > 8)
			{
				presenceProfile = values[8];
			}
		}
		#endregion
	}
}

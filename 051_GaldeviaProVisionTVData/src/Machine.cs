using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.TV.Data
{
	using Galdevia.ProVision.Visio;

	/// <summary>
	/// A Machine must have one or more connectons.  The connections are described by a connection row.
	/// </summary>
	public class Machine
	{
		/// <summary>
		/// Groups connections by far switch name plus PSTN cloud name, so the same far switch
		/// through two providers gives two groups.
		/// </summary>
		private Dictionary<String, List<TVTables.ConnectionRow>> m_connectionsMap = new Dictionary<String, List<TVTables.ConnectionRow>>();
		private List<TVTables.ConnectionRow> m_connectionsList = new List<TVTables.ConnectionRow>();
		private string m_switchName;
		private double m_xCoordinate;
		private double m_yCoordinate;
		private Shape m_shape;
		private int m_connectionsCount;

		public Machine(String switchName)
		{
			m_switchName = switchName;
		}

		public void AddConnection(TVTables.ConnectionRow connectionRow)
		{
			m_connectionsList.Add(connectionRow);

			List<TVTables.ConnectionRow> list = null;

			// The key is a plain concatenation, so "AB"+"C" and "A"+"BC" share one group.
			if (!m_connectionsMap.TryGetValue(connectionRow.TGB_SwitchName + connectionRow.PSTNCloud, out list))
			{
				//this is the first telephone company for this switch, so add a map loacation for it
				list = new List<TVTables.ConnectionRow>();

				//add the first connection for this telephone company
				list.Add(connectionRow);

				//add the telephone company to the hashtable for this switch
				m_connectionsMap.Add(connectionRow.TGB_SwitchName + connectionRow.PSTNCloud, list);
			}
			else
			{
				// a hashtable entry already exists for this telephone company
				//as such, add the connection to the existing
				list.Add(connectionRow);
			}

			// Counts every connection, including those only counted by the parameterless overload,
			// so it can exceed Connections.Count.
			m_connectionsCount++;
		}

		/// <summary>
		/// Counts a matched connection whose reverse direction is already stored, without storing
		/// the row a second time.
		/// </summary>
		public void AddConnection()
		{
			m_connectionsCount++;
		}

		/// <summary>
		/// Returns true if this matched connection has already been added in the reverse direction.
		/// (i.e. B is already connected to A)
		/// </summary>
		/// <param name="connectionRow"></param>
		/// <returns></returns>
		public Boolean HasMatchedConnectionBeenAdded(TVTables.ConnectionRow connectionRow)
		{
			foreach (TVTables.ConnectionRow currentConnectionRow in m_connectionsList)
			{
				// A stored row matches when its A side equals the given row's B side (switch and
				// trunk-group number); only A-to-B direction is compared.
				if (currentConnectionRow.TGA_SwitchName == connectionRow.TGB_SwitchName && currentConnectionRow.TGA_GroupNumber == connectionRow.TGB_GroupNumber)
					return true;
			}

			return false;
		}

		public int ConnectionCount
		{
			get { return m_connectionsCount; }
		}

		public List<TVTables.ConnectionRow> Connections
		{
			get { return m_connectionsList; }
		}

		public System.Collections.Generic.Dictionary<String, System.Collections.Generic.List<TVTables.ConnectionRow>> ConnectionsMap
		{
			get { return m_connectionsMap; }
		}

		public Shape Shape
		{
			get { return m_shape; }
			set { m_shape = value; }
		}

		public String SwitchName
		{
			get { return m_switchName; }
		}

		public double XCoordinate
		{
			get { return m_xCoordinate; }
			set { m_xCoordinate = value; }
		}

		public double YCoordinate
		{
			get { return m_yCoordinate; }
			set { m_yCoordinate = value; }
		}

		private Boolean MapContainsKey(String key)
		{
			foreach (String currentKey in m_connectionsMap.Keys)
			{
				if (currentKey == key)
					return true;
			}

			return false;
		}
	}
}

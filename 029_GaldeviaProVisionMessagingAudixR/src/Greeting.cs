/*
 * Fetches one subscriber extension's greetings and recorded name through an ImapiHandle into a
 * Greetings subfolder of the config path, or adds the greeting size to an estimate report.
 * RetrieveGreeting first gets the greeting map, saves it as GreetingMap.txt, then fetches each
 * greeting id in turn and stops at the first failure. When a target path is longer than 32
 * characters, IMAPI is pointed at a short file in the temp folder, and the file is then moved to
 * its real place. Failures are logged and returned as false rather than thrown.
 */
using System;
using System.IO;
using IMAPIWRAPPERLib;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
	public class Greeting
	{
		public Greeting(string ext, MSG_TYPE msgType, string configPath, ImapiHandle imapi)
		{
			m_ext = ext;
			m_msgType = msgType;

			m_imapi = imapi;
			// All paths built in this class sit under this Greetings subfolder, not under the
			// config root itself.
			m_configPath = Path.Combine(configPath, "Greetings");
		}

		public bool  RetrieveGreeting()
		{
			// retrieve greeting map
			GreetingMapData gMapData = RetrieveGreetingMap();

			if (gMapData == null)
				return false;

			// create the greetings directory in the config path
			if (!CreateGreetingDir())
				return false;

			// write greeting map into file
			string gMapPath = Path.Combine(m_configPath, "GreetingMap.txt");

			if (false == BuildGreetingMap(gMapData).Save(gMapPath))
				return false;

			// retrieve all the greeting files
			for (int id = 1; id < MAX_NUM_OF_GREETING_MSG_ID; id++)
			{
				if (false == RetrieveGreetingMessage(id))
					return false;
			}

			return true;
		}

		public bool  GetGreetingSize(EstimateReport report)
		{
			// retrieve greeting map
			GreetingMapData gMapData = RetrieveGreetingMap();

			if (gMapData == null)
				return false;

			// Only add the greeting to report if there are greetings
			if (gMapData.GreetingSize != 0)
			{
				string[] info = new string[]{m_ext, "Greeting", gMapData.GreetingSize.ToString()};
				report.AddRow(info);
			}

			return true;
		}

		public bool RetrieveRecordedName()
		{
			// create the greetings dir in the config path
			if (!this.CreateGreetingDir())
				return false;

			// Revord name will be stored in this file.
			string recordedNamePath = Path.Combine(m_configPath, "RecordedName");

			// recorded name longer than 8 seconds flag
			bool isRecordedNameLong = false;

			// A path of 32 characters or fewer is given to IMAPI directly and nothing needs
			// moving.
			string cdir = recordedNamePath;

			// cdir is the temp folder, where IMAPI writes files whose path would be too long.
			if (cdir.Length > 32)
				cdir = Path.Combine(Path.GetTempPath(), String.Format("{0}{1}", "RecordedName", String.Empty));

			// Retrieve the recorded name message to the cdir
			Log.Instance().LogEvent("Retrieve Audix Message", "Retrieve recorded name");
			if (!m_imapi.GetRecordName(m_ext, cdir)) 
			{
				string errmsg = m_imapi.GetLastError();;

				Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message",
					"Failed on retrieving recorded name.\n{0}", errmsg);
				
				return false;
			}
			// Move the file from the cdir to the user's config path
			try
			{	
				// If IMAPI reported success but wrote no file, nothing is moved and the method
				// still goes on to report success.
				if (File.Exists(cdir))
				{
					if ((new FileInfo(cdir)).Length >= 71680L)
						isRecordedNameLong = true;

					Config.MoveFile(cdir, recordedNamePath);
				}
			}
			catch(Exception ex)
			{
				Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", 
					"Failed on moving file {0} to {1}.\n{2}", cdir, recordedNamePath, ex.Message);

				return false;
			}

			// Get error message.
			string rcvMsg = m_imapi.GetLastError();

			// A non-empty last error after a successful fetch is only logged as an ordinary event;
			// the method still returns true.
			if(rcvMsg != string.Empty)
			{
				Log.Instance().LogEvent("Retrieve Audix Message", rcvMsg);
			} 
			else 
			{
				Log.Instance().LogEvent("Retrieve Audix Message", "Recorded name for mailbox {0} retrieved.", m_ext);

				// if the recorded name is longer than 8 seconds, promote the warning
				if (isRecordedNameLong)
					Log.Instance().LogEvent(Severity.Info, "Retrieve Audix Message", "Recorded name may exceed" +
						" the 8 second length limit imposed by MM & AAM TUIs.", m_ext);
			}

			return true;
		}
		
		private GreetingMapData  RetrieveGreetingMap()
		{
			GreetingMapData gMapData = new GreetingMapDataClass();

			if (!m_imapi.GetGreetingMap(m_ext, gMapData))
			{
				string errmsg = m_imapi.GetLastError();

				Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message",
					"Failed on retrieving greeting map.\n{0}", errmsg);

				return null;
			}

			return gMapData;
		}

		/// <summary>
		/// Ids below 1 and greetings the server says are absent both return true, so the caller's
		/// loop keeps going.
		/// </summary>
		private bool  RetrieveGreetingMessage(int greetingId)
		{
			if (greetingId < 1)
				return true;

			string greetingpath = Path.Combine(m_configPath, String.Format("Greeting{0}", greetingId));

			string cdir = greetingpath;

			// For example, a 40-character target for id 3 makes IMAPI write Greeting3 in the temp
			// folder; the same length test below then moves it to the real path.
			if (cdir.Length > 32)
				cdir = Path.Combine(Path.GetTempPath(), String.Format("{0}{1}", "Greeting", greetingId));

			if (!m_imapi.IsGreetingPresent(m_ext, greetingId))
				return true;

			if (!m_imapi.GetGreetingMsg(m_ext, greetingId, cdir))
			{
				string errmsg = m_imapi.GetLastError();

				Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", 
					"Failed on retreiving greeting with id = {0}", greetingId);

				return false;
			}

			if (greetingpath.Length > 32)
			{
				try
				{	
					if (File.Exists(cdir))
						Config.MoveFile(cdir, greetingpath);
				}
				catch(Exception ex)
				{
					Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Failed to move file {0} to {1}\n{2}", cdir, greetingpath, ex.Message);
					return false;
				}
			}

			Log.Instance().LogEvent("Retrieve Audix Message", "Greeting message with id = {0} is retrieved.", greetingId);
			return true;
		}

		private bool  CreateGreetingDir()
		{
			if (!Directory.Exists(m_configPath))
			{
				try
				{
					Directory.CreateDirectory(m_configPath);
				}
				catch(Exception ex)
				{
					Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message",
						"Failed to create the direcoty {0}\n{1}",  m_configPath, ex.Message);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Copies only the greeting ids that the map's type uses; the ids for other types are left
		/// unset on the GreetingMap.
		/// </summary>
		private GreetingMap  BuildGreetingMap(GreetingMapData gMapData)
		{
			GreetingMap gm = new GreetingMap("Retrieve Audix Message");

			GreetingMap.GREETING_TYPE gType = this.GetGreetingType(gMapData.CallType);

			gm.GreetingType = gType;
			gm.SizeOfGreetings = gMapData.GreetingSize;
                        
			if (gm.GreetingType == GreetingMap.GREETING_TYPE.AllCall)
			{
				gm.AllCallGreetingId = gMapData.AllCallGreetingId;
			}
			else if (gm.GreetingType == GreetingMap.GREETING_TYPE.BusyNoAnswer) 
			{
				gm.BusyGreetingId = gMapData.BusyGreetingId;
				gm.NoAnswerGreetingId = gMapData.NoAnswerGreetingId;
			}
			else if (gm.GreetingType == GreetingMap.GREETING_TYPE.BusyNoAnswerAfterHour) 
			{
				gm.BusyGreetingId = gMapData.BusyGreetingId;
				gm.NoAnswerGreetingId = gMapData.NoAnswerGreetingId;
				gm.AfterHourGreetingId = gMapData.AfterHourGreetingId;
			}
			else if (gm.GreetingType == GreetingMap.GREETING_TYPE.IntExt)
			{
				gm.InternalGreetingId = gMapData.InternalGreetingId;
				gm.ExternalGreetingId = gMapData.ExternalGreetingId;
			}
			else if (gm.GreetingType == GreetingMap.GREETING_TYPE.IntExtAfterHour) 
			{
				gm.InternalGreetingId = gMapData.InternalGreetingId;
				gm.ExternalGreetingId = gMapData.ExternalGreetingId;
				gm.AfterHourGreetingId = gMapData.AfterHourGreetingId;
			}

			return gm;
		}

		/// <summary>
		/// Any call type not listed falls back to AllCall.
		/// </summary>
		private GreetingMap.GREETING_TYPE  GetGreetingType(IMAPI_CALL_TYPE type)
		{
			GreetingMap.GREETING_TYPE gType = GreetingMap.GREETING_TYPE.AllCall;

			switch(type)
			{
				case IMAPI_CALL_TYPE.IMAPI_CALL_TYPE_ALL_CALLS:
					gType = GreetingMap.GREETING_TYPE.AllCall;
					break;
				case IMAPI_CALL_TYPE.IMAPI_CALL_TYPE_BUSY:	
					gType = GreetingMap.GREETING_TYPE.BusyNoAnswer;
					break;
				case IMAPI_CALL_TYPE.IMAPI_CALL_TYPE_BUSY_ANDFILESPACE:	
					gType = GreetingMap.GREETING_TYPE.BusyNoAnswerAfterHour;
					break;
				case IMAPI_CALL_TYPE.IMAPI_CALL_TYPE_INTERNAL:	
					gType = GreetingMap.GREETING_TYPE.IntExt;
					break;
				case IMAPI_CALL_TYPE.IMAPI_CALL_TYPE_INTERNAL_ANDFILESPACE:	
					gType = GreetingMap.GREETING_TYPE.IntExtAfterHour;
					break;
			}

			return gType;
		}
        
		/// <summary>
		/// Exclusive upper bound on greeting ids tried by RetrieveGreeting.
		/// </summary>
		private const int MAX_NUM_OF_GREETING_MSG_ID = 10;

		private string m_ext;
		private ImapiHandle m_imapi;
		private string m_configPath;
		private MSG_TYPE m_msgType;
	}
}

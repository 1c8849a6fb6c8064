using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using MMSIMAPCOM;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.MMT.MMTData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
  /// <summary>
  ///   Encapsulates what is known about a mailbox's greetings and provides methods to convert greeting types to and from
  ///   files.
  /// </summary>
  public class MmGreetingMap : PersistData
  {
    //Map Keys for the MmGreetingMap object 
    private const String BUSY_GRT_TAG = "BUSY_GRT_TAG";
    private const String BUSY_GRT_ENABLED = "BUSY_GRT_ENABLED";
    private const String RNA_GRT_TAG = "RNA_GRT_TAG";
    private const String RNA_GRT_ENABLED = "RNA_GRT_ENABLED";
    private const String EAG_GRT_ENABLED = "EAG_GRT_ENABLED";

    //Hard Coded Greeting Names
    private const String PERSONAL_GREETING = "umPersonalGreeting1";
    private const String OPTIONAL_GREETING = "umOptionalPrompt{0}-1";
    private const String OPTIONAL_GREETING_TEMPLATE = "umOptionalPrompt{0}-{1}";
    private const String PLEASE_HOLD_PROMPT = "umPleaseHoldPrompt1";
    private const String EXT_AB_GREETING = "umExtendedAbsenceGreeting1";
    private const String EMPTY_VALUE = "0";
    private const String EXT_AB_GRT_ENABLED_ENTRY = "umEnableExtendedAbsenceGreeting";

    //AAM hardcoded greetings
    private const String PERSONAL_NO_ANSWER = "PersonalNoAnswer";
    private const String PERSONAL_BUSY = "PersonalBusy";
    private const String AAM_OPTIONAL_GREETING_TEMPLATE = "OptionalGreeting{0}";
    private const int OPT_GREETING_ALL_NINE = 9;

    //AAM MAILBOX GREETING TYPE
    public const String PERSONAL_ENABLED = "PERSONAL";
    public const String EXTENDED_ABSENCE = "ExtendedAbsence";
    public const String EXTENDED_ABSENCE_ENABLED = "EXTENDED_ABSENCE";
    public const String ACTIVE_GREETING_ENTRY = "msgActiveGreeting";
    public const String OPTIONAL_ENABLED = "OPTIONAL";
    public const String AAM_OPT_GRT_RULE_TEMPLATE = "msgOptionalGreeting{0}Rule";  //with example being msgOptionalGreeting9Rule
    public const String SYSTEM_ENABLED = "SYSTEM";

    public const MM_VERSION INITIAL_AAM_VERSION = MM_VERSION.VERSION_6_1;
    public const String OFFICELINX_PATH = @"Software\Galdevia\Messaging\OLSender\OfficelinxSystem";

    //Officelinx hardcoded greetings
    public const String EXTERNAL_PERSONAL = "ExternalPersonal";
    public const String INTERNAL_PERSONAL = "InternalPersonal";
    public const String EXTERNAL_BUSY = "ExternalBusy";
    public const String INTERNAL_BUSY = "InternalBusy";
    public const String EXTERNAL_UNAVAILABLE = "ExternalUnavailable";
    public const String INTERNAL_UNAVAILABLE = "InternalUnavailable";
    public const String IN_OFFICE = "InOfc";
    public const String AT_LUNCH = "AtLunch";
    public const String AT_HOME = "AtHome";
    public const String MEETING = "Meeting";
    public const String AWAY_ON_BUSINESS = "AwayOnBusiness";
    public const String VACATION = "Vacation";
    public const String EXTENDED_ABSENSE = "ExtendedAbsence";
    public const String TEMP_LOCATION = "TempLoc";
    public const String MOBILE = "Mobile";
    public const String REMOTE_OFFICE = "RemoteOfc";
    public const String CUSTOM_GREETING_MAP = "CustomGreetingMap";

    //Mailbox values used in AAM
    public struct AAM_MAILBOX_VALUES
    {
      private String m_ActiveGreeting;
      private String m_EducatorState;

      public String ActiveGreeting
      {
        get { return m_ActiveGreeting; }
        set { m_ActiveGreeting = value; }
      }

      public String EducatorState
      {
        get { return m_EducatorState; }
        set { m_EducatorState = value; }
      }
    }

    //Grt map used in OL
    public struct OL_MAILBOX_VALUES
    {
      private String m_ActiveGreeting;
      private String m_ForcedTutorial;

      public String ActiveGreeting
      {
        get { return m_ActiveGreeting; }
        set { m_ActiveGreeting = value; }
      }

      public String ForcedTutorial
      {
        get { return m_ForcedTutorial; }
        set { m_ForcedTutorial = value; }
      }
    }

    //greeting map used in AAM
    public struct AAM_OPTIONAL_GREETINGS
    {
      private String m_GreetingNumber;
      private String m_CallType;
      private String m_PlayedDuring;
      private String m_CallResponse;
      private int m_GreetingRule;

      public String GreetingNumber
      {
        get { return m_GreetingNumber; }
        set { m_GreetingNumber = value; }
      }

      public String CallType
      {
        get { return m_CallType; }
        set { m_CallType = value; }
      }

      public String PlayedDuring
      {
        get { return m_PlayedDuring; }
        set { m_PlayedDuring = value; }
      }

      public String CallResponse
      {
        get { return m_CallResponse; }
        set { m_CallResponse = value; }
      }

      public int GreetingRule
      {
        get { return m_GreetingRule; }
        set { m_GreetingRule = value; }
      }
    }

    /// <summary>
    ///   Named constructor for use by subscriber
    /// </summary>
    public MmGreetingMap()
        : base()
    {
      // Add the mappings for all greetings

      m_map.Add(BUSY_GRT_TAG, String.Empty);
      m_map.Add(BUSY_GRT_ENABLED, String.Empty);
      m_map.Add(RNA_GRT_TAG, String.Empty);
      m_map.Add(RNA_GRT_ENABLED, String.Empty);
      m_map.Add(EAG_GRT_ENABLED, String.Empty);
    }

    /// <summary>
    ///   Overloaded Load method (from PersistData class) takes the filepath and topic to load the map object from the file
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="topic">The new topic name of the map</param>
    /// <returns>boolean - if the greeting map was successfully loaded or not</returns>
    public virtual bool Load(String filePath, String topic)
    {
      return base.Load(filePath, topic);
    }

    /// <summary>
    ///   Load the greeting map by reading properties from the XML version of the mailboxproperties tool.
    /// </summary>    
    /// <param name="mmsComms">CommsInterface for this mailbox</param>
    /// <param name="mailboxNumber">mailbox to load the map from</param>
    public virtual void LoadFromXml(CommsInterface mmsComms, String mailboxNumber)
    {
      // The EAG state is read before the version check, so newer versions still get it even though
      // the property document is not parsed for them.
      m_map[EAG_GRT_ENABLED] = mmsComms.IsEagEnabled(mailboxNumber);

 
      // Versions after 4.0 build 1008 skip the mailbox property XML entirely. The tag and enabled
      // entries then keep whatever values they already held.
      if (mmsComms.MMDetails.MmVersion > MM_VERSION.VERSION_4_0)
      {
        return;
      }

      try
      {
        String xmlString = mmsComms.GetMailboxProperties();
        XmlDataDocument doc = new XmlDataDocument();
        doc.LoadXml(xmlString);

        XmlNodeList propertyList = doc.GetElementsByTagName("TAG");
        foreach (XmlNode node in propertyList)
        {
          // Each TAG element identifies a property, and its next sibling element holds that
          // property's value. The document must keep this sibling order, or NextSibling reads or
          // writes the wrong node.
          if (node.InnerText == "0x4d05")
          {
            m_map[BUSY_GRT_TAG] = node.NextSibling.InnerText;
          }
          else if (node.InnerText == "0x4d07")
          {
            m_map[RNA_GRT_TAG] = node.NextSibling.InnerText;
          }
          else if (node.InnerText == "0x6d04")
          {
            m_map[BUSY_GRT_ENABLED] = node.NextSibling.InnerText;
          }
          else if (node.InnerText == "0x6d06")
          {
            m_map[RNA_GRT_ENABLED] = node.NextSibling.InnerText;
          }
        }
      }
      catch (Exception)
      {
        Log.Instance().LogEvent(Severity.Warning, "Retrieve", "An error occurred retrieving greeting settings for mailbox {0}: All greeting states will be set to the system default.", mailboxNumber);
        m_map[BUSY_GRT_TAG] = EMPTY_VALUE;
        m_map[RNA_GRT_TAG] = EMPTY_VALUE;
        m_map[BUSY_GRT_ENABLED] = "false";
        m_map[RNA_GRT_ENABLED] = "false";
      }
    }

    /// <summary>
    ///   LoadFromLDAP and creates a greeting map from property values and date records.  The records from the greeting set
    ///   are checked for existance. In addition, messaging properties are pulled from specific fields in the AD.
    ///   If the greeting record exists, the greeting file map is appended with the corresponding greeting
    /// </summary>
    /// <param name="mmsComms">CommsInterface for this mailbox</param>
    /// <param name="mailboxNumber">mailboxNumber object containing the mailbox values</param>
    /// <param name="greetingFolderPath">Folder of greeting file map collection</param>
    public virtual void LoadFromLDAP(CommsInterface mmsComms, String mailboxNumber, String greetingFolderPath)
    {
      bool optGreeting = false;
      String GrtExtAbEnable = mmsComms.IsEagEnabled(mailboxNumber);

      // Only OPTIONAL triggers rule retrieval. An unrecognised value leaves all three flags as
      // they were.
      if (GrtExtAbEnable == OPTIONAL_ENABLED)
      {
        m_map[EAG_GRT_ENABLED] = "FALSE";
        m_map[BUSY_GRT_ENABLED] = "FALSE";
        optGreeting = true;
      }
      else if (GrtExtAbEnable == EXTENDED_ABSENCE_ENABLED)
      {
        m_map[EAG_GRT_ENABLED] = "TRUE"; //Work Around for FxO call answer directed to Eag Greeting
        m_map[BUSY_GRT_ENABLED] = "FALSE";
      }
      else if (GrtExtAbEnable == PERSONAL_ENABLED)
      {
        m_map[EAG_GRT_ENABLED] = "FALSE";//Work Around for FxO call answer directed to Eag Greeting
        m_map[BUSY_GRT_ENABLED] = "TRUE";//Work Around for FxO call answer directed to Eag Greeting
      }

      if (optGreeting)
      {
        try
        {
          // Nine slots match optional greetings 1 to 9. Slot i holds greeting number i + 1.
          AAM_OPTIONAL_GREETINGS[] aam_opt_greeting_rules = new AAM_OPTIONAL_GREETINGS[OPT_GREETING_ALL_NINE];
          int x = 1;

          for (int i = 0; i < aam_opt_greeting_rules.Length; i++)
          {
            int rule = mmsComms.GetOptionalGreetingRule(mailboxNumber, x.ToString());
            aam_opt_greeting_rules[i].GreetingNumber = x.ToString();
            aam_opt_greeting_rules[i].GreetingRule = rule;
            x += 1;
          }

          // Wrap must run before the XML is written, because the file writes CallType,
          // PlayedDuring and CallResponse.
          aamOptGreetingRules_Wrap(aam_opt_greeting_rules);
          aamOptGreetingRuleXML_Creation(greetingFolderPath, aam_opt_greeting_rules);
          DisplayOptionalGreeting(mailboxNumber, "Rules");
        }
        catch (Exception)
        {
          Log.Instance().LogEvent(Severity.Warning, "Retrieve", "An error occurred retrieving greeting settings for mailbox {0}: All greeting states will be set to the system default.", mailboxNumber);
        }
      }
    }

    /// <summary>
    ///   Get the dictionary of greeting file names mapped to the corresponding greeting type.  The returned dictionary
    ///   will have a valid value for each of the GREETING_TYPE enums.  Values set to null indicate the file does not exist.
    /// </summary>
    /// <param name="greetingFolderPath">the directory path containing the greetings</param>
    /// <param name="msg_Version">the msgs version to know which grts types to check</param>
    /// <returns>dictionary of greeting name and GREETING_TYPE pairs</returns>
    public virtual Dictionary<GREETING_TYPE, String> GetGreetingFileMap(String greetingFolderPath, MM_VERSION msg_Version)
    {
      Dictionary<GREETING_TYPE, String> greetingMap = GetGreetingMap();

      // This first version split picks which personal greeting slots get filled. AAM versions use
      // the PERSONAL_* types, and older versions use the GRT_PERSONAL/BUSY/EAG types.
      if (msg_Version >= INITIAL_AAM_VERSION)
      {
        // The presence of any MM-style file decides the naming. If a folder holds both styles, the
        // MM names win.
        if (mmGrtType(greetingFolderPath))
        {
          greetingMap[GREETING_TYPE.GRT_PERSONAL_NO_ANS] = GetGreetingFilePath(greetingFolderPath, PERSONAL_GREETING);
          greetingMap[GREETING_TYPE.GRT_PERSONAL_BUSY] = GetGreetingFilePath(greetingFolderPath, PLEASE_HOLD_PROMPT);
          greetingMap[GREETING_TYPE.GRT_PERSONAL_EAG] = GetGreetingFilePath(greetingFolderPath, EXT_AB_GREETING);
        }
        else
        {
          greetingMap[GREETING_TYPE.GRT_PERSONAL_NO_ANS] = GetGreetingFilePath(greetingFolderPath, PERSONAL_NO_ANSWER);
          greetingMap[GREETING_TYPE.GRT_PERSONAL_BUSY] = GetGreetingFilePath(greetingFolderPath, PERSONAL_BUSY);
          greetingMap[GREETING_TYPE.GRT_PERSONAL_EAG] = GetGreetingFilePath(greetingFolderPath, EXTENDED_ABSENCE);
        }
      }
      else
      {
        greetingMap[GREETING_TYPE.GRT_PERSONAL] = GetGreetingFilePath(greetingFolderPath, PERSONAL_GREETING);
        greetingMap[GREETING_TYPE.GRT_BUSY] = GetGreetingFilePath(greetingFolderPath, PLEASE_HOLD_PROMPT);
        greetingMap[GREETING_TYPE.GRT_EAG] = GetGreetingFilePath(greetingFolderPath, EXT_AB_GREETING);
      }

      //AAM Specific Option Greeting Types
      GREETING_TYPE greetingType;

      /*If a greeting set has been copied onto an AAM and the messages version is AAM, use different rules.
       * This applies only to AAM as there are new greeting types and changed naming convention.
       * greetingMap needs to be changed since the rest of grt types are not known by switch map.
       */
      if (msg_Version >= INITIAL_AAM_VERSION)
      {
        //start at 33
        greetingType = GREETING_TYPE.GRT_AAM_OPT_9;

        if (aamOptGrtType(greetingFolderPath))
        {
          for (int x = 1; x < 10; x++)
          {
            greetingMap[greetingType++] = GetGreetingFilePath(greetingFolderPath, String.Format(AAM_OPTIONAL_GREETING_TEMPLATE, x));
          }
        }
        else
        {
          // The suffix is fixed at 1, so only the first of each optional prompt series maps for
          // AAM.
          int suffix = 1;
          for (int x = 1; x < 10; x++)
          {
            greetingMap[greetingType++] = GetGreetingFilePath(greetingFolderPath, String.Format(OPTIONAL_GREETING_TEMPLATE, x, suffix));
          }
        }
      }
      else if (msg_Version < INITIAL_AAM_VERSION)
      {
        //start at 6
        greetingType = GREETING_TYPE.GRT_OPT_1;

        // Three suffixes times nine prompts fill GRT_OPT_1 through GRT_OPT_27 in order. For
        // example, suffix 2 with prompt 1 lands on GRT_OPT_10.
        for (int suffix = 1; suffix < 4; suffix++)
        {
          for (int x = 1; x < 10; x++)
          {
            greetingMap[greetingType++] = GetGreetingFilePath(greetingFolderPath, String.Format(OPTIONAL_GREETING_TEMPLATE, x, suffix));
          }
        }
      }

      return greetingMap;
    }

    /// <summary>
    ///   Take a directory path of the greetings and create a map of greeting tags and file names.
    /// </summary>
    /// <param name="greetingFolderPath">the directory path the of greetings</param>
    /// <param name="IsDefaultGreetingMap"> if this is the default map - this flag will be true,false if this a user created greeting set</param>
    /// <param name="GreetingSource"> the list of names of the greetings to be copied if this is from a default greeting map</param>    
    /// <returns>map array of greeting type and file path</returns>
    public virtual Dictionary<string, string> GetGreetingFileMap(string greetingFolderPath, bool IsDefaultGreetingMap, List<string> GreetingSource, String extension)
    {
      Dictionary<String, String> greetingMapOL = GetGreetingMapOL();

      // A default set requires at least 16 names in GreetingSource, in the fixed order used below.
      // Fewer names throw ArgumentOutOfRangeException.
      if (IsDefaultGreetingMap && GreetingSource != null)
      {
        greetingMapOL["Internal Personal"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[0], extension);  //Internal
        greetingMapOL["External Personal"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[1], extension);
        greetingMapOL["Internal Busy"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[2], extension);  //Internal
        greetingMapOL["External Busy"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[3], extension);
        greetingMapOL["Internal Unavailable"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[4], extension);  //Internal
        greetingMapOL["External Unavailable"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[5], extension);
        greetingMapOL["Location (In Office)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[6], extension);
        greetingMapOL["Location (At Lunch)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[7], extension);
        greetingMapOL["Location (At Home)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[8], extension);
        greetingMapOL["Location (Meeting)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[9], extension);
        greetingMapOL["Location (Away On Business)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[10], extension);
        greetingMapOL["Location (Vacation)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[11], extension);
        greetingMapOL["Location (Extended Absence)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[12], extension);
        greetingMapOL["Location (Temporary Location)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[13], extension);
        greetingMapOL["Location (Mobile)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[14], extension);
        greetingMapOL["Location (Remote Office)"] = GetOLGreetingFilePath(greetingFolderPath, GreetingSource[15], extension);
      }
      else
      {
        // Only External Personal, External Busy, External Unavailable and Location (Extended
        // Absence) come from a user set. All other entries stay null.
        if (mmGrtType(greetingFolderPath, extension))
        {
          greetingMapOL["Internal Personal"] = null;
          greetingMapOL["External Personal"] = GetOLGreetingFilePath(greetingFolderPath, PERSONAL_GREETING, extension);
          greetingMapOL["Internal Busy"] = null;
          greetingMapOL["External Busy"] = GetOLGreetingFilePath(greetingFolderPath, PLEASE_HOLD_PROMPT, extension);
          greetingMapOL["Internal Unavailable"] = null;
          greetingMapOL["External Unavailable"] = GetOLGreetingFilePath(greetingFolderPath, EXT_AB_GREETING, extension);
          greetingMapOL["Location (In Office)"] = null;
          greetingMapOL["Location (At Lunch)"] = null;
          greetingMapOL["Location (At Home)"] = null;
          greetingMapOL["Location (Meeting)"] = null;
          greetingMapOL["Location (Away On Business)"] = null;
          greetingMapOL["Location (Vacation)"] = null;
          greetingMapOL["Location (Extended Absence)"] = GetOLGreetingFilePath(greetingFolderPath, EXT_AB_GREETING, extension);
          greetingMapOL["Location (Temporary Location)"] = null;
          greetingMapOL["Location (Mobile)"] = null;
          greetingMapOL["Location (Remote Office)"] = null;
        }
        else
        {
          greetingMapOL["Internal Personal"] = null;
          greetingMapOL["External Personal"] = GetOLGreetingFilePath(greetingFolderPath, PERSONAL_NO_ANSWER, extension);
          greetingMapOL["Internal Busy"] = null;
          greetingMapOL["External Busy"] = GetOLGreetingFilePath(greetingFolderPath, PERSONAL_BUSY, extension);
          greetingMapOL["Internal Unavailable"] = null;
          greetingMapOL["External Unavailable"] = GetOLGreetingFilePath(greetingFolderPath, EXTENDED_ABSENCE, extension);
          greetingMapOL["Location (In Office)"] = null;
          greetingMapOL["Location (At Lunch)"] = null;
          greetingMapOL["Location (At Home)"] = null;
          greetingMapOL["Location (Meeting)"] = null;
          greetingMapOL["Location (Away On Business)"] = null;
          greetingMapOL["Location (Vacation)"] = null;
          greetingMapOL["Location (Extended Absence)"] = GetOLGreetingFilePath(greetingFolderPath, EXTENDED_ABSENCE, extension);
          greetingMapOL["Location (Temporary Location)"] = null;
          greetingMapOL["Location (Mobile)"] = null;
          greetingMapOL["Location (Remote Office)"] = null;
        }
      }

      return greetingMapOL;
    }

    /// <summary>
    ///   Returns a string array of the personal greeting tag name & busy tag and false flags
    /// </summary>    
    /// <returns>String array of greeting attributes for the mailbox</returns>
    public Dictionary<string, string> GetGrtMapTag(string greetingFolderPath)
    {
      Dictionary<String, String> greetingMapTag = new Dictionary<String, String>();

      greetingMapTag[BUSY_GRT_TAG] = m_map[BUSY_GRT_TAG];
      greetingMapTag[EAG_GRT_ENABLED] = m_map[EAG_GRT_ENABLED];
      greetingMapTag[RNA_GRT_TAG] = m_map[RNA_GRT_TAG];
      greetingMapTag[RNA_GRT_ENABLED] = m_map[RNA_GRT_ENABLED];
      greetingMapTag[BUSY_GRT_ENABLED] = m_map[BUSY_GRT_ENABLED];


      return greetingMapTag;
    }

    /// <summary>
    ///   Take a directory path of the greetings and generate the corresponding greeting rules values and state.
    ///   Calls the system specific AAM system to turn on the specific greeting states.
    /// </summary>
    /// <param name="mmsComms">CommsInterface for this mailbox</param>
    /// <param name="greetingFolderPath">path to check for the existance of the mailbox greetings</param>
    /// <param name="mailboxNumber">mailbox - where the greeting will be created</param>
    /// <param name="hasOptGrtTUI">a new bool to pass in if this is a TUI with Optional Greetings enabled</param>
    /// <param name="setEduState">a new bool to pass in if the EducatorState on the Mailbox should be set to 131079 - usually for AAM upload</param>
    public virtual void GenerateGreetingRulesValues(CommsInterface mmsComms, String greetingFolderPath, String mailboxNumber, bool hasOptGrtTUI, bool setEduState)
    {
      bool activeOptFound = false;

      //get current aam mailbox values from aam mailbox
      AAM_MAILBOX_VALUES aam_values = new AAM_MAILBOX_VALUES();
      // The rules file is read only when it exists and the caller reports optional greetings.
      // Otherwise the active greeting falls to EAG, personal or system.
      String fileName = Path.Combine(greetingFolderPath, "umGreetingRulesXML.xml");

      if (File.Exists(fileName) && hasOptGrtTUI)
      {
        XmlTextReader xmlRead = new XmlTextReader(fileName);
        // Setting the resolver to null stops external DTDs or entities in the rules file from
        // being fetched while it is read.
        xmlRead.XmlResolver = null;
        AAM_OPTIONAL_GREETINGS[] aam_opt_greeting_rules = new AAM_OPTIONAL_GREETINGS[OPT_GREETING_ALL_NINE];
        int x = 0;
        bool rules = false;

        // Each PlayedIf fills slot x, and only a PlayGreeting that follows a Rule element advances
        // x. If the file holds more than 9 rules, indexing slot 9 throws IndexOutOfRangeException,
        // and no catch is present here.
        try
        {
        while (xmlRead.Read())
        {
          if (xmlRead.NodeType == XmlNodeType.Element)
          {
            if (xmlRead.Name == "Rule")
            {
              rules = true;
            }
            else if (xmlRead.Name == "PlayedIf")
            {
              aam_opt_greeting_rules[x].CallType = xmlRead.GetAttribute("calltype");
              aam_opt_greeting_rules[x].PlayedDuring = xmlRead.GetAttribute("playedduring");
              aam_opt_greeting_rules[x].CallResponse = xmlRead.GetAttribute("callresponse");
            }
            else if (xmlRead.Name == "PlayGreeting" && rules)
            {
              aam_opt_greeting_rules[x].GreetingNumber = xmlRead.GetAttribute("number");
              x += 1;
              rules = false;
            }
          }
        }
        }
        finally
        {
          xmlRead.Close();
        }

        aamOptGreetingRules_unWrap(mailboxNumber, aam_opt_greeting_rules);

        for (int i = 0; i < aam_opt_greeting_rules.Length; i++)
        {
          // Slots filled by unWrap carry rule 0 and are still written to the mailbox. Only slots
          // with a rule above 0 are logged and make an optional greeting active.
          if (aam_opt_greeting_rules[i].GreetingRule >= 0
            && (aam_opt_greeting_rules[i].GreetingNumber != null))
          {
            mmsComms.SetSubscriberVariable(mailboxNumber,
                  String.Format(AAM_OPT_GRT_RULE_TEMPLATE, aam_opt_greeting_rules[i].GreetingNumber),
                  aam_opt_greeting_rules[i].GreetingRule.ToString());

            if (aam_opt_greeting_rules[i].GreetingRule > 0)
            {
              DisplayOptionalGreeting(mailboxNumber, String.Format(AAM_OPT_GRT_RULE_TEMPLATE, aam_opt_greeting_rules[i].GreetingNumber));
              activeOptFound = true;
            }
          }
        }
      }

      // Extended absence outranks optional greetings, which outrank a personal greeting. SYSTEM is
      // the fallback when no personal greeting file exists.
      if (m_map[EAG_GRT_ENABLED] == "TRUE")
      {
        aam_values.ActiveGreeting = EXTENDED_ABSENCE_ENABLED;
        mmsComms.SetSubscriberVariable(mailboxNumber, EXT_AB_GRT_ENABLED_ENTRY, m_map[EAG_GRT_ENABLED]);
      }
      else if (activeOptFound)
      {
        aam_values.ActiveGreeting = OPTIONAL_ENABLED;
      }
      else if (aamPersonalGreeting(greetingFolderPath))
      {
        aam_values.ActiveGreeting = PERSONAL_ENABLED;
      }
      else
      {
        aam_values.ActiveGreeting = SYSTEM_ENABLED;
      }

      mmsComms.SetSubscriberVariable(mailboxNumber, ACTIVE_GREETING_ENTRY, aam_values.ActiveGreeting);
      DisplayActGreeting(aam_values.ActiveGreeting, mailboxNumber);

      if (setEduState)
      {
        // The mailbox init status is set to this fixed value only when the caller asks for it.
        aam_values.EducatorState = "131079";
        mmsComms.SetSubscriberVariable(mailboxNumber, "msgVoiceMailBoxInitStatus", aam_values.EducatorState);
        DisplayInitStatus(mailboxNumber, "msgVoiceMailBoxInitStatus", aam_values.EducatorState);
      }
    }

    /// <summary>
    ///   Take a directory path of the greetings and generate the corresponding greeting rules values and state.
    ///   Calls the system specific officelinx system to turn on the specific greeting states.
    /// </summary>
    /// <param name="olsWebInt">Web Interface Instance.</param>
    /// <param name="greetingFolderPath">path to check for the existance of the mailbox greetings</param>
    /// <param name="mailboxNumber">mailbox - where the greeting will be created</param>
    /// <param name="hasOptGrtTUI">a new bool to pass in if this is a TUI with Optional Greetings enabled</param>
    /// <param name="setForcedTutorial">a new bool to know if the forced tutorial needs to be set</param>
    public virtual void GenerateGreetingRulesValues(WebInterface olsWebInt, String greetingFolderPath, String mailboxNumber, bool hasOptGrtTUI, bool setForcedTutorial)
    {
      //get current aam mailbox values from aam mailbox
      OL_MAILBOX_VALUES ol_values = new OL_MAILBOX_VALUES();

      // The selected greeting is stored only in a local struct and is not sent to the web
      // interface.
      if (m_map[EAG_GRT_ENABLED] == "TRUE")
      {
        ol_values.ActiveGreeting = EXTENDED_ABSENCE_ENABLED;
      }
      else if (aamPersonalGreeting(greetingFolderPath))
      {
        ol_values.ActiveGreeting = PERSONAL_ENABLED;
      }
      else
      {
        ol_values.ActiveGreeting = SYSTEM_ENABLED;
      }
    }

    /// <summary>
    ///   Take a directory path of the greetings and generate the corresponding greeting rules values and state.
    ///   Calls the system specific AAM system to turn on the specific greeting states.
    /// </summary>
    /// <param name="mmsComms">CommsInterface for this mailbox</param>
    /// <param name="greetingFolderPath">path to check for the existance of the mailbox greetings</param>
    /// <param name="mailboxNumber">mailbox - where the greeting will be created</param>
    /// <param name="setEduState">the EducatorState of the mailbox should be set to 7 - usually for OL upload</param>
    public virtual void GenerateGreetingRulesFile(CommsInterface mmsComms, String greetingFolderPath, String mailboxNumber, bool setEduState)
    {
      //require that the educator state and eag be in proper place
      if (setEduState)
      {
        mmsComms.SetSubscriberVariable(mailboxNumber, "umEducatorState", "7");
        DisplayInitStatus(mailboxNumber, "umEducatorState", "7");
      }

      mmsComms.SetSubscriberVariable(mailboxNumber, EXT_AB_GRT_ENABLED_ENTRY, m_map[EAG_GRT_ENABLED]);

      String xml = Path.Combine(greetingFolderPath, "umGreetingRulesXML.xml");
      // An existing rules file is left untouched. The EAG flag and educator state above are still
      // written first.
      if (File.Exists(xml)) return;	// Nothing to do here

      GreetingRulesXMLDoc grtRuleValues = new GreetingRulesXMLDoc();
      CaseInsensitiveComparer compare = new CaseInsensitiveComparer();

      // The enabled flags are compared case-insensitively, because states from different sources
      // may use "TRUE" or "true".
      grtRuleValues.AddBusyGreeting(m_map[BUSY_GRT_TAG], (compare.Compare(m_map[BUSY_GRT_ENABLED], "TRUE") == 0));
      grtRuleValues.AddNoAnswerGreeting(m_map[RNA_GRT_TAG], (compare.Compare(m_map[RNA_GRT_ENABLED], "TRUE") == 0));
      grtRuleValues.SaveToFile(xml);
    }

    /// <summary>
    ///   Take the values from a greeting map and update the mailbox properties tool with the corresponding values.
    /// </summary>    
    /// <param name="mmsComms">CommsInterface for this mailbox</param>
    /// <param name="mailboxNumber">mailbox - Allows for retries on failures</param>
    /// <returns>mailbox property XML to create</returns>
    public virtual String GenerateMailboxPropertiesFile(CommsInterface mmsComms, String mailboxNumber)
    {
      String xmlString = null;
      XmlDataDocument doc = new XmlDataDocument();

      //try XML retrieval of mailbox properties once - if this fails, use default file
      try
      {
        xmlString = mmsComms.GetMailboxProperties();
        doc.LoadXml(xmlString);
      }
      catch (Exception)
      {
        // The defaults file replaces a failed retrieval, so the stored map values are written over
        // the default template.
        StreamReader sr = new StreamReader(Path.Combine(Config.MMTDataPath, "MailboxPropertiesDefault.xml"));
        doc = new XmlDataDocument();
        doc.Load(sr);
      }

      XmlNodeList propertyList = doc.GetElementsByTagName("TAG");
      foreach (XmlNode node in propertyList)
      {
        if (node.InnerText == "0x4d05")
        {
          node.NextSibling.InnerText = m_map[BUSY_GRT_TAG];
        }
        else if (node.InnerText == "0x4d07")
        {
          node.NextSibling.InnerText = m_map[RNA_GRT_TAG];
        }
        else if (node.InnerText == "0x6d04")
        {
          node.NextSibling.InnerText = m_map[BUSY_GRT_ENABLED];
        }
        else if (node.InnerText == "0x6d06")
        {
          node.NextSibling.InnerText = m_map[RNA_GRT_ENABLED];
        }
      }

      mmsComms.SetSubscriberVariable(mailboxNumber, EXT_AB_GRT_ENABLED_ENTRY, m_map[EAG_GRT_ENABLED]);

      StringWriter XmlStringWriter = new StringWriter();
      XmlTextWriter newXml = new XmlTextWriter(XmlStringWriter);
      doc.Save(newXml);

      xmlString = XmlStringWriter.ToString();
      // Drops everything before the mailbox element and prepends a bare XML declaration. If that
      // element is missing, IndexOf returns -1 and Substring throws.
      xmlString = ApplyXmlFix(xmlString);
      return xmlString;
    }

    /// <summary>
    ///   Save the greeting map to the specified file.
    /// </summary>      
    /// <param name="folderPath">the folder where the file will be saved to - will also be the name of the new pilot number</param>
    public virtual void SaveToFile(String folderPath)
    {
      Save(Path.Combine(folderPath, "GreetingMap.mm.txt"));
    }

    /*
     * Since rules are created for mailboxes that don't need them via the umGreetingRulesXML, this copy method
     * was applied to all AAM mailboxes if it was found in the source (mailbox). This is necessary to prevent a user from
     * losing their custom rules when an AAM mailbox.tar backup is converted to a mailbox_greetings.tar.
     */
    public virtual void CopyRulesToFile(String sourcePath, String targetPath)
    {
      if (File.Exists(Path.Combine(sourcePath, "umGreetingRulesXML.xml")))
      {
        File.Copy(Path.Combine(sourcePath, "umGreetingRulesXML.xml"), Path.Combine(targetPath, "umGreetingRulesXML.xml"), true);
      }
    }

    /// <summary>
    /// aamPersonalGreeting
    /// </summary>    
    /// <param name="greetingFolderPath">aamMb greeting folder path</param>
    /// <returns>bool</returns>
    public bool aamPersonalGreeting(String greetingFolderPath)
    {
      // Both AAM and MM personal file names are checked, because either naming style may be
      // present in the folder.
      return (File.Exists(GetGreetingFilePath(greetingFolderPath, PERSONAL_NO_ANSWER)) || File.Exists(GetGreetingFilePath(greetingFolderPath, PERSONAL_BUSY)) || File.Exists(GetGreetingFilePath(greetingFolderPath, PERSONAL_GREETING)) || File.Exists(GetGreetingFilePath(greetingFolderPath, PLEASE_HOLD_PROMPT)));
    }

    public void DisplayOptionalGreeting(String mailbox, String message)
    {
      Log.Instance().LogEvent(Severity.Info, "Conversion", "Optional Greeting {1} defined for mailbox {0}.", mailbox, message);
    }

    /// <summary>
    ///   Corrects some bad data seen being output from the mailboxproperties tool
    /// </summary>
    /// <param name="strXml">The current XML</param>
    /// <returns>XML with the bad data removed</returns>
    protected String ApplyXmlFix(String strXml)
    {
      String strFix = "<?xml version=\"1.0\"?>";
      int startIndex = strXml.IndexOf("<UM-USERPROFILE-MAILBOX VERSION=\"1.0\">");
      return strFix + strXml.Substring(startIndex);
    }

    /// <summary>
    ///   Build the Conversion greeting map containing dictionaries of greeting types and file values that will
    ///   be expanded as the other greeting types were being verified.
    /// </summary>    
    /// <returns>Dictionary of greeting file <Greeting_Type, String> pairs</returns>
    protected Dictionary<GREETING_TYPE, String> GetGreetingMap()
    {
      Dictionary<GREETING_TYPE, String> greetingMap = new Dictionary<GREETING_TYPE, string>()
      {
          {GREETING_TYPE.GRT_PERSONAL, null}, // 0 No Answer
          {GREETING_TYPE.GRT_BUSY, null}, // 1 Busy
          {GREETING_TYPE.GRT_EAG, null}, // 2 Absence
          {GREETING_TYPE.GRT_PERSONAL_NO_ANS, null}, // No Answer
          {GREETING_TYPE.GRT_PERSONAL_BUSY, null}, // Busy
          {GREETING_TYPE.GRT_PERSONAL_EAG, null}, // Absence

          {GREETING_TYPE.GRT_OPT_1, null}, // 6
          {GREETING_TYPE.GRT_OPT_2, null},
          {GREETING_TYPE.GRT_OPT_3, null},
          {GREETING_TYPE.GRT_OPT_4, null}, 
          {GREETING_TYPE.GRT_OPT_5, null}, 
          {GREETING_TYPE.GRT_OPT_6, null},
          {GREETING_TYPE.GRT_OPT_7, null},
          {GREETING_TYPE.GRT_OPT_8, null},
          {GREETING_TYPE.GRT_OPT_9, null}, //14
          
          {GREETING_TYPE.GRT_OPT_10, null}, // 15
          {GREETING_TYPE.GRT_OPT_11, null},
          {GREETING_TYPE.GRT_OPT_12, null},
          {GREETING_TYPE.GRT_OPT_13, null},
          {GREETING_TYPE.GRT_OPT_14, null},
          {GREETING_TYPE.GRT_OPT_15, null},
          {GREETING_TYPE.GRT_OPT_16, null},
          {GREETING_TYPE.GRT_OPT_17, null},
          {GREETING_TYPE.GRT_OPT_18, null}, // 23
          
          {GREETING_TYPE.GRT_OPT_19, null}, //24 
          {GREETING_TYPE.GRT_OPT_20, null}, 
          {GREETING_TYPE.GRT_OPT_21, null}, 
          {GREETING_TYPE.GRT_OPT_22, null}, 
          {GREETING_TYPE.GRT_OPT_23, null}, 
          {GREETING_TYPE.GRT_OPT_24, null},
          {GREETING_TYPE.GRT_OPT_25, null},
          {GREETING_TYPE.GRT_OPT_26, null},
          {GREETING_TYPE.GRT_OPT_27, null}, //32

          {GREETING_TYPE.GRT_AAM_OPT_9, null}, //33
          {GREETING_TYPE.GRT_AAM_OPT_8, null}, 
          {GREETING_TYPE.GRT_AAM_OPT_7, null}, 
          {GREETING_TYPE.GRT_AAM_OPT_6, null}, 
          {GREETING_TYPE.GRT_AAM_OPT_5, null}, 
          {GREETING_TYPE.GRT_AAM_OPT_4, null},
          {GREETING_TYPE.GRT_AAM_OPT_3, null},
          {GREETING_TYPE.GRT_AAM_OPT_2, null},
          {GREETING_TYPE.GRT_AAM_OPT_1, null}, //41
      };

      return greetingMap;
    }

    /// <summary>
    ///   Build the OfficeLinx greeting map- containing <string, dictionaries> of greeting greeting type and greeting file names
    /// </summary>    
    /// <returns>Dictionary of greeting file <String, String> pairs</returns>
    protected Dictionary<string, string> GetGreetingMapOL()
    {
      Dictionary<string, string> greetingMapOL = new Dictionary<String, String>()
      {
          {"Internal Personal", null}, // PERSONAL
          {"External Personal", null}, // PERSONAL
          {"Internal Busy", null}, // BUSY
          {"External Busy", null}, // BUSY
          {"Internal Unavailable", null}, // ABSENCE
          {"External Unavailable", null}, //ABSENCE
          {"Location (In Office)", null},
          {"Location (At Lunch)", null},
          {"Location (At Home)", null},
          {"Location (Meeting)", null},
          {"Location (Away On Business)", null},
          {"Location (Vacation)", null},
          {"Location (Extended Absence)", null},
          {"Location (Temporary Location)", null},
          {"Location (Mobile)", null},
          {"Location (Remote Office)", null},
          {"CustomGreeting1", null},
          {"CustomGreeting2", null},
          {"CustomGreeting3", null},
          {"CustomGreeting4", null},
          {"CustomGreeting5", null},
          {"CustomGreeting6", null},
          {"CustomGreeting7", null},
      };

      return greetingMapOL;
    }

    /// <summary>
    /// Builds the .wav file path of a greeting in the given folder
    /// </summary>
    /// <param name="filePath">greeting folder path</param>
    /// <param name="grtName">greeting name</param>
    /// <returns>Returns the greeting file path</returns>
    private String GetGreetingFilePath(String filePath, String grtName)
    {
      return Path.Combine(filePath, grtName + ".wav");
    }

    /// <summary>
    /// Builds the file path of a greeting in the given folder with the given extension
    /// This function to take the fileName and extension if the greeting type was to change in the future
    /// </summary>
    /// <param name="filePath">greeting folder path</param>
    /// <param name="grtName">greeting name</param>
    /// <param name="extension">greeting extension</param>
    /// <returns>Returns the greeting file path</returns>
    private String GetOLGreetingFilePath(String filePath, String grtName, String extension)
    {
      return Path.Combine(filePath, grtName + extension);
    }

    /// <summary>
    /// mmGrtType if the grts are a new MM type or older
    /// Checks to see if default greeting files are present in the greetingset directory.
    /// </summary>
    /// <param name="greetingFolderPath">String greetingFolder to check</param>
    /// <returns>boolean if file exists</returns>
    private bool mmGrtType(string greetingFolderPath)
    {
      return mmGrtType(greetingFolderPath, ".wav");
    }

    /// <summary>
    /// mmGrtType if the grts are a new MM type or older
    /// Checks to see if default greeting files are present in the greetingset directory.
    /// </summary>
    /// <param name="greetingFolderPath">String greetingFolder to check</param>
    /// <param name="fileExtension">String with extension</param>
    /// <returns>boolean if file exists</returns>
    private bool mmGrtType(string greetingFolderPath, String fileExtension)
    {
      bool mmGrtType = false;

      // Only .vox is handled by name. Every other extension, the AAM default included, checks .wav
      // files.
      if (fileExtension == ".vox")
      {
        mmGrtType = File.Exists(GetOLGreetingFilePath(greetingFolderPath, EXT_AB_GREETING, fileExtension)) ||
                    File.Exists(GetOLGreetingFilePath(greetingFolderPath, PLEASE_HOLD_PROMPT, fileExtension)) ||
                    File.Exists(GetOLGreetingFilePath(greetingFolderPath, PERSONAL_GREETING, fileExtension));
      }
      else
      {
        mmGrtType = File.Exists(GetGreetingFilePath(greetingFolderPath, EXT_AB_GREETING)) ||
                    File.Exists(GetGreetingFilePath(greetingFolderPath, PLEASE_HOLD_PROMPT)) ||
                    File.Exists(GetGreetingFilePath(greetingFolderPath, PERSONAL_GREETING));
      }

      return mmGrtType;
    }

    /// <summary>
    /// aamOptGrtType if the grts are a new AAM type or older
    /// </summary>
    /// <param name="greetingFolderPath">String greetingFolder to check</param>
    /// <returns>boolean if file exists</returns>
    private bool aamOptGrtType(String greetingFolderPath)
    {
      // Any single AAM-named optional file switches the whole set to AAM naming.
      for (int x = 1; x < 10; x++)
      {
        if (File.Exists(GetGreetingFilePath(greetingFolderPath, String.Format(AAM_OPTIONAL_GREETING_TEMPLATE, x))))
        {
          return true; //if any exists, then not OM type optional greeting names
        }
      }

      return false;
    }

    /// <summary>
    /// aamOptGreetingRules_Wrap, takes a greeting rule and a pair that determines the call type, period and response condition
    /// </summary>
    /// <param name="aam_opt_greeting_rules">Object containing aam greeting values</param>
    private void aamOptGreetingRules_Wrap(AAM_OPTIONAL_GREETINGS[] aam_opt_greeting_rules)
    {
      // Encodes rules laid out as 21 + 16*response + 4*period + type. Response is busy 0, noanswer
      // 1, any 2; period is inside hours 0, outside 1, any 2; call type is internal 0, external 1,
      // any 2. So rules run from 21 (busy, inside hours, internal) up to 63 (any, any, any). A
      // rule of 0 means the greeting has no rule and is skipped.
      int rule = 21;

      for (int i = 0; i < aam_opt_greeting_rules.Length; i++)
      {
        if (aam_opt_greeting_rules[i].GreetingRule != 0) // do not modify the rule as it is not set in the greeting rules xml
        {
          rule = aam_opt_greeting_rules[i].GreetingRule;
          String call_response;
          String period;
          String call_type;

          //least to greatest
          if (rule < 32)
          {
            call_response = "busy";
            rule -= 20;
          }
          else if (rule < 48)
          {
            call_response = "noanswer";
            rule -= 36;
          }
          else
          {
            call_response = "any";
            rule -= 52;
          }

          //least to greatest
          if (rule < 4)
          {
            period = "insidebusinesshours";
            rule -= 1;
          }
          else if (rule < 8)
          {
            period = "outsidebusinesshours";
            rule -= 5;
          }
          else
          {
            period = "any";
            rule -= 9;
          }

          //Now 0 for internal, 1 for external, rule will be 2 only of any
          if (rule == 0)
          {
            call_type = "internal";
          }
          else if (rule == 1)
          {
            call_type = "external";
          }
          else
          {
            call_type = "any";
          }

          aam_opt_greeting_rules[i].CallResponse = call_response;
          aam_opt_greeting_rules[i].PlayedDuring = period;
          aam_opt_greeting_rules[i].CallType = call_type;
        }
      }
    }

    /// <summary>
    /// aamOptGreetingRules_unWrap, fills the marker table for each grt
    /// </summary>
    /// <param name="mailbox">String - mailbox number</param>
    /// <param name="aam_opt_greeting_rules">Object containing aam greeting values</param>
    private void aamOptGreetingRules_unWrap(String mailbox, AAM_OPTIONAL_GREETINGS[] aam_opt_greeting_rules)
    {
      // This is the inverse of aamOptGreetingRules_Wrap and starts from the same base of 21. For
      // example, noanswer + any period + external gives 21 + 16 + 8 + 1 = 46. Unrecognised or null
      // strings add nothing, so they encode as busy, inside hours or internal.
      int rule = 21;
      List<String> greetings = new List<String>();
      List<Int32> emptyGreetings = new List<Int32>();

      for (int i = 0; i < aam_opt_greeting_rules.Length; i++)
      {
        if (aam_opt_greeting_rules[i].GreetingNumber == null)
        {
          emptyGreetings.Add(i);
          continue;
        }
        greetings.Add(aam_opt_greeting_rules[i].GreetingNumber.ToString());

        switch (aam_opt_greeting_rules[i].CallResponse)
        {
          case "noanswer":
            rule += 16;
            break;
          case "any":
            rule += 32;
            break;
        }

        switch (aam_opt_greeting_rules[i].PlayedDuring)
        {
          case "outsidebusinesshours":
            rule += 4;
            break;
          case "any":
            rule += 8;
            break;
        }

        switch (aam_opt_greeting_rules[i].CallType)
        {
          case "external":
            rule++;
            break;
          case "any":
            rule += 2;
            break;
        }

        aam_opt_greeting_rules[i].GreetingRule = rule;
        // The base is reset after each entry so that increments do not carry over into the next
        // greeting.
        rule = 21;
      }

      // The array always has 9 slots, so this count equals 9 whenever unWrap receives that array.
      // The fill below gives each missing greeting number 1..9 to a free slot with rule 0. A rule
      // of 0 is later written as a zero rule, and no optional greeting is reported for it.
      if ((greetings.Count + emptyGreetings.Count) == OPT_GREETING_ALL_NINE)
      {
        bool found = true;

        // The found flag is set to false when number i is already used, and is reset for the next
        // i. Only numbers that no rule file entry claimed are assigned to null slots.
        for (int i = 1; i <= OPT_GREETING_ALL_NINE; i++)
        {
          foreach (String num in greetings)
          {
            if (num == i.ToString())
            {
              found = false;
              break;
            }
          }

          if (found)
          {
            for (int j = 0; j < aam_opt_greeting_rules.Length; j++)
            {
              if (aam_opt_greeting_rules[j].GreetingNumber == null)
              {
                aam_opt_greeting_rules[j].GreetingNumber = i.ToString();
                aam_opt_greeting_rules[j].GreetingRule = 0;
                break;
              }
            }
          }
          else
          {
            found = true;
          }
        }
      }
      else
      {
        DisplayOptionalGreeting(mailbox, "Rules not completely");
      }
    }

    /// <summary>
    /// aamOptGreetingRuleXML_Creation, makes an xml file when a rule is used, otherwise only the
    /// database shows the greeting number as 0-default
    /// </summary>
    /// <param name="greetingFilePath">String greetingFolder to create XML file in</param>
    /// <param name="aam_opt_greeting_rules">Object containing aam greeting values</param>
    private void aamOptGreetingRuleXML_Creation(String greetingFilePath, AAM_OPTIONAL_GREETINGS[] aam_opt_greeting_rules)
    {
      // Overwrites any existing rules file in the folder. Rule 0 entries are omitted, so greetings
      // without rules do not appear in the file.
      XmlTextWriter xmlWrite = new XmlTextWriter(Path.Combine(greetingFilePath, "umGreetingRulesXML.xml"), null);
      xmlWrite.Formatting = Formatting.Indented;

      //begin document
      xmlWrite.WriteStartDocument();

      //set default comment and default rule
      xmlWrite.WriteComment("Galdevia Modular Messaging Greeting Rule Collection");

      xmlWrite.WriteStartElement("Rules");

      for (int i = 0; i < aam_opt_greeting_rules.Length; i++)
      {
        // GenerateGreetingRulesValues reads back the element names and attributes written here.
        // Their names must stay in step with that reader.
        if (aam_opt_greeting_rules[i].GreetingRule != 0)
        {
          xmlWrite.WriteStartElement("Rule");
          xmlWrite.WriteAttributeString("enabled", "true"); //don't have the info about the rules on source AAM, always set to true.
          xmlWrite.WriteStartElement("Predicate");
          xmlWrite.WriteStartElement("PlayedIf");
          xmlWrite.WriteAttributeString("calltype", aam_opt_greeting_rules[i].CallType);
          xmlWrite.WriteAttributeString("playedduring", aam_opt_greeting_rules[i].PlayedDuring);
          xmlWrite.WriteAttributeString("callresponse", aam_opt_greeting_rules[i].CallResponse);
          xmlWrite.WriteEndElement();
          xmlWrite.WriteEndElement();
          xmlWrite.WriteStartElement("Action");
          xmlWrite.WriteStartElement("PlayGreeting");
          xmlWrite.WriteAttributeString("number", aam_opt_greeting_rules[i].GreetingNumber);
          xmlWrite.WriteEndElement();
          xmlWrite.WriteEndElement();
          xmlWrite.WriteEndElement();
        }
      }

      xmlWrite.WriteEndElement();
      xmlWrite.WriteEndDocument();

      xmlWrite.Close();
    }

    /// <summary>
    /// displayActGreeting Display the active greeting in the TUI
    /// </summary>    
    /// <param name="message">value of the grt</param>
    /// <param name="mailbox">mailboxID</param>
    private void DisplayActGreeting(String message, String mailbox)
    {
      Log.Instance().LogEvent(Severity.Info, "Upload", "Active Greeting for mailbox {0} set to {1}.", mailbox, message);
    }

    /// <summary>
    /// displayInitStatus Display the changed subscriber attribute in the TUI
    /// </summary>    
    /// <param name="mailbox">mailboxID</param>
    /// <param name="message">Attribute name on mailbox which was modified </param>
    /// <param name="value">Attribute value which was modified</param>
    private void DisplayInitStatus(String mailbox, String message, String value)
    {
      Log.Instance().LogEvent(Severity.Info, "Upload", "Subscriber attribute {1} value changed to {2} for mailbox {0}.", mailbox, message, value);
    }
  }
}

using System.Xml;
using System.IO;
using System.Collections.Generic;


namespace Galdevia.ProVision.WFO_Helper.Data
{
  /// <summary>
  /// This class reads configuration file
  /// </summary>
  public class ConfigReader
  {
    #region public members

    /// <summary>
    /// Reads the operation, tables and keys from the XML file and deletes the file afterwards
    /// </summary>
    /// <param name="sFile">XML file name</param>
    public ConfigReader(string sFile)
    {
      // Parse the file
      XmlTextReader xmlReader = new XmlTextReader(sFile);
      // Clearing the resolver keeps the reader from fetching external DTDs or entities named in
      // the instruction file.
      xmlReader.XmlResolver = null;

      // Tracks the last element opened, so the text node that follows is routed to the operation,
      // table list or key list.
      DRIVER_ATTRIBUTE attributeType = DRIVER_ATTRIBUTE.UNKNOWN;

      while (xmlReader.Read())
      {
        switch (xmlReader.NodeType)
        {
          case XmlNodeType.Element: // The node is an element.

            // Any element other than Operation, Table or Key resets the state, so its text is
            // ignored.
            if (xmlReader.Name == "Operation")
              attributeType = DRIVER_ATTRIBUTE.OPERATION;
            else if (xmlReader.Name == "Table")
              attributeType = DRIVER_ATTRIBUTE.TABLE;
            else if (xmlReader.Name == "Key")
              attributeType = DRIVER_ATTRIBUTE.KEY;
            else if (xmlReader.Name == "WFOHelperData")
              attributeType = DRIVER_ATTRIBUTE.UNKNOWN;
            else
              attributeType = DRIVER_ATTRIBUTE.UNKNOWN;
            break;
          // Text is taken as it comes, so a repeated Operation element overwrites the earlier one
          // while repeated Table or Key elements append.
          case XmlNodeType.Text: //Display the text in each element.

            if (attributeType == DRIVER_ATTRIBUTE.OPERATION)
              SetOperation(xmlReader.Value);
            else if (attributeType == DRIVER_ATTRIBUTE.TABLE)
              m_listTables.Add(xmlReader.Value);
            else if (attributeType == DRIVER_ATTRIBUTE.KEY)
              m_listKeys.Add(xmlReader.Value);

            break;
        }
      }

      // The reader is closed before the delete, since the file cannot be deleted while it is held
      // open.
      xmlReader.Close();

      // Not longer required 
      File.Delete(sFile);
    }

    /// <summary>
    /// Reads the operation member
    /// </summary>
    public OPERATION Operation
    {
      get { return m_Operation; }
    }
    /// <summary>
    /// Reads the list of tables 
    /// </summary>
    public List<string> Tables
    {
      get { return m_listTables; }
    }
    /// <summary>
    /// Reads the list of "key" values
    /// </summary>
    public List<string> Keys
    {
      get { return m_listKeys; }
    }

    #endregion

    #region public enumerators

    /// <summary>
    /// Different attributes in Config.xml
    /// </summary>
    public enum DRIVER_ATTRIBUTE
    {
      OPERATION = 0,  // GET, SET, DELETE
      TABLE = 1,      // List of tables to READ
      KEY = 2,        // List of "keys" to DELETE
      UNKNOWN         // Everything else
    }

    /// <summary>
    /// Supported Operations
    /// </summary>
    public enum OPERATION
    {
      GET = 0,        // Read
      SET = 1,        // Write
      DELETE = 2,  // Delete keys
      UNKNOWN         // Everything else
    }

    #endregion

    #region private members

    private OPERATION m_Operation = OPERATION.UNKNOWN;

    private List<string> m_listTables = new List<string>();
    private List<string> m_listKeys = new List<string>();

    #endregion

    /// <summary>
    /// Matching is exact and case sensitive; "get" or " GET" becomes UNKNOWN and is logged as an
    /// error.
    /// </summary>
    private void SetOperation(string sOperation)
    {
      if (sOperation == "GET")
      {
        m_Operation = OPERATION.GET;
        Logger.Instance.Log(Logger.Severity.INFO, "Retrieving data from WFO.");
      }
      else if (sOperation == "SET")
      {
        m_Operation = OPERATION.SET;
        Logger.Instance.Log(Logger.Severity.INFO, "Sending data to WFO.");
      }
      else if (sOperation == "DELETE")
      {
        m_Operation = OPERATION.DELETE;
        Logger.Instance.Log(Logger.Severity.INFO, "Deleting data from WFO.");
      }
      else
      {
        m_Operation = OPERATION.UNKNOWN;
        Logger.Instance.Log(Logger.Severity.ERROR, "Unknown operation.");
      }
    }
  }
}

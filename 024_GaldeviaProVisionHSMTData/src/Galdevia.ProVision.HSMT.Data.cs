/*
 * Loads a tab-separated feature table from a text file under the common application data folder
 * and answers lookups by feature name. GetInstance creates the one shared object on first use, and
 * its constructor reads the whole file; GetNumData and GetParam then query the parsed entries.
 */
namespace Galdevia.ProVision.HSMT.Data
{
//------------------------------------------------------------------------
// File CMFeatureInfo.cs
//------------------------------------------------------------------------

    #region Application Files

    using System.Collections.Generic;
    using System.IO;

    #endregion Application Files

  public class CMFeatureInfo
  {
    #region Types
    /// <summary>
    /// One parsed line: the first field as key, plus six value slots whose unfilled entries stay
    /// null.
    /// </summary>
    private struct CMFeature
    {
      public string feature;
      public string[] data;
    }
    #endregion

    #region Data Members
    private Dictionary<string,CMFeature> CMFeatures;
    private static CMFeatureInfo Instance;
    #endregion

    #region Construction
    private CMFeatureInfo()
    {
      CMFeatures = new Dictionary<string, CMFeature>();

      string line;

      using (System.IO.TextReader reader = new System.IO.StreamReader(System.IO.Path.Combine(
        System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
       , "Galdevia\\ProVision"), "Data/ButtonChanger/ButtonChanger.txt")))
      {
      while ((line = reader.ReadLine()) != null)
      {
        // Blank lines and lines not starting with a letter are skipped.
        if (string.IsNullOrEmpty(line) == false
         && char.IsLetter(line[0]))
        {
            string[] spl = line.Split('\t');

            CMFeature cmf = new CMFeature();
            cmf.data = new string[6];
            cmf.feature = spl[0];

            // Empty fields are dropped, so runs of tabs collapse, and a field of two double quotes
            // stores an empty string; fields A, (empty), "", B give data A, empty, B, then three
            // nulls.
            int index = 0;
            for (int i = 1; i < spl.Length; i++)
            {
              if(string.IsNullOrEmpty(spl[i]) == false)
              {
                if(spl[i].Equals("\"\""))
                {
                  cmf.data[index++] = "";
                }
                else
                {
                  cmf.data[index++] = spl[i];
                }
              }
            }

            // A repeated feature name makes Add throw, which ends the load.
            CMFeatures.Add(cmf.feature, cmf);
        }
      }
      }
    }
    #endregion

    #region Implementation

    public static CMFeatureInfo GetInstance()
    {
      // The file is read only on the first call.
      if(Instance == null)
      {
        Instance = new CMFeatureInfo();
      }
      return Instance;
    }

    public int GetNumData(string feature)
    {
      CMFeature cmf;
      int count = 0;
      if(CMFeatures.TryGetValue(feature, out cmf))
      {
        foreach(var f in cmf.data)
        {
          if(f != null)
          {
            count++;
          }
        }
      }
      // Counts non-null slots, so empty-string values count; an unknown feature gives 0.
      return count;
    }

    public string GetParam(string feature, int count)
    {
      CMFeature cmf;
      if(CMFeatures.TryGetValue(feature, out cmf))
      {
        // Gives null for an unfilled slot; an unknown feature also gives null.
        return cmf.data[count];
      }
      return null;
    }

    #endregion
  }
}

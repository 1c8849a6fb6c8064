using System;
using System.Collections;
using System.Data;
using System.IO;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.ORT.ORTModel
{
  /// <summary>
  /// The ORTProject class is the main class for working with renumbering project.
  /// </summary>
  public class ORTProject : SMTProject
  {        
    #region Constructors

    /// <summary>
    /// This is constructor of ORTProject class.
    /// </summary>
    /// <param name="dataset">The dataset associated with the project.</param>
    public ORTProject(SMTProjectDataset dataset) :
      base(dataset)
    {
      m_projectDataset = dataset;

      AbstractDataset.Instance.SetDataSetImpl(m_projectDataset);

      m_sourceDevices = new ArrayList();
      m_targetDevices = new ArrayList();
    }
    #endregion

    /// <summary>
    /// Gets the list of all target switches in the project.
    /// </summary>
    public override ArrayList TargetDevices
    {
      get
      {
        return m_targetDevices;
      }
    }
    #region Public methods

    public static string GetPVProjectName(string projectName)
    {
      SMTDataset dataset = new SMTDataset();

      // Constraints are off while the file is read, so rows read with an inferred schema that
      // break the typed constraints do not make the read fail.
      dataset.EnforceConstraints = false;

      // read whole project dataset to apply the synonyms...
      dataset.ReadXml(projectName, System.Data.XmlReadMode.InferSchema);

      // A file without a ProjectProperties row fails here, since the index is taken without a
      // count check.
      SMTDataset.ProjectPropertiesRow projectPropertiesRow = dataset.ProjectProperties[0];

      string projectType = projectPropertiesRow.ProjectType;

      string switchProjectName = null;
      if (dataset.Switches.Rows.Count > 0)
      {
        switchProjectName = dataset.Switches[0].ProjectName;
      }
      
      // Returns null when the file has no switch rows or the first switch has an empty project
      // name; otherwise it returns "<name>.prj" under the ProVision projects folder.
      if (null != switchProjectName && switchProjectName.Length > 0)
      {
        return Path.Combine(BaseConfig.PVProjectsPath, switchProjectName + ".prj");
      }

      return null;
    }
    
    /// <summary>
    /// Create new ORT project from template and save it to specified file.
    /// </summary>
    /// <param name="templateFileName">The name of template file.</param>
    /// <param name="projectPath">The name of file for new project.</param>
    public override void Create(string templateFileName, string projectPath)
    {
      try
      {
        // The path is set before the loading event so handlers can already see it.
        m_filePath = projectPath;

        OnLoadingEvent();

        CreateSwitch();

        // Copy specified renumbering template source files
        BaseConfig.CopyFiles(ORTConfig.GetTemplatesPath(templateFileName), Path.GetDirectoryName(((SMTSwitch)SourceDevices[0]).ConfigPath), true);

        Log.Instance().LogEvent(true, "Project created");

        OnLoadedEvent();
      }
      catch (Exception ex)
      {
        // Any failure closes the project without further action and then throws again, so no
        // half-created project stays open.
        this.Close(false);

        throw ex;
      }
    }

    /// <summary>
    /// Open the specified project file.
    /// </summary>
    /// <param name="fileName">The name of project file.</param>
    public override void Open(string fileName)
    {
      // When Close returns false, the current project stays open and nothing is loaded.
      if (!Close())
      {
        return;
      }
      try
      {
        m_filePath = fileName;

        OnLoadingEvent();

        m_projectDataset.EnforceConstraints = false;

        // read whole project dataset to apply the synonyms...
        m_projectDataset.ReadXml(fileName, System.Data.XmlReadMode.InferSchema);

        if (m_projectDataset.ProjectProperties.Count < 1)
        {
          throw new FileLoadException("Missing Project Properties!");            
        }   

        // The template named by SwitchMerge is read into the same dataset, adding its form
        // properties and steps to the saved data.
        DoLoadDefinition(m_projectDataset, m_projectDataset.ProjectProperties[0].SwitchMerge);
          
        // Steps are trimmed before constraints come back on, so the checks run only on the rows
        // that remain.
        RemoveUnseletedSteps();

        m_projectDataset.EnforceConstraints = true;

        ReverseReportFormatting();
       
        Log.Instance().LogEvent(true, "Project loaded");

        for (int i = 0; i < m_projectDataset.Steps.Count; i++)
        {
          // Steps before CurrentStepNo are marked done and the rest not done; e.g. with
          // CurrentStepNo 2 the steps at index 0 and 1 are true.
          m_projectDataset.Steps[i].State = (i < CurrentStepNo);
        }

        // Changes are accepted so the trimming and the state flags are not seen as user edits;
        // Saved is then set to true.
        m_projectDataset.AcceptChanges();

        OnLoadedEvent();

        // The switches are built after the dataset is final, because they wrap Switches row 0.
        CreateSwitch();

        Saved = true;
      }
      catch (Exception ex)
      {
        this.Close(false);

        throw ex;
      }       
    }

    /// <summary>
    /// Load renumbering template.
    /// </summary>
    /// <param name="templateFileName">Path to renumbering template file.</param>
    /// <param name="dataset">The dataset into which to load the definition.</param>
    public void LoadDefinition(string templateFileName, SMTDataset dataset)
    {
      DoLoadDefinition(dataset, templateFileName);

      // A newly loaded definition starts with every step marked not done.
      for (int i = dataset.Steps.Count, index = 0; index < i; index++)
      {
        dataset.Steps[index].State = false;
      }
    }

    #region Renumbering factor methods
    /// <summary>
    /// Removes topics, which aren't containd in selected steps
    /// </summary>
    /// <param name="dataset">The dataset with topics to remove</param>
    public void RemoveUnselectedTopics(SMTDataset dataset)
    {
      int deleteCount = 0;
        
      // Deleted rows drop out of the table at once, so each later row is reached at index minus
      // deleteCount. This relies on Delete removing the row outright, which holds for rows added
      // since the last AcceptChanges.
      for (int i = dataset.Topics.Count, index = 0; index < i; index++)
      {
        string topic = dataset.Topics[index - deleteCount].Topic;

        bool wasFound = false;
        for (int j = 0; j < dataset.Steps.Count; j++)
        {
          if (dataset.Steps[j].Topic == topic)
          {
            wasFound = true;
            break;
          }                    
        }

        if (!wasFound)
        {
          dataset.Topics[index - deleteCount].Delete();
          deleteCount++;
        }                    
        else
        {
          // Topics that are kept are reset to not done.
          dataset.Topics[index - deleteCount].State = false;
        }
      }
    }
    #endregion

    /// <summary>
    /// Looks-up target switch for device with the specified rule.
    /// </summary>
    /// <param name="rule">The rule for device.</param>
    /// <returns>Target switch.</returns>
    public override BaseDevice FindSwitchWithCoreForm(MergeRule rule)
    {
      // An ORT project has a single switch, so every rule maps to the first source device.
      return (BaseDevice)SourceDevices[0];
    }

    /// <summary>
    /// For ORT project return true.
    /// </summary>
    public override bool DefaultSlotMerge
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Generates report file name with path.
    /// </summary>
    /// <param name="reportName">Report name.</param>
    /// <param name="subDirName">Report subfolder name.</param>
    /// <param name="timeStamp">Day and time part of file name.</param>
    /// <returns>Path to report file.</returns>
    public override string GetReportFilePath(string reportName, string subDirName, string timeStamp)
    {
      // Example: project "P", sub folder "S", report "R" and time stamp "T" give
      // Data\ORT\Reports\P\S\P_R_T.xls.
      return Path.Combine(Path.Combine(ORTConfig.ORTProjectsPath,
                                       Path.Combine("Reports", 
                                                    Path.Combine(ProjectName, subDirName))), 
                          string.Format("{0}_{1}_{2}.xls", ProjectName, reportName, timeStamp));
    }

    /// <summary>
    /// Sets loaded flag to project
    /// </summary>
    public void ProjectLoaded()
    {
      OnLoadedEvent();
    }
    #endregion    
    
    #region Private helper methods
    private void CreateSwitch()
    {
      m_sourceDevices.Clear();
      m_targetDevices.Clear();

      SMTDataset.SwitchesRow rowSource = (SMTDataset.SwitchesRow)m_projectDataset.Switches.Rows[0];

      // Source and target are both built from the same switch row; renumbering happens inside one
      // switch.
      SMTSwitch switchSource = new SMTSwitch(this, rowSource);
      m_sourceDevices.Add(switchSource);

      SMTTargetSwitch switchTarget = new SMTTargetSwitch(this, rowSource);
      m_targetDevices.Add(switchTarget);      
    }

    private void DoLoadDefinition(DataSet dataset, string templateFileName)
    {
      // Read the form properties definitions
      dataset.ReadXml(Path.Combine(ORTConfig.ORTRenumberingPath, SMTConfig.FormPropertiesFile(templateFileName)));
      
      // Read renumbering template
      dataset.ReadXml(Path.Combine(ORTConfig.ORTRenumberingPath, templateFileName + ORTConfig.ORT_RENUMBERING_EXT));
    }

    private void RemoveUnseletedSteps()
    {  
      DataTable selectedStepsTable = m_projectDataset.Tables[ORTConfig.SELECTED_STEP_TABLE];
      // With no selection table, or an empty one, all steps are kept.
      if (null == selectedStepsTable || 0 == selectedStepsTable.Rows.Count)
      {
        return;
      }
      
      int countOfSelectedSteps = selectedStepsTable.Rows.Count;
      System.Collections.Generic.List<int> neededSteps = new System.Collections.Generic.List<int>();
      foreach (DataRow selectedRow in selectedStepsTable.Rows)
      {                
        // The first column holds a step index counted from zero in the full template step list,
        // matched against the loop counter i.
        neededSteps.Add(int.Parse(selectedRow[0].ToString()));
      }
      // Sorting lets one forward pass match steps to selected indexes in order.
      neededSteps.Sort();

      int selectedIndex = 0;
      int currentStepNo = neededSteps[selectedIndex];

      int cntOfSteps = m_projectDataset.Steps.Count;
      int removedCount = 0;
      for (int i = 0; i < cntOfSteps; i++)
      {
        // i is the position in the original list; i - removedCount is where that row sits now,
        // after earlier deletions. Example: with selection {1,3} out of 5 steps, the steps at
        // indexes 0, 2 and 4 are deleted.
        if (i < currentStepNo)
        {
          m_projectDataset.Steps[i - removedCount].Delete();
          removedCount++;
        }       
        else if (i == currentStepNo)
        {
          // Once the last selected index has been matched, currentStepNo stays there, so every
          // later step falls to the else branch and is deleted.
          if (selectedIndex < countOfSelectedSteps - 1)
          {
            currentStepNo = neededSteps[++selectedIndex];
          }
        }
        else
        {
          m_projectDataset.Steps[i - removedCount].Delete();
          removedCount++;
        }
      }

      // Topics are pruned after the steps, so only topics used by the remaining steps survive.
      RemoveUnselectedTopics(m_projectDataset);
    }
    #endregion
  }
}

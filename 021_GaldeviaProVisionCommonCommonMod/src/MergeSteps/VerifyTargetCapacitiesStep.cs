/*
 * Checks that each step field's integer total across every record of every source switch's form
 * equals its total over the target switch's form. OnProcess loads all the forms first and fails if
 * any is missing or empty. OnProcessField then sums one field at a time and logs a match or a
 * mismatch.
 */
using System;
using System.Collections;

using PVN; 
using Galdevia.ProVision.Common.CommonData;


namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
  /// <summary>
  /// Summary description for VerifyTargetCapacitiesStep.
  /// </summary>
  [StepAction(BaseStep.Actions.VerifyTargetCapacities)]
  public class VerifyTargetCapacitiesStep : CommonMergeStep
  {
    /// <summary>
    /// Filled once per run in OnProcess and reused by every OnProcessField call.
    /// </summary>
    private ArrayList m_srcSwitchRecords = new ArrayList();
    private TableRecords m_targetRecords = null; 
    protected override bool OnProcess()
    {
      ArrayList aFields = this.m_stepParam.StepFields;
      string formName = this.m_stepParam.FormName;
      this.m_targetRecords = BaseDevice.OpenForm(this.m_targetSwitch.GetPath(formName));

      if (this.m_targetRecords == null)
      {
        return false;
      }
      
      if (this.m_targetRecords.Count < 1)
      {
        LogEvent(Severity.Error, "Form {0} in switch {1} is empty",
                   formName, this.m_targetSwitch.DeviceName);
        return false;
      }

      for (int i = 0; i < this.m_sourceSwitches.Count; i ++)
      {
        BaseDevice aSwitch = (BaseDevice)this.m_sourceSwitches[i];
        TableRecords records = BaseDevice.OpenForm(aSwitch.GetPath(formName));
        if (records == null)
        {
          return false;
        }
        
        if (records.Count < 1)
        {
          LogEvent(Severity.Error, "Form {0} in switch {1} is empty",
                       formName, aSwitch.DeviceName);
          return false;
        }
        this.m_srcSwitchRecords.Add(records);
      }

      // Now iterate each field
      bool result = true;
      for (int i = 0; i < aFields.Count; i++)
      {
        StepField stepField = (StepField)aFields[i];
        // Every field is checked even after a mismatch, so each mismatch gets logged.
        if (!OnProcessField(stepField))
        {
          result = false;
        }
      } // for (int i)
      return result;
    }

    private bool OnProcessField(StepField fieldParam)
    {
      int srcSum = 0;
      int tgtSum = 0;
      bool allMatch = true;
      int fid = Field.GetFid(fieldParam.Fid);
      for (int i = 0; i < this.m_srcSwitchRecords.Count; i ++)
      {
        TableRecords records = (TableRecords)this.m_srcSwitchRecords[i];
        for (int j = 0; j < records.Count; j ++)
        {
          string s = records[j].Get(fid);
          // int.Parse throws on a non-numeric or null value.
          srcSum += int.Parse(s);
        }
      }

      for (int j = 0; j < this.m_targetRecords.Count; j++)
      { 
        string s = this.m_targetRecords[j].Get(fid);
        tgtSum += int.Parse(s);
      }

      string msg = string.Format(" Quantity: {0} source={1}, target={2}", fieldParam.Name, srcSum, tgtSum);
      // Example: sources summing to 10 and 6 against a target summing to 16 logs "Matching".
      if (srcSum != tgtSum)
      {
        Log.Instance().LogEvent(Severity.Error, this.m_stepRow, true, "Mismatching" + msg);
        allMatch = false;
      }
      else
      {
        Log.Instance().LogEvent(this.m_stepRow, false, "Matching" + msg);
        
      }
      return allMatch;
    }

  }
}

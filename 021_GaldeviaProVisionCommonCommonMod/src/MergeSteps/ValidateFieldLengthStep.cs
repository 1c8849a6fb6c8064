/*
 * Applies only to forms whose merge rule is CorePrevailing or CandidatePrevailing. It checks that
 * the first step field has the same value length in the first record of the core switch's form and
 * in every other source switch's form. The step stops with an error at the first length that
 * differs.
 */
using System;
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{

  /// <summary>
  /// Summary description for ValidateFieldLength.
  /// </summary>
  [StepAction(BaseStep.Actions.ValidateFieldLength)]
  public class ValidateFieldLengthStep : MergeStep
  {
    /// <summary>
    /// Lengths of on-switch fields must match, otherwise return false
    /// </summary>
    /// <returns>True in Success</returns>
    protected override bool OnProcess()
    {
      bool pass = true;
      string formName = this.m_stepParam.FormName;
      MergeRule rule = AbstractDataset.Instance.GetMergeRule(formName);
      // The core switch is looked up only when it has not already been set.
      if (this.m_coreFormSwitch == null)
      {
        this.m_coreFormSwitch = this.FindSwitchWithCoreForm(rule);
      }

      // Any other rule passes without a check.
      if (rule.SelectedRule == "CorePrevailing" ||
        rule.SelectedRule == "CandidatePrevailing")
      {
        pass = this.ExecutePrevailingRule(formName);
      }
 
      return pass;      
    }

    protected override bool ExecutePrevailingRule(string formName)
    {
      ArrayList aFields = this.m_stepParam.StepFields;
      if (aFields == null || aFields.Count < 1)
      {
        LogEvent(Severity.Error, true,
                              "Form {0} should contain at least 1 step field", formName);
        return false;
      }

      TableRecords records = BaseDevice.OpenForm(this.m_coreFormSwitch.GetPath(formName));
      // Read the actual form to get fieldSize since fieldSize provided in setup file may not be correct
      int transFid = Galdevia.ProVision.Common.CommonData.Field.GetFid(((StepField)aFields[0]).Fid);
      int fieldSize;
      // The length comes from the first record only. -1 marks a missing or empty core form, and in
      // that case the first non-empty source form sets the baseline.
      if (records != null && records.Count > 0)
      {
        string val = records[0].Get(transFid);
        fieldSize = val.Length;
      }
      else
      {
        fieldSize = -1;
      }
      int lastFieldSize;
      for (int i = 0; i < this.m_sourceSwitches.Count; i++)
      {
        BaseDevice aSwitch = (BaseDevice)this.m_sourceSwitches[i];
        // The core switch is the reference, so it is not compared with itself.
        if (aSwitch.DeviceName == this.m_coreFormSwitch.DeviceName)
        {
          continue;
        }
        records = BaseDevice.OpenForm(aSwitch.GetPath(formName));
        if (records != null && records.Count > 0)
        {
          string val = records[0].Get(transFid);
          if (fieldSize == -1)
          {
            fieldSize = val.Length;
          }
          else
          {
            lastFieldSize = val.Length;
            // Example: core value "1234" (length 4) against source value "123" (length 3) logs an
            // error and fails the step.
            if (lastFieldSize != fieldSize)
            {
              LogEvent(Severity.Error, true, "{0} field length incorrect in form {1} of switch {2}",
                ((StepField)aFields[0]).Name, formName, aSwitch.DeviceName);
              return false;
            }
          }
        }
        else
        {
          // empty form, there is nothing to validate
          continue;
        }
      }
      return true;
    }

  } // class
} // namespace

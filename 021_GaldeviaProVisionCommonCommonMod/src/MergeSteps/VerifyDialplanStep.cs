/*
 * Checks each source switch's dial plan against the core form switch's dial plan and records the
 * outcome in a report grid. ProcessCoreForm must run first, because it sets m_coreFormSwitch and
 * m_coreList and writes the core triplets as rows 0 to n-1 in column 0. VerityConsistency then
 * places each switch's triplets in the column numbered by that switch's index in m_sourceSwitches.
 * The step returns true even when verification fails, leaving only a warning and the report.
 */
using System.Collections;
using System.Web.UI;

using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
  /// <summary>
  /// Summary description for VerifyDialplanStep.
  /// </summary>
  [StepAction(BaseStep.Actions.VerifyDialplan)]
  public class VerifyDialplanStep : CommonMergeStep
  {
    protected override bool OnProcess()
    {
      ArrayList aFields = this.m_stepParam.StepFields;
      // Field names are built once and shared by the core extraction and the per-switch
      // extraction.
      ArrayList fieldNames = BuildStepFieldNames(aFields);
      CreateReport(this.m_stepParam.StepName, null);
      if (!ProcessCoreForm(m_stepParam.FormName, fieldNames))
      {
        return false;
      }
      
      bool ok = VerityConsistency(this.m_stepParam.FormName, fieldNames);

      if (!ok)
      {
        // On failure the report is kept, marked failed and accepted. On success it is cleared.
        this.m_report.Pass = false;
        this.m_report.AcceptChanges();
        LogEvent(Severity.Warning, true, "Dialplan verification failed. Please see the report for detail");
      }
      else 
      {
        this.m_report.Clear();
        this.m_report.Pass = true;
      }
      OnReportEvent(this.m_report, false);
      return true;
    }


    /// <summary>
    /// Verify if all the source switches and core form match
    /// </summary>
    /// <returns></returns>
    protected virtual bool VerityConsistency(string formName, ArrayList fieldNames)
    {
      bool allValid = true;

      for (int k = 0; k < m_sourceSwitches.Count; k++)
      {
        BaseDevice aSwitch = (BaseDevice)m_sourceSwitches[k];

        // The core switch supplies the reference rows, so it is skipped.
        if (aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
        {
          continue;
        }

        ArrayList switchFields = aSwitch.ExtractMultArrayFields(formName, fieldNames);
        if (switchFields == null || switchFields.Count == 0)
        {
          continue;
        }
        
        // Only the first list returned by ExtractMultArrayFields is compared.
        ArrayList switchFields_0 = (ArrayList)switchFields[0];
        // Iterate in the switch field collection
        for (int i = 0; i < switchFields_0.Count; i++)
        {
          bool found = false;
          for (int m = 0; m < m_coreList.Count; m++)
          {
            Triplet triplet1 = (Triplet)m_coreList[m];
            Triplet triplet2 = (Triplet)switchFields_0[i];


            // Triplets are matched on First and Second as strings. A differing Third counts as a
            // conflict.
            if (triplet1.First.ToString() == triplet2.First.ToString() &&
                triplet1.Second.ToString() == triplet2.Second.ToString() )
            {
              if (triplet1.Third.ToString() != triplet2.Third.ToString())
              {
                // Core row m keeps the same index in the report, so the conflicting value is
                // written at row m, column k.
                AddReportField(triplet2, m, k);
                allValid = false;
              }
              found = true;
              break;
            }
          } // for (int m
          
          // if not found add a new field
          if (!found)
          {
            Triplet triplet = (Triplet)switchFields_0[i];
            // A triplet with no core match is appended as a new row, so the core rows keep indices
            // 0 to n-1.
            AddReportRow(triplet, k);
            allValid = false;
          }
          
        } // for (int i
      } // for (int k

      return allValid;
    }

    /// <summary>
    /// Retrieve the fields from core form
    /// </summary>
    /// <param name="formName"></param>
    /// <param name="fieldNames"></param>
    /// <returns></returns>
    private bool ProcessCoreForm(string formName, ArrayList fieldNames)
    {
      MergeRule rule = AbstractDataset.Instance.GetMergeRule(formName);
      // This overwrites any earlier core switch, and VerityConsistency relies on it.
      this.m_coreFormSwitch = FindSwitchWithCoreForm(rule);
      ArrayList fieldsTriple = m_coreFormSwitch.ExtractMultArrayFields(formName, fieldNames);
      
      if (fieldsTriple == null || fieldsTriple.Count == 0)
      {
        this.LogEvent(Severity.Error, true, "Core form {0} does not exist in switch {1}", 
                        formName, m_coreFormSwitch.DeviceName);
        return false;
      }

      this.m_coreList = (ArrayList)(fieldsTriple[0]);
      for (int i = 0; i < this.m_coreList.Count; i++)
      {
        Triplet triplet = (Triplet)this.m_coreList[i];
        this.AddReportRow(triplet, 0);
      }
      return true;
    }

    /// <summary>
    /// Add a triple in core core
    /// </summary>
    /// <param name="triplet"></param>
    private void AddReportRow(Triplet triplet, int col)
    {
      string row = string.Format("{0}, {1}, {2}", triplet.First, triplet.Second, triplet.Third);
      // Cells other than col stay null.
      string[] rowValues = new string[this.m_report.ColCount];
      rowValues[col] = row;
      this.m_report.AddRow(rowValues);
    }

    /// <summary>
    /// Add a filed which contains error
    /// </summary>
    /// <param name="triplet"></param>
    /// <param name="row"></param>
    /// <param name="col"></param>
    private void AddReportField(Triplet triplet, int row, int col)
    {
      string field = string.Format("{0}, {1}, {2}", triplet.First, triplet.Second, triplet.Third);
      this.m_report.AddField(field, row, col);
    }

    /// <summary>
    /// core form switch
    /// </summary>
    private BaseDevice m_coreFormSwitch = null;

    /// <summary>
    /// Core form fields
    /// </summary>
    private ArrayList m_coreList = null;

	}
}

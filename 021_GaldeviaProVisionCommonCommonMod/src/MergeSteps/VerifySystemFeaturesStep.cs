/*
 * Compares system feature name/value pairs across switches and shows them in a report. The first
 * extracted list is the reference and fills column 0 row by row. Each other list j is compared
 * position by position, and a pair with the same name but a different value is marked at row i,
 * column j. The step fails only when nothing is extracted, and a conflict only produces a warning.
 */
using System.Collections;
using System.Web.UI;

using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Summary description for VerifySystemFeaturesStep.
	/// </summary>
  [StepAction(BaseStep.Actions.VerifySystemFeatures)]
	public class VerifySystemFeaturesStep : CommonMergeStep
	{
    protected override bool OnProcess()
    {
      ArrayList fieldNames = this.m_stepParam.StepFields;
      string formName = this.m_stepParam.FormName;
      ArrayList lists = ExtractFields(formName, fieldNames);
      if (lists == null || lists.Count == 0)
      {
        return false;
      }
      CreateReport(this.m_stepParam.StepName, null);

      ArrayList list = (ArrayList)lists[0];
      for (int i = 0; i < list.Count; i++)
      {
        Pair pair = (Pair)list[i];
        this.AddReportRow(pair, 0);
      }
               
      // The report is accepted whether or not conflicts were found.
      if (VeritySystenFeatures(lists))
      {
        this.m_report.Pass = true;
      }
      else
      { 
        this.m_report.Pass = false;
        LogEvent(Severity.Warning, true, "There are conflicts in System Features. Please see the report for detail");
      }
      this.m_report.AcceptChanges();
      OnReportEvent(this.m_report, false);
      return true;
    }

    private bool VeritySystenFeatures(ArrayList lists)
    {
      bool ok = true;

      ArrayList list1 = (ArrayList)lists[0];
      for (int i = 0; i < list1.Count; i++)
      {
        Pair p1 = (Pair)list1[i];
        for (int j=1; j < lists.Count;j++)
        {
          ArrayList list2 = (ArrayList)lists[j];
          // A list shorter than the reference is compared only up to its own length.
          if (i >= list2.Count)
          {
            continue;
          }
          // Do not perform a reference check, 
          // since the first may be referenced and the second not
          if (p1.First.ToString() == ((Pair)list2[i]).First.ToString() &&
              p1.Second.ToString() != ((Pair)list2[i]).Second.ToString())
          {
            this.AddReportField((Pair)list2[i], i, j);
            ok = false;
          }
        }
      }
      return ok;
    }

    protected void AddReportRow(Pair pair, int col)
    {
      string row = string.Format("{0}, {1}", pair.First, pair.Second);
      string[] rowValues = new string[this.m_report.ColCount];
      rowValues[col] = row;
      this.m_report.AddRow(rowValues);
    }

    protected void AddReportField(Pair pair, int row, int col)
    {
      string field = string.Format("{0}, {1}", pair.First, pair.Second);
      this.m_report.AddField(field, row, col);
    }

	}
}

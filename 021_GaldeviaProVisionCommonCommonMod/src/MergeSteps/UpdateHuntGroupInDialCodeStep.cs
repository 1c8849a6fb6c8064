/*
 * Rewrites dial codes in switch forms so that the hunt group number embedded after an access code
 * is renumbered through per-switch mapping tables. OnRun reads three leading step parameters: the
 * comma-separated mapping table names, a yes/no selector form, and an access-code form.
 * BuiltSwitchInfo turns the last two into one SwitchInfo per switch whose EAS feature is off, and
 * the remaining parameters become the update forms. OnProcess then walks switches, mapping tables
 * and forms in that order. For each form it opens the file, lets UpdateRecords and UpdateRecord
 * rewrite matching array elements through FindNewDialCode, and saves the file back.
 */
using System;
using System.Collections;
using System.Web.UI;

using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
  /// <summary>
  /// Summary description for UpdateHuntGroupInDialCodeStep.
  /// </summary>
  [StepAction(BaseStep.Actions.UpdateHuntGroupInDialCode)]
  internal class UpdateHuntGroupInDialCodeStep : ResolveKeyConflictStep
  {
    /// <summary>
    /// AccessCode is variant, it contains x accessCode, x in 0..3
    /// </summary>
    private class SwitchInfo
    {
      public string switchName;
      /// <summary>
      /// A value of -1 makes OnProcess return false for the whole step.
      /// </summary>
      public double callCenterRel;
      /// <summary>
      /// Holds the non-empty access codes in form order, between zero and three of them.
      /// FindNewDialCode tries them in this order, and a switch with none is skipped.
      /// </summary>
      public ArrayList accessCode = new ArrayList();
      /// <summary>
      /// Number of hunt group digits after the access code, derived from callCenterRel by
      /// BaseSwitch.HuntGroupLength.
      /// </summary>
      public int huntGroupLen;
      /// <summary>
      /// True only when the selector field is exactly "y" (case-sensitive). ProcessParam uses it to
      /// pick the first null-filter field instead of the second.
      /// </summary>
      public bool start01;
    }
    /// <summary>
    /// Step fields 0 to 2 of the access-code parameter are read, so that parameter must define at
    /// least three fields.
    /// </summary>
    private const int ACCESS_CODE_NUM = 3;

    protected override bool OnRun() 
		{
      ArrayList parameters = m_stepRow.StepParameters;
			// Entries 0 to 2 are the table list, the selector and the access codes, so at least
			// one form parameter must follow them, which makes four the minimum.
			if (parameters == null || parameters.Count < (3 + 1))
			{
				LogEvent(Severity.Error, true, "This step requires at least 3 form parameter!");
				return false;
			}

      CheckFormsInUse(parameters);

			m_stepParam = (StepParameter)parameters[0];
      // Each name is trimmed and resolved per switch in OnProcess.
      string[] mappingTables = m_stepParam.Input.Split(',');
			if (mappingTables == null || mappingTables.Length == 0)
			{
				LogEvent(Severity.Error, true, "The mapping table name is not specified!");
				return false;
			}
      
      // This must run before RemoveRange below, because it reads parameters[1] and parameters[2].
      ArrayList switchInfos  = BuiltSwitchInfo(parameters);

      // remove mapping table entry and variable form parameters.
      // the remaining parameters must be the form parameters
      parameters.RemoveRange(0, 3);
      
      AddMergeReport();
      // The leftover parameters become m_updateForms, read later as Pair(form name,
      // StepParameter).
      base.BuildUpdateForms(parameters);
      OnProgressEvent(0, "Start processing...");
      return OnProcess(mappingTables, switchInfos);
		}

    /// <summary>
    /// Update the dial code in dialplan with new hunt group number
    /// </summary>
    /// <param name="mappingTables"></param>
    /// <returns></returns>
		protected bool OnProcess(string[] mappingTables, ArrayList switchInfos)
    {
      // A single list is reused for every mapping table and cleared before each fill.
      SortedList oldNewList = new SortedList();

      // Iterate all switches
      foreach (BaseDevice aSwitch in this.m_sourceSwitches)
      {
        SwitchInfo sInfo = this.FindSwitchInfo(aSwitch.DeviceName, switchInfos);
        if (sInfo == null || sInfo.accessCode.Count == 0)
        {
          continue;
        }

        // Returning here abandons the remaining switches, while forms already saved for earlier
        // switches stay changed.
        if (sInfo.callCenterRel == -1)
        {
          return false;
        }
        
        // Iterates all mapping tables
        for (int j = 0; j < mappingTables.Length; j++)
        {
          string mappingTableName = MappingTable.GetMappingTableName(mappingTables[j].Trim(), aSwitch.DeviceName);
          MappingTable mappingTable = AbstractDataset.Instance.GetMappingTable(mappingTableName);
          if (mappingTable == null || mappingTable.Count == 0)
          {
            continue;
          }
          // Construct a sorted list by record key from the mapping table
          oldNewList.Clear();
          foreach (MappingTableRow mappingTableRow in mappingTable.MappingTableRows)
          {
            if (mappingTableRow.OldValue != mappingTableRow.NewValue)
            {
              // Rows whose value is unchanged are skipped. SortedList.Add throws if two rows share
              // an OldValue.
              oldNewList.Add(mappingTableRow.OldValue,  mappingTableRow.NewValue);
            }
          }

          if (oldNewList.Count == 0) 
          {
            continue;
          }

          // Iterates all forms
          for (int i = 0; i < m_updateForms.Count; i++) 
          {
            Pair formAndParams = (Pair)this.m_updateForms[i];
            // Each form is opened, updated in memory and saved once per mapping table, so the next
            // table reads the saved result.
            TableRecords records = BaseSwitch.OpenForm(aSwitch.GetPath(formAndParams.First.ToString()));
            if (records == null || records.Count == 0)
            {
              continue;
            }

            // Iterates all update fields
            if (!UpdateRecords(sInfo, formAndParams, oldNewList, aSwitch, records))
            {
              return false;
            }
             
            BaseSwitch.SaveForm(records, aSwitch.GetPath(formAndParams.First.ToString()));
          } // for (int i
        } // for (int j
        // A blank report line separates the switches.
        m_report.AddEmptyLine();
      } // foreach
      return true;
    }

    private bool UpdateRecords(
        SwitchInfo sInfo, Pair pair, SortedList oldNewList, 
        BaseDevice aSwitch, TableRecords records)
    {
      // The filter fields
      ArrayList updateFields = new ArrayList();
      ArrayList filterFields = new ArrayList();
      // Splits the step fields into filter fields and the single target field for this form.
      ProcessParam(pair, sInfo, ref updateFields, ref filterFields);
      // Iterates all records
      for (int i = 0; i < records.Count; i++)
      {
        PVN.TableRecord record = (PVN.TableRecord)records[i];
        // The return value is ignored because UpdateRecord always returns true.
        UpdateRecord(record, updateFields, filterFields, 
                pair.First.ToString(), sInfo, oldNewList, aSwitch);
      } // for (int i 
      return true;
    }


    private bool UpdateRecord(PVN.TableRecord record, ArrayList formFields, ArrayList filterFields,
      string formName, SwitchInfo sInfo, SortedList oldNewList, BaseDevice aSwitch)
    {
      bool hasNewDialCode = false;
        // Iterate target field 
      foreach (Field formField in formFields)
      {
        int base_index = formField.FieldArrayIndexBase;
        int max_index = formField.FieldArraySize;
        int field_id = Field.GetFid(formField.Fid);
        // Array elements run from FieldArrayIndexBase up to, but not including, FieldArraySize.
        for (int idx = base_index; idx < max_index; idx++)
        {
          // if this field is not filtered then update it
          if (!aSwitch.MultiFilterRecord(record, idx, filterFields))
          {
            // The element id is the base field id plus the array index.
            int frecId = field_id + idx;
            string oldDialCodeVal = record.Get(frecId);

            // A null result means the value is left unchanged.
            string newDialCodeVal = this.FindNewDialCode(oldDialCodeVal, sInfo, oldNewList, aSwitch);
            if (newDialCodeVal != null)
            {
              record.Set(frecId, newDialCodeVal);
              hasNewDialCode = true;
              aSwitch.ReportAndLog(oldDialCodeVal, newDialCodeVal, formField.Name, formName, m_report);
            }
          }
        } // for idx
      } // foreach
      
        // if any field is chagned the set generated to false
        if (hasNewDialCode)
        {
          // The generated flag is cleared once per record, and only when some element changed.
          BaseSwitch.SetGenerated(record, false);
        }
      return true;
    }
    
    private string FindNewDialCode(string oldDialCodeVal, SwitchInfo sInfo, SortedList oldNewList, BaseDevice aSwitch)
    {
      for (int i = 0; i < sInfo.accessCode.Count; i++)
      {
        string accessCode = (string)sInfo.accessCode[i];

        // The access code must start the value, and the hunt group is read at offset
        // accessCode.Length. The first access code that matches wins.
        if (oldDialCodeVal.Length >= accessCode.Length + sInfo.huntGroupLen && oldDialCodeVal.StartsWith(accessCode, StringComparison.Ordinal))
        {
          // Example: with access code "8", a hunt group length of 3 and the value "80125", the
          // hunt group is "012".
          string oldHuntGroupNum = oldDialCodeVal.Substring(accessCode.Length, sInfo.huntGroupLen);
          // The lookup key drops leading zeros, so "012" is looked up as "12".
          string newHuntGroupNum = aSwitch.GetNewValue(oldHuntGroupNum.TrimStart('0'), oldNewList);
          if (newHuntGroupNum == null || newHuntGroupNum == String.Empty)
          {
            return null;
          }
          // If "12" maps to "5", the new hunt group is padded to "005", giving "80055".
          newHuntGroupNum = newHuntGroupNum.PadLeft(sInfo.huntGroupLen, '0');
          // Only the hunt group digits at the offset are substituted.
          return oldDialCodeVal.Substring(0, accessCode.Length) + newHuntGroupNum
            + oldDialCodeVal.Substring(accessCode.Length + sInfo.huntGroupLen);
        }
      }
      return null;
    }

    /// <summary>
    /// Fields with a null filter are target candidates and all others are filters. formFields is
    /// replaced by the form fields of the chosen candidate.
    /// </summary>
    private bool ProcessParam(Pair pair, SwitchInfo sInfo, ref ArrayList formFields, ref ArrayList filterFields)
    {
      StepParameter param = (StepParameter)pair.Second;
      string formName = pair.First.ToString();

      // All filter fields
      ArrayList reservedNullFilterFields = new ArrayList();

      // Iterate all from fields
      for (int i = 0; i < param.StepFields.Count;i++)
      {
        // Get fields which can not be filtered
        if (((StepField)param.StepFields[i]).IsFilterNull())
        {
          reservedNullFilterFields.Add(param.StepFields[i]);
        }
        else
        {
          filterFields.Add(param.StepFields[i]);
        }
      } // for (int i

      AbstractDataset.Instance.GetForm(formName); /* In case form is dynamic */
      /* Get actual field names to process */
      StepField formFieldNameAndSize = null;
      // With two or more candidates, start01 selects the first candidate or the second. With
      // exactly one candidate, that one is used.
      if (reservedNullFilterFields.Count > 1)
      {
        if (sInfo.start01)
        {
          formFieldNameAndSize = (StepField)reservedNullFilterFields[0];
        }
        else
        {
          formFieldNameAndSize = (StepField)reservedNullFilterFields[1];
        }
      }
      else
      {
        formFieldNameAndSize = (StepField)reservedNullFilterFields[0];
      }
      ArrayList step_fields = new ArrayList();
      step_fields.Add(formFieldNameAndSize.Name);
      formFields = BaseDevice.GetFormFields(formName, step_fields);
      
      return true;
    }

    /// <summary>
    /// Returns true when the switch's EAS flag is false. Otherwise it logs the switch, and
    /// BuiltSwitchInfo gives that switch no SwitchInfo.
    /// </summary>
    private bool IsEASOff(BaseDevice aSwitch)
    {
      if (!((BaseSwitch)aSwitch).EAS_FEAT)
      {
        return true;
      }
      Log.Instance().LogEvent(this.m_stepRow, true, "The EAS feature in switch '{0}' is active, no update is necessary.", aSwitch.DeviceName);
        return false;
    }

    /// <summary>
    /// Returns the first entry whose name matches exactly, or null, which makes OnProcess skip the
    /// switch.
    /// </summary>
    private SwitchInfo FindSwitchInfo(string switchName, ArrayList switchInfos) 
    {
      SwitchInfo found = null;
      foreach (SwitchInfo sInfo in switchInfos)
      {
        if (sInfo.switchName == switchName)
        {
          found = sInfo;
          break;
        }
      }
      return found;
    }

    private ArrayList BuiltSwitchInfo(ArrayList parameters)
    {
      ArrayList switchInfos = new ArrayList();

      // BCMS/VDN parameters
      StepParameter param2 = (StepParameter)parameters[1];
      StepParameter param3 = (StepParameter)parameters[2];

      foreach (BaseDevice aSwitch in this.m_sourceSwitches) 
      {
        if (IsEASOff(aSwitch))
        {
          SwitchInfo sInfo = new SwitchInfo();
          sInfo.switchName = aSwitch.DeviceName;
          sInfo.callCenterRel = ((BaseSwitch)aSwitch).CallCenterRelease; 
          
          for (int i = 0; i < ACCESS_CODE_NUM; i++)
          {
            // Each access code comes from the field id of step field i of the third parameter, and
            // null or empty values are dropped.
            string ac = aSwitch.GetFieldFromForm(param3.FormName, Field.GetFid(((StepField)param3.StepFields[i]).Fid));
            if (ac != null && ac != String.Empty)
            {
              sInfo.accessCode.Add(ac);
            }
          }
          sInfo.huntGroupLen = BaseSwitch.HuntGroupLength(sInfo.callCenterRel);
          
          string select01 = aSwitch.GetFieldFromForm(param2.FormName, Field.GetFid(((StepField)param2.StepFields[0]).Fid));
          sInfo.start01 = (select01 == "y");

	        switchInfos.Add(sInfo);
        }
      } // foreach

      return switchInfos;
    }

    
	}
}

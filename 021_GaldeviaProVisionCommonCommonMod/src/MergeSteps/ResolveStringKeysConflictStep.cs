/*
 * Merges a form whose keys are strings across switches and renames keys that clash. Preprocess
 * reads the key range, loads the core-form switch's keys into m_usedList without checks and builds
 * the list of forms to update. ExecutePrevailingRule then resolves each other source switch's keys
 * against m_usedList. A clashing key gets a new name, and a key repeated with the same value is
 * marked for deletion. ProcessMapping applies the result: it clears the duplicates in the key
 * form, writes the new names into every update form and saves them.
 */
using System.Collections;
using System.Web.UI;   // Pair
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	[StepAction(BaseStep.Actions.ResolveStringKeysConflict)]
	public class ResolveStringKeysConflictStep : ResolveKeyConflictStep
	{
		#region Overriden methods

		protected override bool ExecutePrevailingRule(string formName)
		{
			ArrayList stepFields = m_stepParam.StepFields;
			StepField sField = (StepField)stepFields[0];

			for(int i = 0; i < m_sourceSwitches.Count; i++)
			{
				BaseDevice aSwitch = (BaseDevice)m_sourceSwitches[i];
				if(aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
				{
					continue; //the core form has already been processed, so skip it
				}
				// A null extraction skips the switch without a log entry, while an empty one is
				// logged.
				ArrayList list = aSwitch.ExtractFields(formName, stepFields);
				if(list == null)
				{
					continue;
				}
	
				if(list.Count == 0)
				{
					LogEvent("No records are present in form {0} in switch {1}.", formName, aSwitch.DeviceName);
					continue;
				}
				LogEvent("Processing form {0} of switch {1}.", formName, aSwitch.DeviceName);
	
				SortedList rearList = RearrangeList(list, stepFields, formName, aSwitch.DeviceName);
				SortedList mappingList = new SortedList();
	
				// An error from ResolveConflicts stops the step, and later switches are left
				// unmerged.
				if(!ResolveConflicts(rearList, mappingList, formName, aSwitch.DeviceName, true))
				{
					return false;
				}

				if(mappingList.Count > 0)
				{
					ProcessMapping(formName, mappingList, aSwitch);
				}
				else
				{
					LogEvent(Severity.Info, true, "There is no conflict in form {0} of switch {1}", formName, aSwitch.DeviceName);
				}
                m_report.AddEmptyLine();
            }
			return true;
		}

		protected override bool ProcessMapping(string formName, SortedList oldNewList, BaseDevice aSwitch)
		{
			for(int i = 0; i < m_updateForms.Count; i++)
			{
				Pair p = (Pair)m_updateForms[i];
				string normalForm = p.First.ToString();

				StepParameter param = (StepParameter)p.Second;
				StepField pairField = (StepField)param.StepFields[0];

				TableRecords records = BaseDevice.OpenForm(aSwitch.GetPath(normalForm));
				if(records != null)
				{
					// Duplicates are cleared only in the form being merged; referencing forms just
					// get their values renamed.
					if(formName == normalForm)
					{
						DeleteDupRecords(oldNewList, pairField, formName, aSwitch, records);
					}

					Form form = AbstractDataset.Instance.GetForm(normalForm);
					Field field = form.FindField(pairField.Name);
					UpdateFields(form, field, oldNewList, aSwitch, records);
					BaseDevice.SaveForm(records, aSwitch.GetPath(normalForm));
				}
			}
			return true;
		}

		protected virtual bool ResolveConflicts(SortedList list, SortedList mappingList, 
			string formName, string switchName, bool checkDup)
		{
			foreach(object obj in list.Keys)
			{
				// Values are the dot-joined non-key fields built by RearrangeList.
				string val = (string)list[obj];

				// Keys are stored uppercased, so "Abc" and "ABC" clash.
				string key = ((string)obj).ToUpper(); 
				if(!checkDup)
				{
					// For the core form, we just add them to the list
					// we don't care about duplicatred keys, because we assume there are no conflict keys.
					// We need to worry about the keys if it is a core form because we need to care about
					// auto numbering
					m_usedList.Add(key, val);
					// Core keys still advance m_index, so they take up capacity that later
					// switches cannot use.
					m_index++;
					continue;
				}
				//check whether the key has been used
				bool foundDup = false;
				IDictionaryEnumerator enumerator = m_usedList.GetEnumerator();
				while(enumerator.MoveNext())
				{
					// If the key and value pair is already there, do I care? 
					if((enumerator.Key.ToString() == key) && (enumerator.Value.ToString() == val))
					{
						// A null mapping marks a record that repeats both key and value;
						// DeleteDupRecords clears it, and UpdateField leaves its value alone.
						mappingList.Add(obj, null);
						foundDup = true;
						break;
					}

					// We can't allow two preceding IP dial plans to map to the same value.
					if((val != string.Empty)&&(val == enumerator.Value.ToString()))
					{
						// Target versions at "6.0" or later (string comparison) only warn about
						// shared values in node-names ip; other forms fail the step.
						if((m_targetSwitch.DeviceVersion.CompareTo("6.0") >= 0)&&
							m_stepParam.FormName == "node-names ip")
						{
							// Don't actionable dup
							LogEvent(Severity.Warning, "There is a duplicated value {0} in Form {1} in switch {2}!", val, formName, switchName);
						}
						else
						{
							LogEvent(Severity.Error, "There is a duplicated value {0} in Form {1} in switch {2}!", val, formName, switchName);                           
							return false;
						}
					}
				}

				if(!foundDup)
				{
					if(m_usedList.Contains(key))
					{
						// We got a conflict, need to generate a new key
						string newKey = GetNewKey(obj.ToString());
						// GetNewKey is called again on its own result until the uppercased name is
						// free.
						while(m_usedList.Contains(newKey.ToUpper()))
						{
							newKey = GetNewKey(newKey);
						}
						mappingList.Add(obj, newKey);
						m_usedList.Add(newKey.ToUpper(), val);
					}
					else
					{
						m_usedList.Add(key, val);
					}
					
					// CheckMax runs after the key is added and before m_index grows; with MinKey 1
					// and MaxKey 3 the third new key throws.
					CheckMax();
					m_index++;
				}
			}
			return true;
		}

		override protected bool Preprocess(ArrayList parameters)
		{
			// Set the capacity and index
			string formName = m_stepParam.FormName;
			Form form = AbstractDataset.Instance.GetForm(formName);
			// Both bounds are parsed with int.Parse, so the form's MinKey and MaxKey must be
			// numeric.
			m_index = int.Parse(form.MinKey);
			m_max  = int.Parse(form.MaxKey);

			// Always start with the core form switch if there is one
			MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);
			m_coreFormSwitch = FindSwitchWithCoreForm(mergeRule);	
			// The core form runs first so that its keys are reserved before any other switch's
			// keys are checked.
			if(!ProcessCoreForm(formName, m_stepParam.StepFields))
			{
				return false;
			}

			// get the forms that need to be updated
			BuildUpdateForms(parameters);
			return true;
		}

		virtual protected bool ProcessCoreForm(string formName, ArrayList stepFields)
		{
			if(m_coreFormSwitch != null)
			{
				ArrayList list = m_coreFormSwitch.ExtractFields(formName, stepFields);
				// A null extraction counts as success and leaves m_usedList empty.
				if(list == null)
				{
					//A very specific usage, for example, the groups form in R11
					return true;
				}

				if(list.Count == 0)
				{
					LogEvent(Severity.Warning, "No records are present in form {0} in switch {1}.", formName, m_coreFormSwitch.DeviceName);
					return true;
				}
				
					
				SortedList normalList = RearrangeList(list, stepFields, formName, m_coreFormSwitch.DeviceName);
				if(normalList == null)
				{
					return false;
				}
				return ResolveConflicts(normalList, null, formName, m_coreFormSwitch.DeviceName, false);
			}
			return true;
		}

		/// <summary>
		/// The list is flat with one Pair per field per record; with fields name, ip and port, six
		/// pairs give two entries, each name mapped to "ip.port".
		/// </summary>
		protected SortedList RearrangeList(ArrayList list, ArrayList stepFields, string formName, string switchName)
		{
			int fieldCount = stepFields.Count;
			// A count that is not a multiple of the field count returns null.
			if(list.Count%fieldCount > 0)
			{
				LogEvent(Severity.Error, true, "List can not be converted", new object[] {});
				return null;
			}
			SortedList normalList = new SortedList();
			
			for(int i = 0; i < list.Count;)
			{
				Pair p = (Pair)list[i++];
				string key = p.Second.ToString();
				string Value = "";
				for(int j = 0; j < fieldCount-1;j++)
				{
					p = (Pair)list[i++];
					Value += (Value == string.Empty) ? p.Second.ToString() : "." + p.Second.ToString();
				}
				if(Value == string.Empty)
				{
					LogEvent(Severity.Warning, "Key value {0} in form {1} of switch {2}, has not got associated value!", key, formName, switchName);
				}
				// SortedList.Add throws if the same key appears twice in one extraction.
				normalList.Add(key, Value);
			}
			return normalList;
		}

		/// <summary>
		/// Worked case: "A" becomes "A1"; if that is used, "A12", then "A123", so each retry
		/// appends the next offset.
		/// </summary>
		protected string GetNewKey(string key)
		{
			// We add a number to the original key to avoid conflict
			// we need to guarantee that the value are different. Namely, we can't add 1 23 three times to get three different values
			int offset = 1;
			string newkey = key + offset;
			while(m_usedList.Contains(newkey))
			{
				offset++;
				newkey += offset;
			}
			return newkey;
		}

		protected void UpdateFields(Form form, Field field, SortedList oldNewList, BaseDevice aSwitch, TableRecords records)
		{
			foreach(TableRecord record in records)
			{
				if(field.IsFieldArraySizeNull())
				{
					int fid = Field.GetFid(field.Fid);
					string rval = record.Get(fid); 
					UpdateField(fid, rval, oldNewList, field.Name, form.Name, aSwitch, record);
				}
				else
				{
					// Array fields are updated element by element; base 1 and size 4 touch fid+1,
					// fid+2 and fid+3.
					int iEnd = field.FieldArraySize; int iStart = field.FieldArrayIndexBase;
					for(int j = iStart; j < iEnd; j++)
					{
						int fid = Field.GetFid(field.Fid) + j;
						string rval = record.Get(fid); 

						UpdateField(fid, rval, oldNewList, field.Name, form.Name, aSwitch, record);
					}
				}
			}
		}

		protected void ReportAndLog(string fieldName, string formName, string switchName, string logMessage)
		{
			LogEvent(Severity.Info, false, logMessage, new object[] {});
            m_report.AddMergeReportRow(switchName, formName, fieldName, logMessage);
        }
		#endregion

		#region Private methods

		private void UpdateField(int fid, string val, SortedList oldNewList, string fieldName, string formName, BaseDevice aSwitch, TableRecord record)
		{
			bool toBeGenerated = false;
			foreach(string key in oldNewList.Keys)
			{
				// The match is exact and case-sensitive against the original key, and only the
				// first match is applied.
				if((key == val)&&(oldNewList[key] != null))
				{
					string mapVal = (string)oldNewList[key];
					record.Set(fid, mapVal);
					if(!toBeGenerated)
					{
						toBeGenerated = true;
						// The record is marked as not generated once, even if several of its
						// fields change.
						BaseDevice.SetGenerated(record, false);
					}

					string deviceName = "switch";
					// Form names containing "cms" are reported as cms, all others as switch.
					if(formName.Contains("cms"))
					{
						deviceName = "cms";
					}
					string s = string.Format("Replaced field value {0} with {1} in form {2} of {3} {4}", 
						val, mapVal, formName, deviceName, aSwitch.DeviceName);
					ReportAndLog(fieldName, formName, aSwitch.DeviceName, s);
					break;
				}
			}
		}

		private void CheckMax()
		{
			// Only equality is tested, so CheckMax fires when m_index lands exactly on m_max.
			if(m_index == m_max)
			{
				LogEvent(Severity.Error, true, "Form {0} merge failed because there is insufficient capacity for the number of entries needing merging!", m_stepParam.FormName);
				throw(new System.Exception("Insufficient capacity."));
			}
		}

		private void DeleteDupRecords(SortedList oldNewList, StepField stepField, string formName, BaseDevice aSwitch, TableRecords records)
		{
			int fid = Field.GetFid(stepField.Fid);
	
			foreach(TableRecord record in records)
			{
				string val = record.Get(fid);
                foreach(string key in oldNewList.Keys)
				{
					if((val == key)&&(oldNewList[key] == null))
					{
						// Clear empties the record in place, and the caller saves the form
						// afterwards.
						record.Clear();

						string s = string.Format("record with key {0} in form {1} of switch {2} is deleted due to duplication.", key, formName, aSwitch.DeviceName);
						ReportAndLog("", formName, aSwitch.DeviceName, s);
						break;
					}
				}
			}
		}
		#endregion
	}
}

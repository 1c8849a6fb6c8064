/*
 * Renumbers key values that collide across the source switches being merged. Preprocess first
 * fixes the form's key range, records every key held by the core switch in m_usedList, and builds
 * the list of dependent forms to update. When the form's merge rule is CorePrevailing or
 * CandidatePrevailing, OnProcess reads each other switch's keys and counts them against the
 * capacity. It checks them against m_usedList, gives each conflicting key the next free number,
 * and applies that old-to-new map to every update form on the switch. m_usedList, m_index and
 * m_numRecords carry over from switch to switch, so the order of m_sourceSwitches decides which
 * switch keeps a contested key.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web.UI;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	[StepAction(BaseStep.Actions.ResolveKeyConflict)]
	public class ResolveKeyConflictStep : MergeStep
	{
		/// <summary>
		/// Highest key value allowed for the form, set by BuildMergeRules; it also bounds the
		/// replacement keys checked in ValidateRange.
		/// </summary>
		protected int    m_max;
		/// <summary>
		/// Next candidate replacement key; it starts at the form's MinKey and only moves upward, so
		/// a number handed out for one switch is not offered again to another.
		/// </summary>
		protected int    m_index;
		/// <summary>
		/// Every key seen so far, stored as a string with a null value; keys match only as exact
		/// strings, so "07" and "7" count as different keys.
		/// </summary>
		protected SortedList m_usedList = new SortedList();

		/// <summary>
		/// Running record count over the core switch and every switch processed so far, compared
		/// with m_max in CheckMax.
		/// </summary>
		private  int m_numRecords;

		/// <summary>
		/// When true, ExecutePrevailingRule ends by calling MergeRecords after all switches are
		/// renumbered; here it is false, so no records are merged by this step.
		/// </summary>
		protected virtual bool MergeRecordsNow
		{
			get { return false; }
		}

		/// <summary>
		/// Word used in the conflict and mapping log messages.
		/// </summary>
		protected virtual string FieldName
		{
			get { return "key"; }
		}

		protected override bool OnRun()
		{
			ArrayList stepParams = m_stepRow.StepParameters;
			if (stepParams == null || stepParams.Count < 1)
			{
				LogEvent(Severity.Error, true, 
					"This step requires at least 1 form parameter!");
				return false;
			}

			CheckFormsInUse(stepParams);
			
			//maintain consistency
			m_stepParam = (StepParameter)stepParams[0];
			
			//All the forms that follows after the first form are forms that need to be updated.
			//When the source switch contains conflicting fields with core switch, the values are replaced.
			//The first step field in the step parameter should be one of key fields.

			//there should be at least one step field in this step parameter.
			if ((StepField)m_stepParam.StepFields[0] == null)
			{
				Log.Instance().LogEvent(true, "The first step field is not specified.");
				return false;
			}

			//Add merge report
			AddMergeReport();

			// Preprocess must run before OnProcess: it sets m_max, m_index, the core keys in
			// m_usedList and m_updateForms, which the conflict search and the form updates depend
			// on.
			if (Preprocess(stepParams) == false)
				return false;

			OnProgressEvent(0, "Processing form {0}...", m_stepParam.FormName);
			return OnProcess();
		}

		protected override bool OnProcess()
		{
			bool bStatus = true;
			string currentFormName = m_stepParam.FormName;
			MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(currentFormName);

			// Normally already set by Preprocess; looked up here as well when it is still null.
			if (m_coreFormSwitch == null)
			{
				m_coreFormSwitch = FindSwitchWithCoreForm(mergeRule);
			}
			
			//if there is a rule for this form check the rule
			if (mergeRule != null)
			{
				// Any other rule, or no rule at all, leaves every key unchanged and bStatus stays
				// true.
				if (mergeRule.SelectedRule == "CorePrevailing"
					|| mergeRule.SelectedRule == "CandidatePrevailing")
				{
					//go through rest of switches and compare this form to core
					bStatus = ExecutePrevailingRule(currentFormName);		
				}
			}

			//copy the old new mapping table
			if (m_stepParam.IsOutputNull() == false && m_coreFormSwitch != null)
			{
				// Writes the keys gathered in m_usedList to the output mapping table; this runs
				// whether or not a prevailing rule applied.
				m_coreFormSwitch.DoPopulateMappingTable(m_stepParam.Output, m_usedList, 
					true, false);
			}

			return bStatus;
		}

		protected override bool ExecutePrevailingRule(string formName)
		{
			StepField sField = (StepField)m_stepParam.StepFields[0];
			// check all other switches
			// find key conflicts

			bool bStatus = true;

			for (int i=0;i<m_sourceSwitches.Count;i++)
			{
				BaseDevice aDevice = (BaseDevice)m_sourceSwitches[i];
				// skip us, since we cannot conflict with ourselves
				if (m_coreFormSwitch != null && aDevice.DeviceName == m_coreFormSwitch.DeviceName)
					continue;

				SortedList keys = null;
				try
				{
					// A failure to read the field aborts the whole step, while an empty form (null
					// result) is only logged and skipped.
					keys = RetrieveSingleField(formName, sField, aDevice);
				}
				catch
				{
					return false;
				}

				if (keys == null)
				{
					LogEvent("No records are present in form {0} in switch {1}.", formName, aDevice.DeviceName);
					continue;
				}

				// All keys of this switch are counted, not just new ones: with 40 core records, 30
				// records here and m_max 64, the total of 70 fails even if every one of the 30
				// keys conflicts.
				if (CheckMax(keys.Count) == false)
				{
					LogEvent(Severity.Error, true, String.Format("The capacity of the form {0} has been exceeded. The max key value is {1}.", 
						formName, m_max));

					return false;
				}
			
				// FindConflicts also registers this switch's non-conflicting keys in m_usedList,
				// so later switches conflict with them too.
				ArrayList conflictKeys = FindConflicts(keys);

				if (conflictKeys.Count > 0)
				{
					if (conflictKeys.Count == 1)
					{
						LogEvent(Severity.Info, false,
							"Form {0} of switch {1} contains {2} {3} conflicting with the {4} in another switch.",
							formName, aDevice.DeviceName, FieldName, conflictKeys[0].ToString(), FieldName);
					}
					else
					{
						StringBuilder keysFound = new StringBuilder();
						for (int j=0;j<conflictKeys.Count;j++)
						{
							keysFound.Append(conflictKeys[j].ToString());
							keysFound.Append(" ");
						}
						LogEvent(Severity.Info, false,
							"Form {0} of switch {1} contains {2}s {3} conflicting with {4}s in the other form.",
							formName, aDevice.DeviceName, FieldName, keysFound.ToString(), FieldName);
					}

					SortedList oldNewList = new SortedList();
					// If the conflicts cannot all be renumbered within m_max, the step stops
					// before any form on this switch is changed.
					if (BuildOldNewList(conflictKeys, oldNewList))
					{
						if (ProcessMapping(formName, oldNewList, aDevice) == false)
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					LogEvent(Severity.Info, true, "All keys in Form {0} of switch {1} are unique", 
						formName, aDevice.DeviceName);
				}
			} //end for each switch
			bStatus = this.MergeRecordsNow ? MergeRecords(formName) : true;

			return bStatus;
		}

		protected virtual SortedList RetrieveSingleField(string formName, StepField sField, BaseDevice aSwitch)
		{
			return aSwitch.ExtractSingleField(formName, sField.Fid);
		}

		protected virtual bool CheckMax(int numAdd)
		{
			m_numRecords += numAdd;

			if (m_numRecords > m_max)
				return false;

			return true;
		}

		protected virtual bool ProcessMapping(string formName, SortedList oldNewList, BaseDevice aSwitch)
		{
			bool bStatus = true;

			//updater the forms
			for (int k=0; k < m_updateForms.Count; k++)
			{
				Pair pair = (Pair)m_updateForms[k];
				// The &= keeps updating the remaining forms after one fails; the result is false
				// if any update failed.
				bStatus &= ReplaceOldValuesWithFilter(pair, oldNewList, aSwitch);
			}

			return bStatus;
		}

		protected virtual ArrayList FindConflicts(SortedList list)
		{
			ArrayList conflictList = new ArrayList();
			// A key already in m_usedList is reported as a conflict; any other key is added so
			// later lists see it.
			foreach (string key in list.Keys)
			{
				if (m_usedList.Contains(key))
				{
					conflictList.Add(key);
				}
				else
				{
                    //add new keys to used list
                    m_usedList.Add(key, null);
				}
			}

			return conflictList;
		}

		protected virtual bool BuildOldNewList(ArrayList invalidList, SortedList oldNewList)
		{
			for (int h=0; h<invalidList.Count;)
			{
				// With m_usedList {"1","2","5"}, m_index 1 and one conflict "2", the loop skips 1
				// and 2, maps "2" to "3", registers "3" and leaves m_index at 4.
				while (m_usedList.Contains(m_index.ToString()))
					m_index++;

				if (ValidateRange(m_index) == false)
				{
					LogEvent(Severity.Error, true, "There are not enough resources for merge");
					// Returns with oldNewList only partly filled; the caller then stops without
					// calling ProcessMapping.
					return false;
				}

				oldNewList.Add(invalidList[h], m_index.ToString());
				LogEvent(Severity.Info, false, "Map {0} {1} to {2}", 
					FieldName, invalidList[h], m_index.ToString());
				
				// Registering the new key keeps later conflicts and later switches from receiving
				// the same number.
				m_usedList.Add(m_index.ToString(), null);

				m_index++;
				h++;
			}

			return true;
		}

		protected virtual bool Preprocess(ArrayList parameters)
		{
			string currentFormName = m_stepParam.FormName;
			MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(currentFormName);

			//Find the switches that contain core forms
			m_coreFormSwitch = FindSwitchWithCoreForm(mergeRule);
			
			//Find out the minimal key and maximal key for those forms
			BuildMergeRules(m_stepParam);

			// Core keys enter m_usedList first, and ExecutePrevailingRule skips the core switch,
			// so the core keeps its keys and only the other switches are renumbered.
			if (ProcessCoreForm(currentFormName) == false)
			{
				return false;
			}
			BuildUpdateForms(parameters);
			
			return true;
		}

		/// <summary>
		/// This function is overridden to buildUpdateForms list(Pair : formName & Stepparam)
		/// </summary>
		protected override void BuildUpdateForms(ArrayList parameters)
		{
			m_stepParam = (StepParameter)parameters[0];
			for ( int i = 0 ; i < parameters.Count ; i++ )
			{
				// The first parameter, the conflict form itself, is updated like the others unless
				// that form is "cos", in which case it is left out.
				if ( i == 0 && m_stepParam.FormName == "cos" )
					continue;

				StepParameter stepParam = (StepParameter)parameters[i];
				m_updateForms.Add( new Pair( stepParam.FormName, stepParam ) );
			}
		}

		protected virtual bool ValidateRange(int index)
		{
			// Inclusive bound: an index equal to m_max is still accepted.
			return (index <= m_max);
		}

		protected virtual bool ProcessCoreForm(string formName)
		{
			if (m_coreFormSwitch != null)
			{
				SortedList keys = null;
				try
				{
					keys = RetrieveSingleField(formName,
						(StepField)m_stepParam.StepFields[0], m_coreFormSwitch);
				}
				catch
				{
					return false;
				}

				if (keys != null)
				{
					// Seeds the record count with the core form's size; the conflicts
					// FindConflicts returns here are ignored, the call only fills m_usedList.
					m_numRecords = keys.Count;
					FindConflicts(keys);
				}
			}
			return true;
		} 

		/// <summary>
		/// get min and max key values for each form.
		/// </summary>
		protected virtual bool BuildMergeRules(StepParameter stepParam)
		{
			Form form = AbstractDataset.Instance.GetForm(stepParam.FormName);
			// int.Parse throws if MinKey is not a number.
			m_index = int.Parse(form.MinKey);
            if ((stepParam.FormName == "vector" || 
                  stepParam.FormName == "intercom-group" ||
                  stepParam.FormName == "hunt-group" ||
                  stepParam.FormName == "vrt" ||
                  stepParam.FormName == "service-hours-table" ||
                  stepParam.FormName == "holiday-table" ||
                  stepParam.FormName == "policy-routing-table" ||
                  stepParam.FormName == "coverage path" ||
                  stepParam.FormName == "coverage answer-group" ||
                  stepParam.FormName == "trunk-group" || 
                  stepParam.FormName == "route-pattern" || 
                  stepParam.FormName == "tenant"))
            {
                // For these forms the limit comes from the target switch's form capacity instead
                // of the form's MaxKey.
                m_max = ((BaseSwitch)m_targetSwitch).GetFormCapacity(stepParam.FormName);
            }
            else
            {
                m_max = int.Parse(form.MaxKey);
            }

            return true;
		}

		protected virtual bool ReplaceOldValuesWithFilter(Pair pair, 
			SortedList oldNewList, BaseDevice aSwitch)
		{
			StepParameter sp = (StepParameter)pair.Second;
			ArrayList stepFields = sp.StepFields;

			if (sp.IsInputNull() == false)
			{
				if (stepFields == null || stepFields.Count == 0)
				{
					LogEvent(Severity.Error, true, "Mapping field name is undefined for form {0}",
						pair.First.ToString());
					return false;
				}

				// The input table is found by the Input name followed by the device name, one
				// table per switch.
				string s = sp.Input + aSwitch.DeviceName;
				int dataTableIndex =
					AbstractDataset.Instance.Dataset.Tables.IndexOf(s);
				if (dataTableIndex != -1)
				{
					DataTable dt = AbstractDataset.Instance.Dataset.Tables[dataTableIndex];

					//put frequently used field names into the list
					//which helps switches like CM5 get formMode during device
					//memory access.
					StepField key1 = null;
					StepField key2 = null;
					ArrayList filterList = new ArrayList();
					// Fields with a filter go into filterList; of the rest, the last one with a
					// value becomes key1 and the last one without becomes key2.
					foreach (StepField sField in stepFields)
					{
						if (sField.IsFilterNull() == false)
							filterList.Add(sField);
						else if (sField.IsValueNull() == false)
							key1 = sField;
						else
							key2 = sField;
					}

					return aSwitch.ReplaceOldValues(sp.FormName, filterList, key1, key2, oldNewList, false, m_report, dt);
				}
				else
				{
					LogEvent(Severity.Warning, true, "Missing table in project dataset - form {0} will not be updated.",
						sp.FormName);
					// A missing table is only a warning and does not fail the step.
					return true;
				}
			}
			else
			{
				ArrayList stepField1 = new ArrayList();
				//split the list into two lists:
				ArrayList stepField2 = new ArrayList();
				// Without an input table, fields lacking a filter mode are the key fields and the
				// rest are filter fields; at least one key field is required.
				for (int i=0; i<stepFields.Count; i++)
				{
					StepField stepField = (StepField)stepFields[i];
					//the first part that has key fields
					if (stepField.IsFilterModeNull())
						stepField1.Add(stepField);	
					else
					//the second part is the filter part
						stepField2.Add(stepField);
				}
				//validate the first part.
				if (stepField1 == null || stepField1.Count == 0)
				{
					LogEvent(Severity.Error, true, "Mapping field name is undefined for form {0}",
						sp.FormName);
					return false;
				}

				return aSwitch.ReplaceOldValues(sp.FormName, stepField1, stepField2, oldNewList, false, m_report);
			}
		}

		
	}
}

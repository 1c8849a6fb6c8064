/*
 * Checks one form's records across the source devices for duplicate keys before a merge, measured
 * against keys already held by the prevailing (core) device. ExecutePrevailingRule first fills
 * m_accumlist with the core device's keys through ProcessCoreForm. It then loads the mapping
 * workbook once and opens the form on every other source device. Each record passes through
 * ProcessRecord to ValidateRecord, which compares its key with m_accumlist. Duplicates, and keys
 * that are absent from the mapping workbook, are logged and added as report rows. New keys are
 * appended, so later records and later devices are checked against them as well. CheckValueInExcel
 * translates a key through the workbook sheet that fits the form name.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Second_Layer = Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Web.UI;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>   
	/// CheckForDuplicateRecords
	/// </summary>   
	[StepAction(BaseStep.Actions.CMSCheckForDuplicateRecords)] 
	public class CMSCheckForDuplicateRecordsStep : MergeRecordsStep
	{
		private const int CMS_TENANT_R_FID = 2162432;
		private const int CMS_TENANT_W_FID = 2227968;

		/// <summary>
		/// Keys seen so far, shared by ProcessCoreForm, ValidateRecord and CanAdd. The element type
		/// depends on how many step fields there are: String for one, Pair for two, Triplet for
		/// three. The casts in ValidateRecord and CanAdd rely on this.
		/// </summary>
		protected ArrayList m_accumlist;

		protected override bool ExecutePrevailingRule(string formName)
		{
			ArrayList inputStepFields = m_stepParam.StepFields;

			ArrayList fieldList = BuildStepFieldNames(inputStepFields);

			Form form = Second_Layer.AbstractDataset.Instance.GetForm(formName);

			// This must run before the device loop, because it replaces m_accumlist with the core
			// device's keys, and records from the other devices are compared against those.
			ProcessCoreForm(formName, fieldList, inputStepFields);



			ArrayList fields = BaseDevice.GetFormFields(formName, fieldList);
			// The workbook is read only while MappingExcelData is empty, so later steps reuse it.
			// If the workbook has no "Agent Groups" sheet, TryGetValue leaves agentGrp null, and
			// ValidateRecord then treats every agent group member as unmatched.
			if (MappingExcelData.Count == 0)
			{
				LoadMappingExcel mappingdata = new LoadMappingExcel(m_CMSMappingExcelFile);
				MappingExcelData = mappingdata.GetExcel();
				MappingExcelData.TryGetValue("Agent Groups", out agentGrp);
			}

			for (int i = 0; i < m_sourceSwitches.Count; ++i)
			{
               
				BaseDevice sw = (BaseDevice)m_sourceSwitches[i];

				// The core device is skipped because its keys are already in m_accumlist; reading
				// it here would compare its records against its own keys.
				if (sw.DeviceName == m_coreFormSwitch.DeviceName)
				{
					continue;
				}

			

				TableRecords records = BaseDevice.OpenForm(sw.GetPath(formName));

				if (records == null || records.Count == 0) //! Note that if the current record is empty we are not marking it as a failed state.
					continue;

				foreach (TableRecord record in records)
				{
					// A false result stops the whole step. ValidateRecord returns false only when
					// the field count is not one, two or three, so duplicates are reported but
					// never fail the step.
					if (!ProcessRecord(record, fields, form, sw))
						return false;
				}



				// A blank line separates each device's report rows.
				m_report.AddEmptyLine();
			}

			return true;
		}

		protected virtual void ProcessCoreForm(string formName, ArrayList fieldNames, ArrayList stepFields)
		{
			// ExtractFields yields a flat list of Pairs whose Second holds a field value;
			// RearrangeLists regroups these into keys.
			m_accumlist = m_coreFormSwitch.ExtractFields(formName, stepFields);
			if (m_accumlist == null || m_accumlist.Count == 0)
			{
				// A missing or empty core form is only a warning. The list restarts empty, so each
				// source record is checked only against records accepted earlier in this run.
				LogEvent(Severity.Warning, true, "Prevailing form '{0}' does not exist or is empty",
					m_coreFormSwitch.GetRelativePath(formName));
				m_accumlist = new ArrayList();
				return;
			}


			// For example, with three field names, six extracted Pairs become two Triplets made
			// from their Second values.
			m_accumlist = RearrangeLists(m_accumlist, fieldNames);


		}



		protected virtual bool ProcessRecord(TableRecord record, ArrayList fields,
			Form form, BaseDevice aSwitch)
		{
			return ValidateRecord(record, fields, form.Name, aSwitch);
		}

		protected virtual bool ValidateRecord(TableRecord record, ArrayList fields, String formName, BaseDevice aSwitch)
		{
			BaseDevice.SetGenerated(record, false);
			bool isDuplicate = false;
			bool isExcelDataMatch = true;

			// With a single key field, the record's value is appended as a plain String unless
			// CanAdd finds it empty or already present.
			if (fields.Count == 1)
			{
				if (CanAdd(record.Get(Field.GetFid(((Field)fields[0]).Fid)), formName, aSwitch.DeviceName))
				{
					m_accumlist.Add(record.Get(Field.GetFid(((Field)fields[0]).Fid)));
				}


			}
			else
			{

				// keyValue1 is the record's own ACD value. Keys are stored under the target ACD
				// number, so stored keys are compared as if they had already moved to the target.
				string keyValue1 = record.Get(Field.GetFid(((Field)fields[0]).Fid));
				string keyValue2 = m_targetACDNumber; //Acd Id

				if (fields.Count == 3)
				{
					string keyValue3, keyValue4;
					keyValue3 = record.Get(Field.GetFid(((Field)fields[1]).Fid)); //Login ID
					keyValue4 = record.Get(Field.GetFid(((Field)fields[2]).Fid)); //Split/Skill Number / Agent ID
					if (formName.Equals("cms agent group members"))
					{
						string dummy = "";
						// For agent group members, the group name must be a key of agentGrp, and
						// the agent ID must be found through the "Login IDs" sheet in
						// CheckValueInExcel; otherwise the record is reported and left out.
						if (agentGrp == null || !agentGrp.ContainsKey(keyValue3) || !CheckValueInExcel(keyValue4, formName, aSwitch.DeviceName, out dummy))
						{
							isExcelDataMatch = false;
							string message = String.Format("Record with key: {0} {1} {2} in form '{3}' of {4} is not part of merge process as either Agent Group Name {1} or Agent ID {2} not found in selected mapping excel",
								keyValue1, keyValue3, keyValue4, formName, aSwitch.DeviceName);
							Log.Instance().LogEvent(Severity.Info, true, message);
							string[] row = new string[] { message };
							m_report.AddRow(row);
						}
					}

					if (isExcelDataMatch)
					{
						// Only records whose ACD matches the source ACD number or name are checked
						// and added. Records from any other ACD are ignored without a report row.
						if (keyValue1 == MergeStep.m_sourceACDNumber || keyValue1 == MergeStep.m_sourceACDName)
						{
							for (int i = 0; i < m_accumlist.Count; i++)
							{
								Triplet triplet = ((Triplet)m_accumlist[i]);
								// Stored keys may carry the target ACD as a number or as a name,
								// so both are accepted.
								if (triplet.First.ToString() == keyValue2 || triplet.First.ToString() == MergeStep.m_targetACDName)
								{
									// Example: if the core holds (target, "G1", "1001") and the
									// source record is (sourceACD, "G1", "1001"), the record is
									// reported as a duplicate and is not added.
									if (triplet.Second.ToString() == keyValue3 && triplet.Third.ToString() == keyValue4)
									{
										isDuplicate = true;
										string message = String.Format("Record with key: {0} {1} {2} in form '{3}' of  {4} has duplicate keys.",
											keyValue1, keyValue3, keyValue4, formName, aSwitch.DeviceName);
										Log.Instance().LogEvent(Severity.Warning, true, message);
										string[] row = new string[] { message };
										m_report.AddRow(row);
										break;
									}
								}
							}

							if (!isDuplicate)
							{
								m_accumlist.Add(new Triplet(keyValue2, keyValue3, keyValue4));
							}
						}
					}
				}
				else if (fields.Count == 2)
				{
					string keyValue3;
					keyValue3 = record.Get(Field.GetFid(((Field)fields[1]).Fid));
					string updatedKeyValue2 = "";
					// For "cms users", the second value is used unchanged and no ACD filter
					// applies. The test at 203 also flags a stored Pair with the same user value
					// under any ACD.
					if (formName.Equals("cms users"))
					{
						updatedKeyValue2 = keyValue3;
						isExcelDataMatch = true;
					}
					else if (keyValue1 == MergeStep.m_sourceACDNumber || keyValue1 == MergeStep.m_sourceACDName)
					{
						// For other two-field forms, the value is mapped to its new value through
						// the workbook, and that new value is the one compared and stored.
						// Example: with a mapping of "5" to "105", source key "5" duplicates a
						// core Pair (target, "105").
						isExcelDataMatch = CheckValueInExcel(keyValue3, formName, aSwitch.DeviceName, out updatedKeyValue2);
						if (!isExcelDataMatch)
						{
							string message = String.Format("Record with key: {0} {1} in form '{2}' of {3} is not part of merge process  as old/new value not found in selected excel file.",
								keyValue1, keyValue3, formName, aSwitch.DeviceName);
							Log.Instance().LogEvent(Severity.Warning, true, message);
							string[] row = new string[] { message };
							m_report.AddRow(row);
						}
					}
					else
						isExcelDataMatch = false;

					if (isExcelDataMatch)
					{
						for (int i = 0; i < m_accumlist.Count; i++)
						{
                          
							Pair pair = ((Pair)m_accumlist[i]);


							if (((pair.First.ToString() == keyValue2 ||
						    pair.First.ToString() == MergeStep.m_targetACDName) &&
							pair.Second.ToString() == updatedKeyValue2) || (formName.Equals("cms users") && pair.Second.ToString() == keyValue3))
							{
								isDuplicate = true;
								string message = String.Format("Record with key: {0} {1} in form '{2}' of {3} has duplicate keys (considering the new value from selected mapping file whenever required).",
									keyValue1, keyValue3, formName, aSwitch.DeviceName);
								Log.Instance().LogEvent(Severity.Warning, true, message);
								string[] row = new string[] { message };
								m_report.AddRow(row);
								break;
							}
						}
						if (!isDuplicate)
						{

							m_accumlist.Add(new Pair(keyValue2, updatedKeyValue2));
						}
					}
				}
				else
				{
					// This is the only path in ValidateRecord that returns false.
					LogEvent(Severity.Error, true, "Number of step fields are incorrect");
					return false;
				}
			}
			return true;
		}

        /// <summary>
        /// Rejects a null or empty key silently. Otherwise it scans every stored String, so the
        /// cost grows with the list. A match is logged and reported and returns false.
        /// </summary>
        protected virtual bool CanAdd(String key, String formName, String switchName)
		{
			if (key == null || key == String.Empty)
				return false;
			foreach (String item in m_accumlist)
			{
				if (item == key)
				{
					String message = String.Format("Record with key: {0} in form '{1}' of {2} has duplicate keys.", key, formName, switchName);
					LogEvent(Severity.Info, true, message);
					string[] row = new string[] { message };
					m_report.AddRow(row);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// updatedKey starts as the key itself. "cms users" and "cms acd access" always accept a
		/// non-empty key unchanged. For "cms agent groups", a key found among agentGrp's keys is
		/// kept as is. Otherwise the sheet loop below is tried.
		/// </summary>
		protected virtual bool CheckValueInExcel(String key, String formName, String switchName, out string updatedKey)
		{
			if (key == null || key == String.Empty)
			{
				updatedKey = "";
				return false;
			}

			updatedKey = key;

			if (formName.Equals("cms users") || formName.Equals("cms acd access"))
			{
				return true;
			}
			if(formName.Equals("cms agent groups"))
            {
				foreach (KeyValuePair<string, string> i in agentGrp)
				{
					if (i.Key == key)
					{
						updatedKey = i.Key;
						return true;
					}
				}
			}

			// The first sheet whose name fits the form and which contains the key decides the
			// result, and the key is replaced by the sheet's new value. If no sheet matches, the
			// result is false, and updatedKey keeps the original key.
			foreach (KeyValuePair<string, Dictionary<string, string>> data in MergeStep.MappingExcelData)
			{
				String type = data.Key;
				if ((type.Equals("Login IDs") && formName.Equals("cms agent trace")) || (type.Equals("Login IDs") && formName.Equals("cms agent group members")))
				{
					Dictionary<string, string> excelData = new Dictionary<string, string>();
					excelData = data.Value;
					foreach (KeyValuePair<string, string> i in excelData)
					{

						if (i.Key == key)
						{
							updatedKey = i.Value;
							return true;
						}
					}
				}
				else if (type.Equals("Splits") && (formName.Equals("cms split-skill call profiles") || formName.Equals("cms split-skill exceptions") || formName.Equals("cms agent exceptions")))
				{
					Dictionary<string, string> excelData = new Dictionary<string, string>();
					excelData = data.Value;
					foreach (KeyValuePair<string, string> i in excelData)
					{

						if (i.Key == key)
						{
							updatedKey = i.Value;
							return true;
						}
					}
				}
				else if (type.Equals("Trunk Groups") && (formName.Equals("cms trunk group exceptions")))
				{
					Dictionary<string, string> excelData = new Dictionary<string, string>();
					excelData = data.Value;
					foreach (KeyValuePair<string, string> i in excelData)
					{
						if (i.Key == key)
						{
							updatedKey = i.Value;
							return true;
						}
					}
				}
				else if (type.Equals("Vectors") && formName.Equals("cms vector exceptions"))
				{
					Dictionary<string, string> excelData = new Dictionary<string, string>();
					excelData = data.Value;
					foreach (KeyValuePair<string, string> i in excelData)
					{

						if (i.Key == key)
						{
							updatedKey = i.Value;
							return true;
						}
					}
				}
				else if (type.Equals("VDNs") && (formName.Equals("cms vdn call profiles") || formName.Equals("cms vdn exceptions")))
				{
					Dictionary<string, string> excelData = new Dictionary<string, string>();
					excelData = data.Value;
					foreach (KeyValuePair<string, string> i in excelData)
					{
						if (i.Key == key)
						{
							updatedKey = i.Value;
							return true;
						}
					}
				}
				else if (formName.Contains(type.ToLower()) || (formName.Equals("cms aux reason codes") && type.Equals("Aux Codes")))
				{
					Dictionary<string, string> excelData = new Dictionary<string, string>();
					excelData = data.Value;
					foreach (KeyValuePair<string, string> i in excelData)
					{
						if (i.Key == key)
						{
							updatedKey = i.Value;
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Reads the list in consecutive groups the size of fieldNames, taking each Pair's Second.
		/// Both the loop's i++ and the i++ inside the constructor call advance the index; for
		/// example, with two fields, indices 0–1 and 2–3 become two Pairs. For any other field
		/// count, an error is logged for each element and an empty list is returned.
		/// </summary>
		protected ArrayList RearrangeLists(ArrayList list, ArrayList fieldNames)
		{
			ArrayList tempList = new ArrayList();
			for (int i = 0; i < list.Count; i++)
			{
				if (fieldNames.Count == 3)
				{
					if (i + 2 <= list.Count)
					{
						Triplet triplet = new Triplet(((Pair)list[i++]).Second, ((Pair)list[i++]).Second, ((Pair)list[i]).Second);
						tempList.Add(triplet);
					}
				}
				else if (fieldNames.Count == 2)
				{
					if (i + 1 <= list.Count)
					{
						Pair pair = new Pair(((Pair)list[i++]).Second, ((Pair)list[i]).Second);
						tempList.Add(pair);
					}
				}
				else if (fieldNames.Count == 1)
				{
					if (i <= list.Count)
					{
						String str = ((Pair)list[i]).Second.ToString();
						tempList.Add(str);
					}
				}
				else
				{
					LogEvent(Severity.Error, true, "Number of step fields are incorrect");
				}
			}

			return tempList;
		}
	}
}

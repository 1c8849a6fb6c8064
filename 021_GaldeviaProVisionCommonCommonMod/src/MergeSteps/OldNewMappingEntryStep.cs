using System;
using System.Collections;
using System.Collections.Generic;
using PVN;																                      
using Galdevia.ProVision.Common.CommonData;
using System.Web.UI;
namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// this step creates mapping for the each entries 
	/// an entry can be digital extension or 
	/// an entry password
	/// these entries were numbered and we want to remap
	/// there values (old to new);
	/// however because of elmination of space (i.e.
	/// the larger attendent sizes will be populated at the
	/// begining of the record with no other attendent before have unassigned entries 
	/// input fields must be given (source); it can be inputs or
	/// switchs which were not selected as prevailing switch
	/// source is overwriten in the target switch 
	/// </summary>
	[StepAction(BaseStep.Actions.OldNewMappingEntry)]
    class OldNewMappingEntryStep : OldNewMappingStep
	{
		private ArrayList m_formFields = new ArrayList();
		private ArrayList m_oriValues = new ArrayList();
		private int m_maxEntries;
		private int m_maxRecNum;
	
		/// <summary>
		/// Total entry slots in the form: records times entries per record. E.g. capacity 10 with
		/// array fields of sizes 4 and 4 gives 10 * 8 = 80.
		/// </summary>
		protected  override int GetMaxCapacity(string formName)
		{
			m_formFields = new ArrayList();
			m_oriValues = new ArrayList();
			ArrayList fNamefield = new ArrayList();
		   	ArrayList fields = m_stepParam.StepFields;
			// The second step field names the array fields; the first is the record label set in
			// SaveResults.
			fNamefield.Add(((StepField)fields[1]).Name);
			m_formFields = BaseDevice.GetFormFields(formName, fNamefield);
			m_maxEntries = 0;
			for(int i = 0; i < m_formFields.Count; i++)
			{
				Field tempField = (Field)m_formFields[i];
				if(tempField.IsFieldArraySizeNull() == false)
					m_maxEntries = m_maxEntries + tempField.FieldArraySize;
			}
			m_maxRecNum = m_targetSwitch.GetFormCapacity(formName);
			
			return m_maxRecNum * m_maxEntries;
		}

		protected override int ProcessForm(string formName,
											 BaseDevice aSwitch,
											 StepField stepField,
											 bool prevailing)
		{
		
			SortedList domain = new SortedList();
			domain = aSwitch.ReadMultiArrayForm(formName, stepField, m_formFields);
			if(domain == null)
				return 0;
			// Original values are kept per switch so SaveResults can rebuild that switch's form.
			m_oriValues.Add(new Pair(aSwitch.DeviceName, domain));
			// never add signature to the form parameter
			aSwitch.PopulateMappingTable(StepName, domain, false, prevailing);	
			return domain.Count;
		}

		protected override bool UpdateForm(Pair pair, SortedList list, BaseDevice aSwitch)
		{
			string formName = m_stepParam.FormName;
			// The step's own form is rebuilt from renumbered entries; other forms only have old
			// values replaced.
			if(pair.First.ToString() == formName)
				SaveResults(aSwitch, list);
			else if(!ReplaceOldValuesWithFilter(pair, list, aSwitch))
					return false;
			return true;
		}

		private bool SaveResults(BaseDevice aSwitch, SortedList newOldList)
		{
			int intKey;
			int arrayRecNum;
			int fieldRecNum;
			string key = string.Empty;
			TableRecord trecord = null;
			bool reportLog = false;
			StepField sLabel = (StepField)m_stepParam.StepFields[0];
			SortedList list = new SortedList();
			for(int i = 0; i < m_oriValues.Count; i++)
			{
				Pair pair = (Pair)m_oriValues[i];
				if((string)pair.First == aSwitch.DeviceName)
				{
					list = (SortedList)pair.Second;
					break;
				}
			}
			TableRecords formRecs = new TableRecords();

			// creat maximun numbers of tablerecords
			for(int i = 0; i< m_maxRecNum; i++)
			{
		 		trecord = new TableRecordClass();
				fieldRecNum = i+1;
				trecord.Set(Field.GetFid(sLabel.Fid), fieldRecNum.ToString());
				for(int k = 0; k < m_formFields.Count; k++)
				{
   				    Field aField = (Field)m_formFields[k];
    				for(int m = 0; m < aField.FieldArraySize; m++)
  					    trecord.Set(Field.GetFid(aField.Fid) + m, "");
				}
				formRecs.Add(trecord);
			}

		foreach(string oldKey in list.Keys)
		{
			if(!newOldList.ContainsKey(oldKey))
			{
				// Entries without a new number keep their old slot; both keys must parse as
				// integers.
				intKey = Convert.ToInt32(oldKey);
				reportLog = false;
			}
			else
			{
				key = ((string)newOldList[oldKey]);
				intKey = Convert.ToInt32(key);
				reportLog = true;
			}
			// recNumbers
			fieldRecNum = intKey / m_maxEntries;
			arrayRecNum = intKey % m_maxEntries;
			if(arrayRecNum == 0)
				trecord = formRecs[fieldRecNum - 1];
			else
				trecord = formRecs[fieldRecNum];
			arrayRecNum = GetIndexFid(intKey);
			string strVal = ((string)list[oldKey]);
			trecord.Set(arrayRecNum, strVal);
			if(reportLog)
				aSwitch.ReportAndLog(oldKey, key, "Index", "coverage remote", m_report);
		}
		string targetPath = aSwitch.GetPath(m_stepParam.FormName);
		return BaseDevice.SaveForm(formRecs, targetPath);
	}

	/// <summary>
	/// Converts a 1-based entry number to a field id. With two fields of size 4: entry 6 gives mod
	/// 6, field index ceil(6/4)-1 = 1, remainder 2, so the second field's fid + 1; entry 8 gives
	/// the last field's fid + 3.
	/// </summary>
	private int GetIndexFid(int intKey)
	{
		int mod;
		int fid = 0;
		int fieldIndex = 0;
		int remainder = 0;
		Field aField = null;
		mod = intKey % m_maxEntries;
		if(mod == 0)
		{
			aField = (Field)m_formFields[m_formFields.Count -1];
			fid = Field.GetFid(aField.Fid) + aField.FieldArraySize - 1;
		}
		else
		{
			// Assumes all array fields share the first field's size.
			fieldIndex = (int)Math.Ceiling((double)mod/(double)(((Field)m_formFields[0]).FieldArraySize)) - 1;
				aField = (Field)m_formFields[fieldIndex];
				remainder = mod % aField.FieldArraySize;
				fid = Field.GetFid(aField.Fid) + ((remainder == 0)?aField.FieldArraySize - 1:remainder - 1);
		}
		return fid;
	}
    }
}

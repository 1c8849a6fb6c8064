using System;
using System.Collections;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	using Galdevia.ProVision.Common.CommonData;
	using Galdevia.ProVision.Common.CommonData.Second_Layer;

	/// <summary>
	/// Joins the four parts of an IP address into a single field.
	/// </summary>
	[StepAction(BaseStep.Actions.CatIpAddress)]
	public class CatIpAddressStep : SelectRecordsStep
	{
		protected TableRecords m_srcRecords;
		protected TableRecords m_targetRecords;
		protected const string IP_WITH_ALL_ZEROS = "0.0.0.0";


        protected override bool OnRun()
		{
			ArrayList parameters = m_stepRow.StepParameters;
			// Parameters come in source and target pairs, so the count must be even and at least
			// two.
			if (parameters == null || parameters.Count < 2 || parameters.Count%2 != 0)
			{
				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step parameters are incorrect!");
				return false;	
			}

			string srcFileName = string.Empty, targetFileName = string.Empty;
			m_srcRecords = ReadForm(0, out srcFileName);
			if (m_srcRecords == null)
				return false;

			// When both forms are the same, m_targetRecords is not read and only the source
			// records are saved.
			if (!IsSrcTargetSameForm(parameters))
			{
				m_targetRecords = ReadForm(1, out targetFileName);
				// If the target form cannot be opened, an empty set is used and saved later.
				if (m_targetRecords == null)
					m_targetRecords = new TableRecords();
			}

			for(int i=0; i < parameters.Count; i=i+2)
			{
				StepParameter srcParam = parameters[i] as StepParameter;
				StepParameter targetParam = parameters[i+1] as StepParameter;
				
				try
				{
					ProcessRecords(srcParam, targetParam);
				}
				catch(Exception exc)
				{
					Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to convert subnet mask in form {0}. \n{1}", srcParam.FormName, exc.Message);
					return false;
				}
			}

			// save the file
			if (!BaseDevice.SaveForm(m_srcRecords, srcFileName))
				return false;

			if (!IsSrcTargetSameForm(parameters))
				return BaseDevice.SaveForm(m_targetRecords, targetFileName);

			return true;
		}

		protected virtual void ProcessRecords(StepParameter srcParam, StepParameter targetParam)
		{
			ConvertIpAddress(srcParam, targetParam);
		}

		protected virtual void ConvertIpAddress(StepParameter srcParam, StepParameter targetParam)
		{
			int ipAddressArrayCount = 4;
			// The size is the loop limit for m_index; it starts at the increment value when one is
			// set, otherwise zero.
			int index = srcParam.IsFieldArraySizeNull() ? 1 : srcParam.FieldArraySize;
			int recordIndex = 0;

			foreach(PVN.TableRecord record in m_srcRecords)
			{
				m_index = (srcParam.IsFieldArrayIndexIncNull() ? 0 : srcParam.FieldArrayIndexInc);
				bool changed = false;
				while(m_index < index)
				{
					int[] ipAddressFids = GetFidArray(srcParam, ipAddressArrayCount);

					// get src ip address value
					string ipAddress = GetIpAddress(ipAddressFids, record);
					
					// no ip value or ip address is 0.0.0.0 - skip it
					if (ipAddress != string.Empty && !ipAddress.Equals(IP_WITH_ALL_ZEROS))
					{
						// set target field
						int targetFid = GetFid(((StepField)targetParam.StepFields[0]).Fid);
						// The joined address goes into the first target field of the source record,
						// or of its target record when the target is another form.
						GetTargetRecord(record, recordIndex).Set(targetFid, ipAddress);

						Log.Instance().LogEvent(m_stepRow, false, "Concatenate IP address to {0}", ipAddress);
						changed = true;
					}

					m_index += 1;
				}

				if (changed)
				{
					BaseDevice.SetGenerated(record, false);
					BaseDevice.SetGenerated(GetTargetRecord(record, recordIndex), false);
				}
				recordIndex++;
			}
		}

		/// <summary>
		/// The record that takes the value read from the source record at recordIndex: that record
		/// itself when both forms are the same, else the target form's record at the same place,
		/// added when the target form has fewer records.
		/// </summary>
		protected PVN.TableRecord GetTargetRecord(PVN.TableRecord srcRecord, int recordIndex)
		{
			if (m_targetRecords == null)
				return srcRecord;
			while (m_targetRecords.Count <= recordIndex)
				m_targetRecords.Add(new PVN.TableRecordClass());
			return m_targetRecords[recordIndex];
		}

		protected int[] GetFidArray(StepParameter param, int fidArrayCount)
		{
			int[] fidArray = new int[fidArrayCount];

			for(int i=0; i < fidArrayCount; i++)
			{
				StepField field = (StepField)param.StepFields[i];
				fidArray[i] = GetFid(field.Fid);
			}	
			
			return fidArray;
		}

		protected string GetIpAddress(int[] ipAddressFids, PVN.TableRecord record)
		{
			string ipAddress = string.Empty;

			foreach(int fid in ipAddressFids)
			{
				// A missing octet reads as empty, so fields 10, missing, 2, 3 give "10..2.3".
				if (ipAddress == string.Empty)
					ipAddress = record.Get(fid);
				else
					ipAddress = ipAddress + "." + record.Get(fid);

				// remove it
				record.Remove(fid);
			}

			return ipAddress;
		}
		
		private bool IsSrcTargetSameForm(ArrayList parameters)
		{
			StepParameter srcParam = parameters[0] as StepParameter;
			StepParameter targetParam = parameters[1] as StepParameter;
			return srcParam.FormName == targetParam.FormName;
		}

		private TableRecords ReadForm(int paramIndex, out string fileName)
		{
			string formName = ((StepParameter)m_stepRow.StepParameters[paramIndex]).FormName;
			fileName = GetFormPath(formName);

			return BaseDevice.OpenForm(fileName);
		}
	}
}

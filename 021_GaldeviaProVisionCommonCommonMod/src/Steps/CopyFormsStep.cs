/*
 * Copies the .tbl forms found in the source switch's configuration directory to the target switch,
 * skipping forms that the step parameters mark as ignored, as protected by another non-empty form,
 * or as empty. OnRun first walks m_stepRow.StepParameters to build three skip lists, then walks
 * the files, reporting progress and choosing for each one a skip, a plain overwrite copy or a
 * layout conversion. The locations form is converted when the source and target versions fall on
 * opposite sides of SWITCH_VERSION_6_3: one record holding every slot becomes one record per slot,
 * or the reverse. A failed copy makes the result false, but the remaining forms are still
 * processed.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;

using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// This class copy the forms from the source switch 
	/// to the target switch. This is used for more  than a single 
	///  device version upgrade.
	/// </summary>
	[StepAction(BaseStep.Actions.CopyForms)]
	public class CopyFormsStep : FormsStep
	{
		/// <summary>
		/// This is a prefix test and the trailing space is part of it, so "display x" is skipped
		/// while "displayx" is not.
		/// </summary>
		private const string DISPLAY_FORM = "display ";
		private const string LOCATIONS_FORM = "locations";
		private const string SWITCH_VERSION_6_3 = "6.3";
		/// <summary>
		/// This is the upper bound on the record index. The single-to-multi converter reads indexes
		/// 1 through this value, and the multi-to-single converter drops source records whose index
		/// is above it.
		/// </summary>
		private const int MAX_NUMBER_OF_SWITCH_LOCATIONS = 250;

		/// <summary>
		/// Returns true when there are no step parameters, or when every attempted copy or
		/// conversion succeeded. Exceptions thrown while the skip lists are built are not caught
		/// here.
		/// </summary>
		protected override bool OnRun()
		{
			bool ret = true;
			int index = 0;

			// All the forms that resides in the administration directory
			// of the source switch to be copied to the target directory.
			string pattern = "*.tbl";
			// The files are listed before the parameters are checked. An empty directory makes the
			// copy loop a no-op, and the step still succeeds.
			string[] forms = Directory.GetFiles(m_sourceSwitch.ConfigPath, pattern);

            // For source forms existing in the source switch but not in target swithc,
            // check their current content. Empty form has complain error, so we can't
            // transfer it directly or it will cause data server crash. Missing form means 
            // that form is empty in this source switch, if it has default value, it will
            // be filled when switch restart, otherwise it appears to be missing.
            // If the form is empty, just remove it from the array so it will not be copied to target.           
            StringCollection ignoredList = new StringCollection();
            // Holds forms whose first record has an empty value in a listed field, or that have no
            // records at all. They are skipped even if the later IsFormEmpty check would pass
            // them.
            StringCollection globalProtectedFormList = new StringCollection();
            // Maps a form name to the filter form that protects it. StringDictionary keys are
            // case-insensitive, so ContainsKey below matches regardless of case.
            StringDictionary protectedFormList = new StringDictionary();

            ArrayList parameters = m_stepRow.StepParameters;
            // With no parameters, no form is copied at all, not even an unlisted one.
            if (parameters == null || parameters.Count == 0)
            {
                Log.Instance().LogEvent(Severity.Warning, true, "No form to be copied.");
                return true;
            }
            for (int i = 0; i < parameters.Count; i++)
            {
                StepParameter param = (StepParameter)parameters[i];
                ArrayList copyFields = param.StepFields;
                if (copyFields == null || copyFields.Count == 0)
                {
                    // A parameter that has no fields means that form is never copied.
                    ignoredList.Add(param.FormName);
                }
                else
                {
                    // Fields are checked in order. The first field that marks the form as
                    // protected or empty ends the scan through break, and a field that does not
                    // match lets the scan go on.
                    for (int j = 0; j < copyFields.Count; j ++)
                    {
                        StepField copyField = (StepField) copyFields[j];
                        if (copyField.Filter != null && copyField.Filter.Length != 0)
                        {
                            // The filter names another form in the source switch. The form counts
                            // as protected only if that file exists and is not empty; otherwise
                            // the next field is tried.
                            string  protectedFormFilePath = m_sourceSwitch.GetPath(copyField.Filter);
                            if(!File.Exists(protectedFormFilePath) || IsFormEmpty(protectedFormFilePath))
                            {
                                continue;
                            }
                            // StringDictionary.Add throws ArgumentException for a key that is
                            // already present, for example when two parameters for the same form
                            // both find a non-empty filter form.
                            protectedFormList.Add(param.FormName, copyField.Filter);
                            break;
                        }
                        else if (copyField.Fid != null)
                        {
                            //Exam empty form
                            string testingFormpath = m_sourceSwitch.GetPath(param.FormName);
                            // If this source form is missing, nothing is added to any list for
                            // this field.
                            if(File.Exists(testingFormpath))
                            {
                                TableRecords records = BaseDevice.OpenForm(testingFormpath);
                                // Only the first record is examined, so a form whose first record
                                // has no value for the field is skipped even if later records have
                                // one.
                                if (records == null || records.Count < 1)
                                {
                                    globalProtectedFormList.Add(param.FormName);
                                    break;
                                }
                                else
                                {
                                    string value = records[0].Get(Field.GetFid(copyField.Fid));
                                    if (value == null || value == string.Empty)
                                    {
                                        globalProtectedFormList.Add(param.FormName);
                                        break;
                                    }
                                }
                            }                            
                        }

                    }
                }

            }
            

			foreach (string formPath in forms)
			{

				// The FormName values from the parameters are compared against this name without
				// its extension, so they must be given without .tbl in order to match.
				string fileName = Path.GetFileNameWithoutExtension(formPath);
				string targetPath = m_targetSwitch.GetPath(fileName);

				// Gives the integer percentage of forms already started. With 4 forms the events
				// report 0, 25, 50 and 75, never 100; forms.Length is non-zero whenever this body
				// runs.
				int percent = 100 * index++ / forms.Length;
				OnProgressEvent(percent, "Copying form {0}...", fileName);

				// Some form could not be supported or shouldn't be overwritten, ignore these forms.
				if (fileName.StartsWith(DISPLAY_FORM) || ignoredList.Contains(fileName))
				{
					Log.Instance().LogEvent(m_stepRow, true, "{0} is ignored.", fileName);
				} 
				else if (protectedFormList.ContainsKey(fileName))//this form is protected by another existing non-empty form
				{
					// The checks run in this order, so a form that is both ignored and protected
					// is logged as ignored.
					Log.Instance().LogEvent(m_stepRow, true, "{0} is ignored because {1} exists and is not empty.", fileName, protectedFormList[fileName]);
                }
                else if (globalProtectedFormList.Contains(fileName) ||
                    IsFormEmpty(formPath))
                {
                    // A form listed as globally empty, or reported empty by IsFormEmpty, is never
                    // copied to the target.
                    Log.Instance().LogEvent(m_stepRow, true, "{0} is ignored because it is empty.", fileName);
                }
                else
                {
					try
					{
                        #region Task6265365 for 6.3

                        // This is a case-sensitive exact match; no other form gets the
                        // version-dependent conversion.
                        if (fileName.Equals(LOCATIONS_FORM))
                        {
                            //Transform Source Single-Record-Locations-data to multi-Records, 
                            if (m_sourceSwitch.DeviceVersion.CompareTo(SWITCH_VERSION_6_3) < 0
                                && m_targetSwitch.DeviceVersion.CompareTo(SWITCH_VERSION_6_3) >= 0)
                            {
                                // The source is below SWITCH_VERSION_6_3 and the target is at or
                                // above it. The converter rebuilds the target form from the source
                                // path itself, so formPath and targetPath are not used.
                                ConvertSingleRecordToMultipleRecords(fileName);
                            }
                            //Transform Source multi-Records-Locations-data to single Records, 
                            else if (m_targetSwitch.DeviceVersion.CompareTo(SWITCH_VERSION_6_3) < 0
                                && m_sourceSwitch.DeviceVersion.CompareTo(SWITCH_VERSION_6_3) >= 0)
                            {
                                // This is the reverse direction: the source is at or above the
                                // constant and the target is below it.
                                ConvertMultiRecordsDataToSingleRecord(fileName);
                            }                            
                            else
                            {
                                // Same-layout locations copy, overwriting any existing
                                // target locations file.
                                File.Copy(formPath, targetPath, true);
                            }
                        }
                        else
                        {
                            File.Copy(formPath, targetPath, true);
                        }
                        #endregion
                        // This is also logged after a converter returns early for an empty source,
                        // so that form gets both an "ignored" entry and a "copied" entry.
                        Log.Instance().LogEvent(m_stepRow, true, "{0} is copied.", fileName);
					}
					catch (Exception ex)
					{
						// Any exception from a copy or a conversion marks the step as failed, but
						// the remaining forms are still processed.
						ret = false;
                        Log.Instance().LogEvent(Severity.Error, true, "Failed to copy form '{0}'! {1}", fileName, ex.Message);
					}
				}

			} // foreach

			return ret;
        }

        #region Task6265365
        /// <summary>
        /// Dispatches by form name; any name other than LOCATIONS_FORM does nothing.
        /// </summary>
        private void ConvertSingleRecordToMultipleRecords(string formName)
        {
            if (formName == LOCATIONS_FORM)
            {
                ConvertSingleRecordToMultipleRecordsForLocations();
            }
        }

        private void ConvertMultiRecordsDataToSingleRecord(string formName)
        {
            if (formName == LOCATIONS_FORM)
            {
                ConvertMultiRecordsDataToSingleRecordForLocations();
            }

        }

        /// <summary>
        /// Merges every used source record into one target record, writing each value at its base
        /// fid plus (index − 1). For example, a record with index 3 puts its description at
        /// 0x6200ff01 + 2 = 0x6200ff03. Records with a non-numeric index, an index above
        /// MAX_NUMBER_OF_SWITCH_LOCATIONS, or an empty description are dropped.
        /// </summary>
        private void ConvertMultiRecordsDataToSingleRecordForLocations()
        {
            string formName = LOCATIONS_FORM;
            string sourceFormPath = m_sourceSwitch.GetPath(formName);
            string targetFormPath = m_targetSwitch.GetPath(formName);
            // The target is deleted and recreated before the source is read, so an empty source
            // still leaves an empty target locations form.
            if (System.IO.File.Exists(targetFormPath))
            {
                m_targetSwitch.DeleteForm(formName);
            }
            m_targetSwitch.CreateForm(formName);

            TableRecords sourceTableRecords = BaseDevice.OpenForm(sourceFormPath);
            if (sourceTableRecords == null || sourceTableRecords.Count == 0)
            {
                Log.Instance().LogEvent(m_stepRow, true, "{0} is ignored because it is empty.", formName);
                return;
            }

            TableRecords targetTableRecords = new TableRecords();
            // A single record is reused for every source record, so all the indexes accumulate
            // into the one record that is saved below.
            PVN.TableRecord targetTableRecord = new PVN.TableRecordClass();

            // Takes the 0x6202ff00 value from the first used record that supplies one. A null
            // value leaves this empty, so the next used record is read instead.
            string transferSingleRecordToMultiRecords = string.Empty;
            foreach (PVN.TableRecord sourceTableRecord in sourceTableRecords)
            {
                int iCurrentRecordIndex = 0;
                // A record whose index field does not parse as an integer is skipped entirely.
                if (int.TryParse(sourceTableRecord.Get(0x6204ff01), out iCurrentRecordIndex))
                {
                    if (iCurrentRecordIndex > MAX_NUMBER_OF_SWITCH_LOCATIONS)
                    {
                        continue;
                    }
                    else 
                    {
                        string fvName = sourceTableRecord.Get(unchecked((int)0x8003ff01));
                        string fvDescription = sourceTableRecord.Get(0x6200ff01);
                        // Only an exactly empty description skips the record. A null description
                        // falls through and is written as an empty string below.
                        if (fvDescription == string.Empty) // Record is not used, skip to next record
                        {
                            continue;
                        }
                        string fvStartHour = sourceTableRecord.Get(unchecked((int)0xd800ff01));
                        string fvEndHour = sourceTableRecord.Get(unchecked((int)0xd801ff01));
                        string fvMaxUsage = sourceTableRecord.Get(unchecked((int)0xe21dff01));
                        string fvThreshold = sourceTableRecord.Get(0x7d00ff01);
                        string fvAdminThreshold = sourceTableRecord.Get(0x6201ff01);
                        string fvRemoveLineMetering = sourceTableRecord.Get(0x7004ff01);
                        string fEmergencyNumber = sourceTableRecord.Get(0x7005ff01);
                        string fvEmergencyNumberDpl = sourceTableRecord.Get(unchecked((int)0xf006ff01));
                        string fvTac = sourceTableRecord.Get(0x7502ff01);
                        string fvAltLocName = sourceTableRecord.Get(0x7006ff01);
                        string fvPbIpMultiNetReg = sourceTableRecord.Get(unchecked((int)0x805bff01));

                        if (transferSingleRecordToMultiRecords == string.Empty)
                        { 
                            transferSingleRecordToMultiRecords = sourceTableRecord.Get(0x6202ff00);
                            transferSingleRecordToMultiRecords = ((transferSingleRecordToMultiRecords != null) ? transferSingleRecordToMultiRecords : string.Empty);
                        }
                        
                        // Index 1 maps to the base fid itself; index 250 lands at base + 249.
                        int multiRecordIndex = (iCurrentRecordIndex - 1);

                        fvName = ((fvName != null) ? fvName : string.Empty);
                        // Each value is changed from null to empty before SetAppend, so every
                        // listed fid is present for every kept index.
                        targetTableRecord.SetAppend(unchecked((int)0x8003ff01) + multiRecordIndex, fvName);
                        fvDescription = ((fvDescription != null) ? fvDescription : string.Empty);
                        targetTableRecord.SetAppend(0x6200ff01 + multiRecordIndex, fvDescription);
                        fvStartHour = ((fvStartHour != null) ? fvStartHour : string.Empty);
                        targetTableRecord.SetAppend(unchecked((int)0xd800ff01) + multiRecordIndex, fvStartHour);
                        fvEndHour = ((fvEndHour != null) ? fvEndHour : string.Empty);
                        targetTableRecord.SetAppend(unchecked((int)0xd801ff01) + multiRecordIndex, fvEndHour);
                        fvMaxUsage = ((fvMaxUsage != null) ? fvMaxUsage : string.Empty);
                        targetTableRecord.SetAppend(unchecked((int)0xe21dff01) + multiRecordIndex, fvMaxUsage);
                        fvThreshold = ((fvThreshold != null) ? fvThreshold : string.Empty);
                        targetTableRecord.SetAppend(0x7d00ff01 + multiRecordIndex, fvThreshold);
                        fvAdminThreshold = ((fvAdminThreshold != null) ? fvAdminThreshold: string.Empty);
                        targetTableRecord.SetAppend(0x6201ff01 + multiRecordIndex, fvAdminThreshold);
                        fvRemoveLineMetering = ((fvRemoveLineMetering != null) ? fvRemoveLineMetering : string.Empty);
                        targetTableRecord.SetAppend(0x7004ff01 + multiRecordIndex, fvRemoveLineMetering);
                        fEmergencyNumber = ((fEmergencyNumber != null) ? fEmergencyNumber : string.Empty);
                        targetTableRecord.SetAppend(0x7005ff01 + multiRecordIndex, fEmergencyNumber);
                        fvEmergencyNumberDpl = ((fvEmergencyNumberDpl != null) ? fvEmergencyNumberDpl : string.Empty);
                        targetTableRecord.SetAppend(unchecked((int)0xf006ff01) + multiRecordIndex, fvEmergencyNumberDpl);
                        fvTac = ((fvTac != null) ? fvTac : string.Empty);
                        targetTableRecord.SetAppend(0x7502ff01 + multiRecordIndex, fvTac);
                        fvAltLocName = ((fvAltLocName != null) ? fvAltLocName : string.Empty);
                        targetTableRecord.SetAppend(0x7006ff01 + multiRecordIndex, fvAltLocName);
                        fvPbIpMultiNetReg = ((fvPbIpMultiNetReg != null) ? fvPbIpMultiNetReg : string.Empty);
                        targetTableRecord.SetAppend(unchecked((int)0x805bff01) + multiRecordIndex, fvPbIpMultiNetReg);
                    }
                }
            }

            // Written once after the loop, and left empty if no used record supplied a value. This
            // merged record is the only record in the saved form.
            targetTableRecord.SetAppend(0x6202ff00, transferSingleRecordToMultiRecords);
            targetTableRecords.Add(targetTableRecord);
            targetTableRecords.Save(targetFormPath);
        }


        /// <summary>
        /// Splits the first source record into one target record per used index. For i from 1 to
        /// MAX_NUMBER_OF_SWITCH_LOCATIONS, it reads each field at base fid + (i − 1) and writes it
        /// at the base fid of a new record whose index field is i. For example, i = 3 reads the
        /// description at 0x6200ff03 and emits a record with index "3". Source records after the
        /// first are not read.
        /// </summary>
        private void ConvertSingleRecordToMultipleRecordsForLocations()
        {
            string formName = LOCATIONS_FORM;
            string sourceFormPath = m_sourceSwitch.GetPath(formName);
            string targetFormPath = m_targetSwitch.GetPath(formName);
            if (System.IO.File.Exists(targetFormPath))
            {
                m_targetSwitch.DeleteForm(formName);
            }
            m_targetSwitch.CreateForm(formName);

            TableRecords sourceTableRecords = BaseDevice.OpenForm(sourceFormPath);
            TableRecords targetTableRecords = new TableRecords();
            if (sourceTableRecords == null || sourceTableRecords.Count == 0)
            {
                Log.Instance().LogEvent(m_stepRow, true, "{0} is ignored because it is empty.", formName);
                return;
            }

            PVN.TableRecord sourceTableRecord = sourceTableRecords[0];
            string transferSingleRecordToMultiRecords = sourceTableRecord.Get(0x6202ff00);
            // A missing value defaults to "y", and the same value is written into every generated
            // record.
            transferSingleRecordToMultiRecords = ((transferSingleRecordToMultiRecords != null) ? transferSingleRecordToMultiRecords : "y");
           
            for (int i = 1; i <= MAX_NUMBER_OF_SWITCH_LOCATIONS; i++)
            {
                int multiRecordIndex = (i - 1);
                string fvName = sourceTableRecord.Get(unchecked((int)0x8003ff01) + multiRecordIndex);
                string fvDescription = sourceTableRecord.Get(0x6200ff01 + multiRecordIndex);
                // An index with an exactly empty description produces no record. If every index is
                // empty, an empty form is saved.
                if (fvDescription == string.Empty)
                {
                    continue;
                }
                string fvStartHour = sourceTableRecord.Get(unchecked((int)0xd800ff01) + multiRecordIndex);
                string fvEndHour = sourceTableRecord.Get(unchecked((int)0xd801ff01) + multiRecordIndex);
                string fvMaxUsage = sourceTableRecord.Get(unchecked((int)0xe21dff01) + multiRecordIndex);
                string fvThreshold = sourceTableRecord.Get(0x7d00ff01 + multiRecordIndex);
                string fvAdminThreshold = sourceTableRecord.Get(0x6201ff01 + multiRecordIndex);
                string fvRemoveLineMetering = sourceTableRecord.Get(0x7004ff01 + multiRecordIndex);
                string fEmergencyNumber = sourceTableRecord.Get(0x7005ff01 + multiRecordIndex);
                string fvEmergencyNumberDpl = sourceTableRecord.Get(unchecked((int)0xf006ff01) + multiRecordIndex);
                string fvTac = sourceTableRecord.Get(0x7502ff01 + multiRecordIndex);
                string fvAltLocName = sourceTableRecord.Get(0x7006ff01 + multiRecordIndex);
                string fvPbIpMultiNetReg = sourceTableRecord.Get(unchecked((int)0x805bff01) + multiRecordIndex);
                
                // A new record is made for each index, unlike the reverse conversion, which reuses
                // one record.
                PVN.TableRecord targetTableRecord = new PVN.TableRecordClass();
                targetTableRecord.SetAppend(0x6204ff01, i.ToString());
                fvName = ((fvName != null) ? fvName : string.Empty);
                targetTableRecord.SetAppend(unchecked((int)0x8003ff01), fvName);
                fvDescription = ((fvDescription != null) ? fvDescription : string.Empty);
                targetTableRecord.SetAppend(0x6200ff01, fvDescription);
                fvStartHour = ((fvStartHour != null) ? fvStartHour : string.Empty);
                targetTableRecord.SetAppend(unchecked((int)0xd800ff01), fvStartHour);
                fvEndHour = ((fvEndHour != null) ? fvEndHour : string.Empty);
                targetTableRecord.SetAppend(unchecked((int)0xd801ff01), fvEndHour);
                fvMaxUsage = ((fvMaxUsage != null) ? fvMaxUsage : string.Empty);
                targetTableRecord.SetAppend(unchecked((int)0xe21dff01), fvMaxUsage);
                fvThreshold = ((fvThreshold != null) ? fvThreshold : string.Empty);
                targetTableRecord.SetAppend(0x7d00ff01, fvThreshold);
                fvAdminThreshold = ((fvAdminThreshold != null) ? fvAdminThreshold: string.Empty);
                targetTableRecord.SetAppend(0x6201ff01, fvAdminThreshold);
                fvRemoveLineMetering = ((fvRemoveLineMetering != null) ? fvRemoveLineMetering : string.Empty);
                targetTableRecord.SetAppend(0x7004ff01, fvRemoveLineMetering);
                fEmergencyNumber = ((fEmergencyNumber != null) ? fEmergencyNumber : string.Empty);
                targetTableRecord.SetAppend(0x7005ff01, fEmergencyNumber);
                fvEmergencyNumberDpl = ((fvEmergencyNumberDpl != null) ? fvEmergencyNumberDpl : string.Empty);
                targetTableRecord.SetAppend(unchecked((int)0xf006ff01), fvEmergencyNumberDpl);
                fvTac = ((fvTac != null) ? fvTac : string.Empty);
                targetTableRecord.SetAppend(0x7502ff01, fvTac);
                fvAltLocName = ((fvAltLocName != null) ? fvAltLocName : string.Empty);
                targetTableRecord.SetAppend(0x7006ff01, fvAltLocName);
                fvPbIpMultiNetReg = ((fvPbIpMultiNetReg != null) ? fvPbIpMultiNetReg : string.Empty);
                targetTableRecord.SetAppend(unchecked((int)0x805bff01), fvPbIpMultiNetReg);
                targetTableRecord.SetAppend(0x6202ff00, transferSingleRecordToMultiRecords);
                targetTableRecords.Add(targetTableRecord);
                BaseDevice.SetGenerated(targetTableRecord, false);
            }

            targetTableRecords.Save(targetFormPath);
        }

        #endregion
    }
}

/*
 * Keeps the configuration of a device as a folder of form files, and gives shared routines to
 * locate, read, filter, remap and rewrite those forms. Derived classes supply ConfigPath,
 * DeviceName and the other virtual properties. GetPath and the static OpenForm, LoadForm and
 * ReadFormFids turn a form name into loaded records, and an array field's slot i is always
 * addressed as base fid plus i. The Extract and Read methods pull values out for mapping steps,
 * while ReplaceOldIndices and both ReplaceOldValues overloads send each slot through the filter
 * methods and MappingField, then write the records back with SaveForm.
 * ExtractSingleFieldMappedList stores the source ACD number in m_sourceACDNo, which the first
 * ReplaceOldValues overload later reads to select records of forms whose name contains "cms ".
 */
using System.Collections;
using System;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Windows.Forms;
using Form = Galdevia.ProVision.Common.CommonData.Form;

namespace Galdevia.ProVision.Common.CommonModel
{
    public abstract class BaseDevice
    {
        /// <summary>
        /// Protected, so only derived device classes construct it; the only state it holds is the
        /// m_sourceACDNo field initializer.
        /// </summary>
        protected BaseDevice()
        {
        }

        #region Public Variables

        /// <summary>
        /// Root folder of the device's form files. GetPath, GetFilePath, GetDesignerReportsFilePath
        /// and the nickname in Update all derive from it, so a derived class has to override it
        /// before any of those are called.
        /// </summary>
        public virtual string ConfigPath
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Used in log texts, report rows and mapping-table names, and stored as the value in
        /// ExtractSingleField's list, so a derived class has to override it before any of these
        /// run.
        /// </summary>
        public virtual string DeviceName
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual PlatformType DevicePlatformType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual PlatformType AamPlatformType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual string DeviceVersion
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Counterpart of ConfigPath read only by GetRelativePath, whose result appears in the
        /// error text of GetFieldFromForm, so that message names the form relative to this root.
        /// </summary>
        public virtual string RelativeConfigPath
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        #endregion Public Variables

        #region Public Methods

        public void Update()
        {
            // Created outside the try, so a failure to create the device object, like a failure in
            // the path calculation below, propagates to the caller instead of being logged.
            PVN.Device device = new PVN.DeviceClass();
            // Takes the name of the folder two levels above ConfigPath: for D:\data\sw1\cfg\cur
            // the two GetDirectoryName calls give D:\data\sw1, and the final call yields sw1,
            // which is passed to Device.Update together with DeviceName.
            string nickname = System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(ConfigPath)));
            try
            {
                device.Update(nickname, DeviceName);
            }
            catch
            {
                // Any error from the refresh is swallowed and only a warning is logged, so the
                // caller cannot tell from the void result whether the update happened.
                Log.Instance().LogEvent(Severity.Warning, true, "Cannot refresh the connectivity information of device {0} in ProVision", new object[] { this.DeviceName });
            }
        }

        public void CreateForm(string formName)
        {
            string fileName = this.GetPath(formName);

            // An existing file is left untouched, so calling this on a present form neither
            // truncates nor rewrites it.
            if (!File.Exists(fileName))
            {
                FileStream fileStream = File.Create(fileName, 32, FileOptions.None);
                // The new file holds just this fixed four-byte header and no records; the 32
                // passed to File.Create is the FileStream buffer size, not a file length.
                byte[] signature = { 0xdc, 0xac, 0xed, 0xfe };
                fileStream.Write(signature, 0, signature.Length);
                fileStream.Close();
            }
        }

        public bool DeleteForm(string fileName)
        {
            // The parameter is a full file path, unlike the form name taken by CreateForm and
            // FormExists; only the base name is derived here, for the log texts.
            string formName = Path.GetFileNameWithoutExtension(fileName);

            try
            {
                // File.Delete does not throw for an absent file, so a missing form is still logged
                // as deleted and returns true; other errors, such as access denial, are logged and
                // turn into false.
                File.Delete(fileName);
                Log.Instance().LogEvent(true, "{0} form deleted.", new object[] { formName });
            }
            catch (Exception ex)
            {
                Log.Instance().LogEvent(Severity.Error, true, "Failed to delete form {0}! {1}", new object[] { formName, ex.Message });
                return false;
            }

            return true;
        }

        public bool FormExists(string formName)
        {
            // Resolves the name through GetPath, so it tests for formName plus .tbl directly under
            // ConfigPath.
            return File.Exists(GetPath(formName));
        }

        public void DoPopulateMappingTable(string tableName, SortedList list, bool hasNewValue, bool prevailing)
        {
            // An existing table of this name is emptied and refilled rather than replaced, so
            // after each call it holds exactly the entries of list.
            MappingTable mappingTable = AbstractDataset.Instance.GetMappingTable(tableName);
            if (mappingTable == null)
            {
                mappingTable = AbstractDataset.Instance.AddMappingTable(tableName);
            }
            else
            {
                mappingTable.Clear();
            }

            // Entries come in the SortedList's key order. For list {"3":"7","5":null}, hasNewValue
            // true adds rows 3→7 and 5→"", while false adds 3→3 and 5→5.
            IDictionaryEnumerator enumerator = list.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string key = enumerator.Entry.Key.ToString();
                string value = "";
                // Without new values each key maps to itself; with them, a null value becomes the
                // empty string rather than being skipped.
                if (hasNewValue)
                {
                    if (enumerator.Entry.Value != null)
                    {
                        value = enumerator.Entry.Value.ToString();
                    }
                }
                else
                {
                    value = key;
                }

                mappingTable.AddRow(key, value);
            }
            // The prevailing flag and AcceptChanges come after every row is added, so both apply
            // to the complete list.
            mappingTable.Prevailing = prevailing;

            mappingTable.AcceptChanges();
        }

        public virtual ArrayList ExtractArrayMultiFields(string formName, ArrayList fieldNames, TableRecord rec, bool getIndex)
        {
            TableRecord record = rec;

            // just to handle O.S. assigned form will have one field only
            if (record == null)
            {
                // A missing form yields null and a form with no records yields an empty list;
                // otherwise only the first record is read.
                TableRecords records = OpenForm(GetPath(formName));

                if (records == null)
                {
                    return null;
                }

                if (records.Count == 0)
                {
                    return new ArrayList();
                }

                record = records[0];
            }

            // GetFormFields returns the matching definitions in form order and throws when none
            // match; the first of them fixes array size and index base for all.
            ArrayList formFields = GetFormFields(formName, fieldNames);
            ArrayList entry = new ArrayList();

            int arraySize = 1;
            int baseIndex = 0;
            // A field without an array size is treated as a single slot, size 1 and base 0.
            if (!((Field)formFields[0]).IsFieldArraySizeNull())
            {
                arraySize = ((Field)formFields[0]).FieldArraySize;
                baseIndex = ((Field)formFields[0]).FieldArrayIndexBase;
            }
            // For each slot i every field is read at base fid plus i and one Pair per field goes
            // into one flat list; two fields over three filled slots give six pairs, plus three
            // RowIndex pairs when getIndex is set.
            for (int i = baseIndex; i < arraySize; i++)
            {
                bool bOutSideArray = false;
                for (int j = 0; j < formFields.Count; j++)
                {
                    Field formField = (Field)formFields[j];
                    string value = record.Get(Field.GetFid(formField.Fid) + i);

                    //Only the first field is artificial for array initializations. To avoid
                    //extraneous output, don't add field if it isn't set.
                    if (value == string.Empty && j == 0)
                    {
                        // Ends this slot before any pair of it is added and suppresses its
                        // RowIndex, but the following slots are still read.
                        bOutSideArray = true;
                        break;
                    }

                    Pair field = new Pair(formField.Name, value);
                    entry.Add(field);
                }


                if (getIndex && (!bOutSideArray))
                {
                    // RowIndex carries the slot number i as a string and follows that slot's field
                    // pairs.
                    entry.Add(new Pair("RowIndex", i.ToString()));
                }
            }

            return entry;

        }

        public virtual ArrayList ExtractFields(string formName, ArrayList stepFields)
        {
            // Only the fids of the requested fields are loaded; ReadFormFids takes them as an int
            // array in stepFields order.
            Array retFids = Array.CreateInstance(typeof(int), stepFields.Count);
            for (int i = 0; i < stepFields.Count; i++)
            {
                int fid = Field.GetFid(((StepField)(stepFields[i])).Fid);
                retFids.SetValue(fid, i);
            }

            TableRecords formRecords = ReadFormFids(GetPath(formName), retFids);
            if (formRecords == null)
            {
                // Null means the form file does not exist; an existing empty form gives an empty
                // list.
                return null;
            }

            ArrayList list = new ArrayList();

            // The result is flat: per record, one Pair of field name and value for each step field
            // in stepFields order. Two fields over three records give six pairs, so a caller
            // regroups by stepFields.Count.
            foreach (TableRecord record in formRecords)
            {
                for (int i = 0; i < stepFields.Count; i++)
                {
                    StepField field = (StepField)stepFields[i];
                    string value = record.Get(Field.GetFid(field.Fid));

                    Pair pair = new Pair(field.Name, value);

                    list.Add(pair);
                }
            }

            return list;
        }

        /* This API supports reading multiple fields and supports filters
         */
        public virtual ArrayList ExtractFieldsWithFilters(string formName, ArrayList stepFields, ArrayList filterFields)
        {

            // Filter fids are appended after the step fids so that the filter values are loaded as
            // well; the array is sized for both lists.
            Array retFids = Array.CreateInstance(typeof(int), stepFields.Count + filterFields.Count);
            int ii = 0;
            for (; ii < stepFields.Count; ii++)
            {
                int fid = Field.GetFid(((StepField)(stepFields[ii])).Fid);
                retFids.SetValue(fid, ii);
            }
            for (int jj = 0; jj < filterFields.Count; jj++)
            {
                int fid = Field.GetFid(((StepField)(filterFields[jj])).Fid);
                retFids.SetValue(fid, ii);
                ii++;
            }

            TableRecords formRecords = ReadFormFids(GetPath(formName), retFids);
            if (formRecords == null)
            {
                return null;
            }

            // Compare the filter Field against the value in that rec
            // if the rec passes the filter, include it for reading
            ArrayList list = new ArrayList();
            foreach (TableRecord record in formRecords)
            {
                // Index 0 tests each filter against its field's base fid only, and a record is
                // skipped as soon as any one filter rejects it.
                if (MultiFilterRecord(record, 0, filterFields) == true)
                {
                    // this record to be filtered out
                    continue;
                }

                for (int i = 0; i < stepFields.Count; i++)
                {
                    StepField field = (StepField)stepFields[i];
                    string value = record.Get(Field.GetFid(field.Fid));

                    Pair pair = new Pair(field.Name, value);

                    list.Add(pair);
                }
            }

            return list;
        }


        public virtual ArrayList ExtractMultArrayFields(string formName, ArrayList fieldNames)
        {
            TableRecords records = OpenForm(GetPath(formName));

            if (records == null)
            {
                // Null only when the form file is missing.
                return null;
            }

            ArrayList list = new ArrayList();

            // One inner list per record, built by ReadMultArrayFields, so a record with no filled
            // slots still adds an empty inner list.
            foreach (TableRecord record in records)
            {
                ArrayList entry = ReadMultArrayFields(formName, fieldNames, record);
                list.Add(entry);
            }

            return list;
        }

        public virtual ArrayList ExtractSingleArrayFields(string formName, string fieldName, bool getIndex)
        {
            string filePath = GetPath(formName);

            ArrayList names = new ArrayList();
            names.Add(fieldName);
            // Only the first matching definition is used; GetFormFields throws when the form has
            // no field of this name.
            ArrayList formFields = GetFormFields(formName, names);
            Field formField = (Field)(formFields[0]);

            Array retFids = Array.CreateInstance(typeof(int), 1);
            int fid = Field.GetFid(formField.Fid);
            retFids.SetValue(fid, 0);

            TableRecords tableRecords = ReadFormFids(filePath, retFids);
            if (tableRecords == null)
            {
                return null;
            }

            ArrayList list = new ArrayList();
            // One inner list per record; with getIndex set the pairs hold the int slot number
            // instead of the field name.
            foreach (TableRecord record in tableRecords)
            {
                ArrayList entry = ReadSingleArrayFields(formField, record, getIndex);
                list.Add(entry);
            }

            return list;
        }

        public virtual SortedList ExtractSingleField(string formName, string fid)
        {
            Array retFids = Array.CreateInstance(typeof(int), 1);
            int fidValue = Field.GetFid(fid);
            retFids.SetValue(fidValue, 0);

            TableRecords tableRecords = ReadFormFids(GetPath(formName), retFids);
            if (tableRecords == null)
            {
                return null;
            }

            // Keyed by field value with DeviceName as value, so the list acts as a set of the
            // values found in this device's form, ordered by the string comparer.
            SortedList list = new SortedList();
            String val = null;
            foreach (TableRecord record in tableRecords)
            {
                try
                {
                    val = record.Get(Field.GetFid(fid));
                    // Null and empty values are skipped so they never become keys.
                    if (val != null && val != string.Empty)
                    {
                        list.Add(val, DeviceName);
                    }
                }
                catch (Exception x)
                {
                    // SortedList.Add throws ArgumentException on a key already present, which is
                    // how a value repeated across records reaches this catch; any exception in the
                    // loop is logged with this text and rethrown.
                    Log.Instance().LogEvent(Severity.Error, true, "Duplicated value {0} in form {1} of switch {2}.", new object[] { val, formName, DeviceName });
                    throw x;
                }
            }

            return list;
        }

        public virtual SortedList ExtractSingleFieldCMS(string formName, BaseDevice aSwitch, string fidACD, string targetACDNo, string fid)
        {
            GetPath(formName);
            // Records come from aSwitch's copy of the form, while the DeviceName used in the list
            // values and log texts is this device's.
            TableRecords tableRecords = OpenForm(aSwitch.GetPath(formName));
            if (tableRecords == null)
            {
                return null;
            }

            SortedList list = new SortedList();
            string val = null;
            string acdNo = null;

            bool found = false;
            foreach (TableRecord record in tableRecords)
            {
                try
                {
                    val = record.Get(Field.GetFid(fid));
                    acdNo = record.Get(Field.GetFid(fidACD));
                    // A record counts only when its value is non-empty and its ACD field equals
                    // targetACDNo as an exact string; with targetACDNo "1", a record whose ACD
                    // field reads "01" is left out.
                    if (val != null && val != string.Empty && acdNo == targetACDNo)
                    {
                        list.Add(val, DeviceName);
                        found = true;
                    }
                }
                catch (Exception x)
                {
                    Log.Instance().LogEvent(Severity.Error, true, "Duplicated value {0} in form {1} of cms {2}.", new object[] { val, formName, DeviceName });
                    throw x;
                }
            }

            // An empty result is logged as an error but still returned, so the caller gets an
            // empty list; null is returned only for a missing form file.
            if (!found)
            {
                Log.Instance().LogEvent(Severity.Error, true, "No record found for selected source ACD value {0} in form {1} of cms {2}.", new object[] { acdNo, formName, DeviceName });
            }

            return list;
        }

        public virtual SortedList ExtractSingleFieldMappedList(string formName, BaseDevice aSwitch, string fidACD, string fid, string sourceACDNo, Dictionary<string, Dictionary<string, string>> excelData)
        {

            // Stores the source ACD number on the instance. The first ReplaceOldValues overload
            // compares the first step field of forms named with "cms " against it, so this call
            // has to come before that one.
            m_sourceACDNo = sourceACDNo;
            TableRecords tableRecords = OpenForm(aSwitch.GetPath(formName));
            if (tableRecords == null)
            {
                return null;
            }

            SortedList list = new SortedList();
            String val = null;
            string acdNo = null;

            foreach (TableRecord record in tableRecords)
            {
                try
                {
                    acdNo = record.Get(Field.GetFid(fidACD));
                    // Records of any other ACD are skipped before their value is read.
                    if (sourceACDNo != acdNo)
                        continue;

                    val = record.Get(Field.GetFid(fid));
                    if (val != null && val != string.Empty)
                    {
                        foreach (KeyValuePair<string, Dictionary<string, string>> outer in excelData)
                        {
                            string key = outer.Key;
                            // Every sheet of excelData is tried. A sheet applies when its
                            // lowercased name occurs in formName: "Aux Codes" lowercased is "aux
                            // codes", which is not inside "cms aux reason codes", so that pairing
                            // is named explicitly.
                            if (formName.Contains(key.ToLower()) || (formName.Equals("cms aux reason codes") && key.Equals("Aux Codes")))
                            {
                                Dictionary<string, string> currentInnerDict = outer.Value;

                                bool found = false;
                                foreach (KeyValuePair<string, string> inner in currentInnerDict)
                                {
                                    // The first inner entry whose key equals the old value
                                    // supplies the new value; the ACD comparison repeats the check
                                    // made at the top of the loop.
                                    if (inner.Key == val && sourceACDNo == acdNo)
                                    {
                                        // If two sheets map the same value, the second Add throws
                                        // on the duplicate key and ends in the catch below.
                                        list.Add(val, inner.Value);
                                        found = true;
                                        break;
                                    }
                                }

                                if (!found)
                                {
                                    //keep original if there is no new value found in the mapping file
                                    // sholdn't hit this point.Then the validation logic is not sufficient.
                                    Log.Instance().LogEvent(Severity.Warning, true, "No new value found in selected mapping excel file for record with keys: {0} {1} in form {2} of cms {3}", new object[] { acdNo, val, formName, aSwitch.DeviceName });
                                }
                            }
                            else if (formName.Equals("cms agent group members") && key.Equals("Login IDs"))
                            {
                                Dictionary<string, string> currentInnerDict = new Dictionary<string, string>();
                                // The new dictionary is replaced by TryGetValue's out value, and
                                // the lookup always succeeds here because this branch runs only
                                // while the "Login IDs" entry itself is being visited.
                                excelData.TryGetValue("Login IDs", out currentInnerDict);
                                bool found = false;
                                foreach (KeyValuePair<string, string> inner in currentInnerDict)
                                {
                                    if (inner.Key == val)
                                    {
                                        list.Add(val, inner.Value);
                                        found = true;
                                        break;
                                    }
                                }

                                if (!found)
                                {
                                    //keep original if there is no new value found in the mapping file
                                    // sholdn't hit this point.Then the validation logic is not sufficient.
                                    Log.Instance().LogEvent(Severity.Warning, true, "No new value found in selected mapping excel file for record with keys: {0} {1} in form {2} of cms {3}", new object[] { acdNo, val, formName, aSwitch.DeviceName });
                                }
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    // As in ExtractSingleField, any exception, including the duplicate key from
                    // list.Add, is logged and rethrown, which aborts the whole extraction.
                    Log.Instance().LogEvent(Severity.Error, true, "Duplicated value {0} in form {1} of switch {2}.", new object[] { val, formName, DeviceName });
                    throw x;
                }
            }

            return list;
        }

        /// <summary>
        /// Test whether a filter condition is matched
        /// A '*' filter filters nothing
        ///
        /// If a record must be filtered out, we should return true
        ///
        /// </summary>
        /// <param name="record"></param>
        /// <param name="index"> 0-based index, index size should be smaller than the field array size
        ///                     since the field indexes are 1-based already</param>
        /// <param name="filterField"></param>
        /// <returns></returns>
        public virtual bool FilterRecord(TableRecord record, int index, StepField filterField)
        {
            // A missing filter keeps every record; a true result anywhere here means the record or
            // slot is dropped.
            if (filterField == null)
                return false;

            int fid = Field.GetFid(filterField.Fid);
            // The slot index is added to the base fid, as everywhere in this class; index 0 tests
            // the first slot.
            fid += index;
            string fidVal = record.Get(fid);
            if (fidVal == null)
            {
                // A value the record does not hold at all counts as failing the filter.
                return true;
            }

            return FilterValue(fidVal, filterField);
        }

        public virtual bool FilterRecord(NetTableRecord record, int index, StepField filterField)
        {
            // Same rules as the TableRecord overload, applied to records loaded by LoadForm.
            if (filterField == null)
                return false;

            int fid = Field.GetFid(filterField.Fid);
            fid += index;
            string fidVal = record.Get(fid);
            if (fidVal == null)
            {
                return true;
            }

            return FilterValue(fidVal, filterField);
        }

        public virtual bool FilterRecord(TableRecord record, int index, DataTable table, string filterValue, StepField filterField)
        {
            // filter value is a list of pairs,not a single filter string.
            if (filterField == null )
                return false;

            int fid = Field.GetFid(filterField.Fid);
            fid += index;
            string fidVal = record.Get(fid);
            if (fidVal == null)
            {
                return true;
            }

            //for COR form ,the filter pair values are in a datatable, there might be multiple filter values with same key.to standardize the logic, write a seperate function.
            //find the filter value represented by the key in the value mapping file.  the "desired" filter value could be a SUBSTRING of the filter value in the value mapping file.
            string fidVal2 = null;
            // Looks up the record value in column 0 of the table and takes column 1 of the first
            // matching row; a record value "5" with a row ("5","12") gives "12".
            for (int r = 0; r < table.Rows.Count; r++)
            {
                if (table.Rows[r][0].ToString() == fidVal)
                {
                    fidVal2 = table.Rows[r][1].ToString();
                    break;
                }
            }

            // Drops the record when no row matched, when the filter field has no Value, or when
            // the mapped text is not a substring of filterField.Value; with Value "12,14" the
            // mapped "12" is kept and "13" is dropped.
            return fidVal2 == null || filterField.IsValueNull() || filterField.Value.IndexOf(fidVal2) == -1;

        }

        public string GetFieldFromForm(string form, int fid)
        {
            TableRecords records = OpenForm(GetPath(form));
            // Missing and empty forms both throw, naming the form relative to RelativeConfigPath.
            if (records == null || records.Count == 0)
                throw new Exception(string.Format("Form '{0}' does not exist", GetRelativePath(form)));

            // Reads from the first record only and returns the value lowercased.
            return records[0].Get(fid).ToLower(); ;
        }

        public string GetNewValue(string oldFieldVal, SortedList oldNewPairs)
        {
            string newFieldVal = null;

            // Null or empty input returns null, the same result as no match, so callers treat both
            // as leaving the field unchanged.
            if (oldFieldVal == null || oldFieldVal.Length == 0)
            {
                return newFieldVal;
            }
            // Only the input is trimmed. Keys have to equal the trimmed text exactly and
            // case-sensitively: " 7 " matches key "7", while "07" does not.
            oldFieldVal = oldFieldVal.Trim();

            // Linear scan by position; the first equal key wins, and because SortedList keys are
            // unique there is at most one.
            for (int i = 0; i < oldNewPairs.Count; i++)
            {
                if ((string)oldNewPairs.GetKey(i) == oldFieldVal)
                {
                    newFieldVal = (string)oldNewPairs.GetByIndex(i);
                    break;
                }
            }

            return newFieldVal;
        }

        public string GetPath(string form)
        {
            // Every form is a .tbl file directly under ConfigPath, so form "station" becomes
            // ConfigPath\station.tbl; the Extract, Read and Replace methods build their paths
            // here.
            return Path.Combine(ConfigPath, form + ".tbl");
        }

        public string GetFilePath(string form)
        {
            return Path.Combine(ConfigPath, form + ".txt");
        }

        public string GetDesignerReportsFilePath(string form)
        {
            return Path.Combine(ConfigPath, form + ".bz2.base64");
        }

        public ArrayList GetRecordEntries(string formName, string fieldName)
        {
            // Values only, without slot numbers: one inner list of name and value pairs per
            // record.
            ArrayList entries = ExtractSingleArrayFields(formName, fieldName, false);
            return entries;
        }

        public int GetRecordNumbers(string formName)
        {
            // A missing form counts as zero records, which cannot be told apart here from an
            // existing empty form.
            TableRecords records = OpenForm(GetPath(formName));

            if (records == null)
            {
                return 0;
            }
            else
            {
                return records.Count;
            }
        }

        public string GetRelativePath(string form)
        {
            // Same naming rule as GetPath but under RelativeConfigPath.
            return Path.Combine(RelativeConfigPath, form + ".tbl");
        }

        /// <summary>
        /// These base versions throw, so calling them on a device type that does not override them
        /// fails at run time.
        /// </summary>
        public virtual int GetFeatureCapacity(string feature)
        {
            throw new Exception("GetFeatureCapacity is not implemented");
        }

        public virtual int GetFormCapacity(string formName)
        {
            throw new Exception("GetFormCapacity is not implemented");
        }

        public virtual bool IsFlagOn(string formName, int fid)
        {
            throw new Exception("IsFlagOn is not implemented");
        }

        /// <summary>
        /// This is just a temporary solution to check whether the input switch version can be supported.
        /// This will be rewritten when the configurator design is finalized.
        /// </summary>
        /// <returns>
        /// True if the given version can be supported
        /// False otherwise
        /// </returns>
        public virtual bool IsSoftwareSupported()
        {
            throw new NotImplementedException();
        }   // End IsSoftwareSupported


        /// <summary>
        /// Check is it is in Use by processing
        /// the Galdevia::CommonModel::Table::Open(<formName>)
        /// returning FALSE means the form is in use.
        ///  Most of the forms names are the same with the table names
        /// </summary>
        /// <param name="formName"> string </param>
        /// <returns>logical TRUE => used</returns>
        public bool IsTableInUsed(string formName)
        {
            string filePath = GetPath(formName);
            if (File.Exists(filePath))
            {
                Table tbl = new TableClass();
                // A failed Open counts as the table being held elsewhere; a successful Open is
                // closed again at once. A missing file counts as not in use.
                if (!tbl.Open(formName, filePath))
                    return true;
                tbl.Close();

            }
            return false;
        }

        public virtual bool MultiFilterRecord(TableRecord record, int index, ArrayList filterFields)
        {
            if (filterFields == null || filterFields.Count==0)
                return false;
            // A record is kept only if every filter passes: the first filter that rejects ends the
            // loop and drops it. A null or empty list keeps everything.
            for (int i = 0; i < filterFields.Count; i++)
            {
                StepField filterField = (StepField)filterFields[i];
                if(FilterRecord(record,index,filterField))
                    return true;
            }
            return false;
        }
        public virtual bool MultiFilterRecord(NetTableRecord record, int index, ArrayList filterFields)
        {
            // Same logic for records loaded through LoadForm.
            if (filterFields == null || filterFields.Count == 0)
                return false;
            for (int i = 0; i < filterFields.Count; i++)
            {
                StepField filterField = (StepField)filterFields[i];
                if (FilterRecord(record, index, filterField))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a per-device table name from mappingName and DeviceName, then fills it through
        /// DoPopulateMappingTable, which first empties any earlier contents.
        /// </summary>
        public virtual void PopulateMappingTable(string mappingName, SortedList list, bool hasNewValue, bool prevailing)
        {
            //We need both hasNewValue and prevailing at this stage.  But if we really need prevailing,
            //then has new value is irrevalant.

            string tableName = MappingTable.GetMappingTableName(mappingName, DeviceName);
            DoPopulateMappingTable(tableName, list, hasNewValue, prevailing);
        }

        public virtual ArrayList ReadMultArrayFields(string formName, ArrayList fieldNames, TableRecord record)
        {
            // Only pairs and triples are accepted, because ReadMultFieldsInEntry builds either
            // Pair or Triplet results.
            if ((fieldNames.Count != 2) && (fieldNames.Count != 3))
            {
                throw new Exception("ReadMultFieldsInEntry function should takes fields with length of 2 or 3");
            }

            // GetFormFields returns matches in the form's own order, so fieldNames has to list the
            // fields in the order the form defines them.
            IEnumerator formFieldEnum = GetFormFields(formName, fieldNames).GetEnumerator();

            ArrayList list = new ArrayList();

            bool bFoundIt = true;

            while (formFieldEnum.MoveNext())
            {
                Field formField = (Field)formFieldEnum.Current;

                // The scan skips ahead to each definition named like the first requested field;
                // the matched definitions after it then have to be exactly the remaining names,
                // one after another.
                if (formField.Name != (string)fieldNames[0])
                {
                    continue;
                }

                ArrayList formFields = new ArrayList();
                formFields.Add(formField);

                // With fieldNames A, B, C and form order A, B, C one group is found; with form
                // order A, C, B the second step compares C with B, sets bFoundIt false and throws
                // below.
                for (int i = 1; i < fieldNames.Count; i++)
                {
                    if (formFieldEnum.MoveNext())
                    {
                        formField = (Field)formFieldEnum.Current;

                        if (formField.Name == (string)fieldNames[i])
                        {
                            formFields.Add(formField);
                        }
                        else
                        {
                            bFoundIt = false;
                        }
                    }
                    else
                    {
                        bFoundIt = false;
                    }
                }

                if (bFoundIt)
                {
                    // Each complete group appends its slots' pairs or triplets to the same list,
                    // so a form that defines the first field twice adds two groups.
                    ReadMultFieldsInEntry(formName, formFields, record, list);
                }
                else
                {
                    throw new Exception(string.Format("Feids in form {0} are incorrect configured", formName));
                }

            }

            return list;
        }

        public SortedList ReadMultiArrayForm(string formName, StepField tableNumField, ArrayList formFields)
        {
            string formPath = GetPath(formName);

            // The sum of all array sizes gives the width of one table block; fields without an
            // array size add nothing to it.
            int maxArraySize = 0;
            for (int i = 0; i < formFields.Count; i++)
            {
                Field formField = (Field)formFields[i];
                if (!formField.IsFieldArraySizeNull())
                {
                    maxArraySize += formField.FieldArraySize;
                }
            }

            TableRecords records = OpenForm(formPath);
            if (records == null)
            {
                return null;
            }

            SortedList list = new SortedList();
            foreach (TableRecord record in records)
            {
                // Every record has to hold a parseable table number, or Int32.Parse throws and the
                // whole read stops.
                int tableNum = Int32.Parse(record.Get(Field.GetFid(tableNumField.Fid)));

                int arrayBase = 0;
                for (int i = 0; i < formFields.Count; i++)
                {
                    Field formField = (Field)formFields[i];
                    ArrayList fields = ReadSingleArrayFields(formField, record, true);
                    if (fields != null)
                    {
                        for (int j = 0; j < fields.Count; j++)
                        {
                            Pair field = (Pair)fields[j];
                            // Folds table number, field and slot into one 1-based index: sizes 10
                            // and 5 give a block of 15, so table 2, second field, slot 3 gives 1 +
                            // 3 + 10 + 15 = 29.
                            int index = 1 + Int32.Parse(field.First.ToString()) + arrayBase + (maxArraySize * (tableNum - 1));
                            // Keys are strings, so the SortedList orders them as text, with "10"
                            // before "9", and a repeated index makes Add throw.
                            list.Add(index.ToString(), field.Second);
                        }
                    }
                    // Moves the offset to where the next field's slots start within the block.
                    arrayBase += formField.FieldArraySize;
                }
            }

            return list;

        }

        public virtual ArrayList ReadSingleArrayFields(Field formField, TableRecord record, bool getIndex)
        {
            ArrayList list = new ArrayList();

            Int32 arraySize = 1;
            Int32 baseIndex = 0;
            if (!formField.IsFieldArraySizeNull())
            {
                arraySize = formField.FieldArraySize;
                baseIndex = formField.FieldArrayIndexBase;
            }
            for (int i = baseIndex; i < arraySize; i++)
            {
                string value = record.Get(Field.GetFid(formField.Fid) + i);
                // Empty slots are skipped rather than added, so the list holds only filled slots
                // and the slot numbers can have gaps.
                if (value == string.Empty)
                {
                    continue;
                }

                Pair field;
                // With getIndex the first item is the int slot number, which ReadMultiArrayForm
                // parses back; otherwise it is the field name.
                if (getIndex)
                {
                    field = new Pair(i, value);
                }
                else
                {
                    field = new Pair(formField.Name, value);
                }
                list.Add(field);

            }

            return list;
        }

        public virtual ArrayList ReadSingleArrayFields(StepField valueField, StepField filterField, string formName, TableRecord record)
        {
            ArrayList list = new ArrayList();

            // Array size and base come from the form's definition of the value field, looked up by
            // name.
            Field fld = AbstractDataset.Instance.GetForm(formName).FindField(valueField.Name);
            Int32 arraySize = 1;
            Int32 baseIndex = 0;
            if (!fld.IsFieldArraySizeNull())
            {
                arraySize = fld.FieldArraySize;
                baseIndex = fld.FieldArrayIndexBase;
            }
            for (int i = baseIndex; i < arraySize; i++)
            {
                string value = record.Get(Field.GetFid(valueField.Fid) + i);
                if (value == string.Empty)
                {
                    continue;
                }

                // The filter is tested at the same slot index i, so a value is kept only when its
                // companion filter slot passes; a null filterField keeps every filled value, and
                // the result holds plain strings.
                if (!FilterRecord(record, i, filterField))
                {
                    list.Add(value);
                }
            }

            return list;
        }

        public bool ReplaceOldIndices(string formName, ArrayList stepFields, SortedList oldNewPairs, Report report)
        {
            TableRecords records = OpenForm(GetPath(formName));
            if (records == null)
            {
                // A missing form counts as success with nothing to do.
                return true;
            }

            AbstractDataset.Instance.GetForm(formName);

            foreach (TableRecord record in records)
            {
                int fid = 0;
                string strValue = null;
                SortedList recordValues = new SortedList();

                // First pass: for each old index, the values of all step fields at that slot are
                // saved and removed before anything is written.
                foreach (string oldKey in oldNewPairs.Keys)
                {
                    // Keys and values of oldNewPairs have to parse as integers, or Int32.Parse
                    // throws.
                    int index = Int32.Parse(oldKey);
                    ArrayList keyRecords = new ArrayList();
                    for (int j = 0; j < stepFields.Count; j++)
                    {
                        fid = Field.GetFid(((StepField)stepFields[j]).Fid) + index;
                        keyRecords.Add(record.Get(fid));
                        record.Remove(fid);
                    }
                    recordValues.Add(oldKey, keyRecords);
                }

                // Second pass writes the saved values at the new indices. Reading everything first
                // lets indices swap: with pairs 1→2 and 2→1, slot 1's values land in slot 2 and
                // slot 2's in slot 1 without either overwriting the other.
                foreach (string oldKey in oldNewPairs.Keys)
                {
                    int index = Int32.Parse(oldNewPairs[oldKey].ToString());
                    ArrayList keyRecords = (ArrayList)recordValues[oldKey];
                    for (int j = 0; j < stepFields.Count; j++)
                    {
                        fid = Field.GetFid(((StepField)stepFields[j]).Fid) + index;
                        strValue = (string)keyRecords[j];
                        record.Set(fid, strValue);
                    }
                }

                // Every record is marked as not generated, whether or not any of its slots held
                // values.
                SetGenerated(record, false);
            }

            // Reported once per pair for the whole form, not once per record.
            foreach (string oldKey in oldNewPairs.Keys)
            {

                string desc = string.Format("Replace index {0} with index {1} in form: {2}, switch: {3}",
                    oldKey,
                    oldNewPairs[oldKey].ToString(),
                    formName,
                    DeviceName);

                ReportAndLog(desc, "Index", formName, report);
            }

            // A failed save is only logged by SaveForm; this method still returns true.
            SaveForm(records, GetPath(formName));

            return true;
        }

        /// <summary>
        /// The API is mainly to support the 2 step mapping:
        /// first step: get the records with the key values in the target form of the mapping(ACDNo in cmsVDN fir example )
        /// second step: replace the SINGLE field that mapped to the ACDNo, but only for these SELECTED records
        /// During both of the 2 steps, we should also 
        /// take care of the following record FILTERS: cover ACD validation,and also out VDN ranges
        ///
        /// The API is very similar to the API ReplaceOldValues, but although the ReplaceOldvalues can calll the filters 
        ///   to filter the records, we still want to REUSE the MappingField function in ReplaceOldValues:
        ///   The reason why we do NOT want to craete this x-field problem to extract the value to support filter
        ///   in 2 steps mapping is that the PAIR filters (for cor) require to load the value mapping file to filter the record.
        ///   it would be a overkill to load the value mapping file in the extrac old value step.
        /// 
        /// </summary>
        public bool ReplaceOldValues(string formName, ArrayList stepFields, ArrayList filteFields,
            SortedList oldNewPairs, bool bGenerated, Report report)
        {

            // Loaded as NetTableRecords so the whole table can be rewritten by the List overload
            // of SaveForm; a missing form returns true.
            List<NetTableRecord> records = LoadForm(GetPath(formName));
            if (records == null)
            {
                return true;
            }

            Form form = AbstractDataset.Instance.GetForm(formName);
            foreach (NetTableRecord record in records)
            {
                // For forms whose name contains "cms ", only records whose first step field equals
                // m_sourceACDNo are mapped. That field is set by ExtractSingleFieldMappedList, so
                // that call has to come first.
                if(formName.Contains("cms "))
                {
                    int fid = Field.GetFid(((StepField)stepFields[0]).Fid);
                    string val = record.Get(fid);
                    if (val != m_sourceACDNo)
                    {
                        continue;
                    }
                }

                for (int i = 0; i < stepFields.Count; i++)
                {
                    // mapping field for fields except 'ACD Number'
                    StepField stepField = (StepField)(stepFields[i]);
                    Field fld = form.FindField(stepField.Name);
                    // The ACD Number field serves only as the record selector above and is never
                    // remapped.
                    if (fld.Name.Equals("ACD Number"))
                        continue;
                    int arraySize = 1;
                    int baseIndex = 0;
                    if (!fld.IsFieldArraySizeNull())
                    {
                        arraySize = fld.FieldArraySize;
                        baseIndex = fld.FieldArrayIndexBase;
                    }
                    int fid = Field.GetFid(stepField.Fid);
                    for (int j = baseIndex; j < arraySize; j++)
                    {
                        // Each slot of the field goes through MappingField, which applies the
                        // filters and replaces the value when oldNewPairs has an entry for it.
                        MappingField(record, formName, stepField, filteFields, fid, j,
                            oldNewPairs, bGenerated, report);
                    }
                }
            }

            // Every record, changed or not, is written back.
            SaveForm(records, GetPath(formName));

            return true;   // No ERRORS!!! for now.
        }

        /// <summary>
        /// This API supports filters for multiple fields in the filter field array
        /// Please not this API will no use the filteValue
        /// </summary>
        public bool ReplaceOldValues(string formName, ArrayList filterFields, StepField valFilterField,
            StepField targetField, SortedList oldNewPairs, bool bGenerated, Report report, DataTable table)
        {

            // Uses the TableRecords path of MappingField and the TableRecords overload of
            // SaveForm.
            TableRecords records = OpenForm(GetPath(formName));
            if (records == null)
            {
                return true;
            }
            Form form = AbstractDataset.Instance.GetForm(formName);
            // Size and base come from the target field alone; both filters are tested at the same
            // slot index.
            Field fld = form.FindField(targetField.Name);
            int arraySize = 1;
            int baseIndex = 0;
            if (!fld.IsFieldArraySizeNull())
            {
                arraySize = fld.FieldArraySize;
                baseIndex = fld.FieldArrayIndexBase;
            }
            int fid = Field.GetFid(targetField.Fid);
            foreach (TableRecord record in records)
            {
                for (int j = baseIndex; j < arraySize; j++)
                {
                    // check list vs single record filters
                    if (MultiFilterRecord(record, j, filterFields) == true)
                        continue;
                    if (FilterRecord(record, j, table, valFilterField.Value, valFilterField) == true)//filter out record.
                        continue;
                    // filteFields is null here, so MappingField's own filter check keeps every
                    // slot and ExtraInfo adds nothing to the report text.
                    MappingField(record, formName, targetField, null, fid, j, oldNewPairs, bGenerated, report);
                }
            }

            SaveForm(records, GetPath(formName));

            return true;   // No ERRORS!!! for now.
        }

        public void ReportAndLog(string oldVal, string newVal, string fieldName, string formName, Report report)
        {
            string type = "switch";
            // Any form name containing "cms" is labelled cms in the text; all others are labelled
            // switch.
            if (formName.Contains("cms"))
                type = "cms";
            string desc = string.Format("Replaced field value {0} with {1} in form: {2}, {3}: {4}",
                oldVal,
                newVal,
                formName,
                type,
                DeviceName);
            ReportAndLog(desc, fieldName, formName, report);
        }

        public void ReportAndLog(string desc, string fieldName, string formName, Report report)
        {
            //update web report row
            if (report != null)
            {
                // The report row is optional; the Info log entry below is always written, with an
                // empty argument list.
                report.AddMergeReportRow(DeviceName, formName, fieldName, desc);
            }

            //update log/console
            Log.Instance().LogEvent(Severity.Info, false, desc, new object[] { });
        }

        public static bool FilterValue(string inputVal, StepField filterField)
        {
            // Equal is the default mode. The FilterMode text is parsed case-insensitively, so
            // "startswith" is accepted.
            FilterMode filterMode = FilterMode.Equal;
            try
            {
                if (!filterField.IsFilterModeNull())
                {
                    filterMode = (FilterMode)Enum.Parse(typeof(FilterMode), filterField.FilterMode, true);
                }
            }
            catch
            {
                throw new ArgumentException("Unknown Filter Mode specified!", filterMode.ToString());
            }

            // With no filter text nothing is filtered out, except in IsNumeric mode, which does
            // not use the filter text.
            if ((filterField.IsFilterNull()) && (filterMode != FilterMode.IsNumeric))
            {
                return false;
            }

            // filter and the fidVal are not EQUAL...  
            string inVal = inputVal.ToUpper();
            // Both sides are uppercased, so every comparison below ignores case.
            string filterVal = filterField.Filter.ToUpper();

            // Each case returns true to drop the value; StartsWith with filter "S" keeps "SUNDAY"
            // and drops "MONDAY".
            switch (filterMode)
            {
                case FilterMode.NotEqual:
                    return inVal.Equals(filterVal);

                /*
                 * This operation is required in case of
                 * Translations where we have to replace just the trailing 
                 * strings and no others e.g. replace only "s" with "sunday"
                 * but not "Monday".
                 */
                case FilterMode.StartsWith:
                    return !inVal.StartsWith(filterVal);

                case FilterMode.EndsWith:
                    return !inVal.EndsWith(filterVal);

                case FilterMode.NotContain:
                    return ((inVal.IndexOf(filterVal) <= -1));

                case FilterMode.NotContainValuesOnFile:
                    // Containment is reversed here: the value is dropped unless it occurs inside
                    // the filter text, so filter "A,B,C" keeps "B".
                    return ((filterVal.IndexOf(inVal) <= -1));

                case FilterMode.Contain:
                    return (inVal.IndexOf(filterVal) <= -1);

                case FilterMode.IsNumeric:
                    // Text that UInt32.Parse rejects with FormatException is dropped; parseable
                    // numbers are kept.
                    try
                    {
                        UInt32.Parse(inVal);
                        return false;
                    }
                    catch (FormatException)
                    {
                        return true;
                    }

                default:
                    // Equal and any other mode drop the value unless it matches the filter
                    // exactly, ignoring case.
                    return !inVal.Equals(filterVal);
            }
        }

        public static TableRecord FindRecordWithKey(TableRecords records, int keyFid, string requiredKey)
        {
            // Returns the first record, in load order, whose key field equals requiredKey by
            // ordinal string equality, or null if there is none.
            foreach (TableRecord record in records)
            {
                if (record.Get(keyFid) == requiredKey)
                {
                    return record;
                }
            }

            return null;
        }

        public static bool GetValueFromRecordWithKey(TableRecords table, int keyFid, string requiredKeyVal, int valueFid, out string value)
        {
            value = null;
            // False for a null table and for no matching record; value stays null in both cases.
            if (table == null)
            {
                return false;
            }

            TableRecord record = FindRecordWithKey(table, keyFid, requiredKeyVal);
            if (record != null)
            {
                value = record.Get(valueFid);
                return true;
            }

            return false;
        }

        public static ArrayList GetFormFields(string formName, ArrayList fieldNames)
        {
            ArrayList retFields = new ArrayList();

            ArrayList formFields = AbstractDataset.Instance.GetForm(formName).Fields;
            // The form's fields form the outer loop and the wanted names the inner one, so results
            // follow the form's order rather than fieldNames, and a name absent from the form is
            // dropped without notice.
            for (int i = 0; i < formFields.Count; i++)
            {
                foreach (string fieldName in fieldNames)
                {
                    if (((Field)formFields[i]).Name == fieldName)
                    {
                        retFields.Add(formFields[i]);
                        break;
                    }
                }
            }

            // Throws only when none of the names match; partial matches are returned as they are.
            if (retFields.Count != 0)
            {
                return retFields;
            }
            else
            {
                throw new Exception(string.Format("Step parameters fields do not match what in form {0}", formName));
            }
        }

        public static ArrayList GetFormRowKeyFields(string formName)
        {
            ArrayList keyFields = new ArrayList();

            ArrayList formFields = AbstractDataset.Instance.GetForm(formName).Fields;
            for (int i = 0; i < formFields.Count; i++)
            {
                Field oneField = (Field)formFields[i];
                // Compares the field's type text with the RowKey enum name and skips fields
                // without a type; the result lists field names, not Field objects.
                if ((!oneField.IsFiedTypeNull()) &&
                    (oneField.Type.ToString() == FieldType.RowKey.ToString()))
                {
                    keyFields.Add(oneField.Name);
                }
            }

            if (keyFields.Count != 0)
            {
                return keyFields;
            }
            else
            {
                throw new Exception(string.Format("Form {0} does not define row keys.", formName));
            }
        }

        public static PlatformType GetPlatform(string configPath)
        {
            int platform = 0;

            try
            {
                // Reads the platform number from the first record of the customer-options form; a
                // missing form, a missing field and non-numeric text all end in the
                // MissingFieldException below.
                platform = Int32.Parse(GetFormField(configPath, "system-parameters customer-options", 1812266752));
            }
            catch
            {
                throw new MissingFieldException(
                    string.Format("Missing or invalid platform field in {0}!", "system-parameters customer-options"));
            }

            try
            {
                // An ID shared by two platforms is first resolved against the contents of another
                // form.
                if (Enum.IsDefined(typeof(ConflictingPlatformID), platform))
                    platform = ResolveSameIDPlatforms(configPath, platform);
            }
            catch
            {
                throw new Exception(
                    String.Format("Error resolving conflict having platform number {0}", platform));
            }

            // After resolution the number has to be a defined PlatformType, or
            // PlatformNotSupportedException is thrown.
            if (!(Enum.IsDefined(typeof(PlatformType), platform)))
            {
                throw new PlatformNotSupportedException(
                    string.Format("Unknown platform type '{0}' in '{1}!", platform, "system-parameters customer-options"));
            }

            return (PlatformType)platform;
        }

        public static bool SaveForm(TableRecords records, string formPath)
        {
            try
            {
                // Errors are logged and turned into false instead of being thrown.
                records.Save(formPath);
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, true, "Failed to save form '{0}'! {1}",
                    new object[] { Path.GetFileNameWithoutExtension(formPath), e.Message });
                return false;
            }

            return true;
        }

        public static bool SaveForm(List<NetTableRecord> records, string formPath)
        {
            try
            {
                string tableName = System.IO.Path.GetFileNameWithoutExtension(formPath);

                PVN.Table tbl = new PVN.TableClass();
                // A failed Open counts as the table being held elsewhere and is logged through the
                // outer catch.
                if (!tbl.Open(tableName, formPath))
                    throw new TableInUseException(tableName);

                try
                {
                    // All existing rows are removed and each record appended again, so the file
                    // ends up holding the list's records in list order.
                    tbl.RemoveAll();
                    foreach (NetTableRecord record in records)
                    {
                        // Records with no fields are not written.
                        if (record.FieldCnt() > 0)
                        {
                            Array aa_fields = new Array[record.FieldCnt()];
                            Array sa_data = new Array[record.FieldCnt()];
                            // GetData fills fid and value arrays, which are copied into typed int
                            // and string arrays for AppendAsArray.
                            record.GetData(ref aa_fields, ref sa_data);
                            Array sa_fields = Array.CreateInstance(typeof(string), record.FieldCnt());
                            Array saRetFids = Array.CreateInstance(typeof(int), record.FieldCnt());
                            for (int i = 0; i < record.FieldCnt(); i++)
                            {
                                sa_fields.SetValue(sa_data.GetValue(i), i);
                                saRetFids.SetValue(aa_fields.GetValue(i), i);
                            }

                            tbl.AppendAsArray(ref saRetFids, ref sa_fields);
                            // Lets the Windows Forms message loop run between records so the user
                            // interface keeps responding during long saves.
                            Application.DoEvents();
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    // The table is closed whether or not appending failed; the outer catch then
                    // logs and returns false.
                    tbl.Close();
                }
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, true, "Failed to save form '{0}'! {1}",
                    new object[] { Path.GetFileNameWithoutExtension(formPath), e.Message });
                return false;
            }

            return true;
        }

        public static void SetGenerated(TableRecord record, bool generated)
        {
            // fid 1 of each record holds the generated flag as "y" or "n".
            record.SetAppend(1, generated ? "y" : "n");
        }

        public static void SetGenerated(NetTableRecord record, bool generated)
        {
            // Same flag as the TableRecord overload, written with Set rather than SetAppend.
            record.Set(1,generated ? "y" : "n");
        }

        public static TableRecords OpenForm(string filePath)
        {
            // A missing file gives a warning and null, which callers treat as nothing to do; a
            // file that exists but fails to load is logged and rethrown.
            if (!File.Exists(filePath))
            {
                LogFormNotPresent(filePath);
                return null;
            }

            TableRecords retVal = new TableRecords();

            try
            {
                retVal.Load(filePath);
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, true, e.Message);
                throw e;
            }

            return retVal;
        }

        public static List<NetTableRecord> LoadForm(string filePath)
        {
            // Same missing-file rule as OpenForm, but returns NetTableRecord objects read row by
            // row through the table object.
            if (!File.Exists(filePath))
            {
                LogFormNotPresent(filePath);
                return null;
            }

            List<NetTableRecord> retVal = new List<NetTableRecord>();

            try
            {
                PVN.Table tbl = new PVN.TableClass();

                try
                {
                    string tableName = System.IO.Path.GetFileNameWithoutExtension(filePath);

                    if (!File.Exists(filePath))
                        throw new FileNotFoundException(string.Format("Table {0} not found!", tableName));

                    if (!tbl.Open(tableName, filePath))
                        throw new TableInUseException(tableName);

                    // Starts at the first row and reads one record per ReadInArray call until Eof,
                    // so each call has to advance the cursor for the loop to end.
                    tbl.First();

                    while (!tbl.Eof)
                    {
                        System.Array  fields = new Array[10000];
                        System.Array data = new Array[10000];

                        tbl.ReadInArray(out fields, out data);

                        NetTableRecord record = new NetTableRecord(fields, data);

                        retVal.Add(record);
                        Application.DoEvents();
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    // The table is closed on every path; errors are logged once by the outer catch
                    // and rethrown.
                    if (tbl != null)
                        tbl.Close();
                }
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent( Severity.Error, true, e.Message);
                throw e;
            }

            return retVal;
        }

        public static TableRecords ReadFormFids(string filePath, object saRetFids)
        {
            // Like OpenForm, but only the fids in saRetFids are loaded.
            if (!File.Exists(filePath))
            {
                LogFormNotPresent(filePath);
                return null;
            }

            TableRecords retVal = new TableRecords();

            try
            {
                retVal.LoadFids(filePath, saRetFids);
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, true, e.Message);
                throw e;
            }

            return retVal;
        }

        public static string GetFormField(string configPath, string formName, int fid)
        {
            // Same path rule as GetPath but for any configPath, so it works without a device
            // object, as GetPlatform and ResolveSameIDPlatforms need.
            string filePath = Path.Combine(configPath, formName + ".tbl");
            string retVal = null;


            if (!File.Exists(filePath))
            {
                LogFormNotPresent(filePath);
                return null;
            }

            TableRecords records = new TableRecords();

            try
            {
                records.Load(filePath);
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, true, e.Message);
                throw e;
            }

            try
            {
                // Reads the first record only; no records, a missing field or a null value all
                // become MissingFieldException.
                retVal = records[0].Get(fid).ToString();
            }
            catch
            {
                throw new MissingFieldException(string.Format("Missing or invalid field in {0}!", formName));
            }

            return retVal;
        }

        public static bool FormContainsKey(TableRecords form, string keyValue, int fid)
        {
            // A null form counts as not containing the key.
            if (form == null)
            {
                return false;
            }

            foreach (TableRecord record in form)
            {
                if (record.Get(fid) == keyValue)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion Public Methods

        #region Protected Methods

        protected void AddToSwapList(TableRecord record, int fid, SortedList list)
        {
            // Keyed by fid: null and empty values are skipped, and adding the same fid twice
            // throws from SortedList.Add.
            string value = record.Get(fid);
            if (value != null && value != string.Empty)
            {
                list.Add(fid, value);
            }
        }

        protected string ExtraInfo(string formName, ArrayList filteFields, int index, TableRecord record)
        {
            string bdString = "";
            if (filteFields == null || filteFields.Count < 1)
                return bdString;
            StepField field = (StepField)filteFields[0];
            // Extra text is produced only for form "station" when the first filter field is
            // "Button Assignments"; a slot holding "abc" yields "(Button Detail - abc)", which
            // MappingField appends to the field name in report rows.
            if (formName != "station" || field.Name != "Button Assignments")
                return bdString;
            bdString = record.Get(Field.GetFid(field.Fid) + index);
            bdString = string.Format("(Button Detail - {0})", bdString);
            return bdString;
        }

        protected string ExtraInfo(string formName, ArrayList filteFields, int index, NetTableRecord record)
        {
            string bdString = "";
            if (filteFields == null || filteFields.Count < 1)
                return bdString;
            StepField field = (StepField)filteFields[0];
            // Same rule as the TableRecord overload.
            if (formName != "station" || field.Name != "Button Assignments")
                return bdString;
            bdString = record.Get(Field.GetFid(field.Fid) + index);
            bdString = string.Format("(Button Detail - {0})", bdString);
            return bdString;
        }

        protected string GetNewPortValue(string oldFieldVal, SortedList oldNewPairs)
        {
            string newFieldVal = null;

            for (int i = 0; i < oldNewPairs.Count; i++)
            {
                string key = (string)oldNewPairs.GetKey(i);
                // Splits the leading number off the port: "12A03" gives the value 12 and a digit
                // count of 2.
                Pair pair = GetSuffixInt(oldFieldVal);
                // Keys are parsed as integers, so key "012" also matches 12, and a non-numeric key
                // makes int.Parse throw.
                if((pair != null) && ((int)pair.First == int.Parse(key)))
                {
                    newFieldVal = (string)oldNewPairs.GetByIndex(i);
                    // The new number is left-padded with zeros to the old digit count and the rest
                    // of the old value is kept: "12A03" with 12→5 gives "05A03", while a longer
                    // number is not cut, so 12→123 gives "123A03".
                    newFieldVal = newFieldVal.PadLeft((int)pair.Second, '0') + oldFieldVal.Remove(0, (int)pair.Second);
                    break;
                }
            }

            return newFieldVal;
        }

        protected string GetNewDestinationValue(string oldFieldVal, SortedList oldNewPairs)
        {
            string newFieldVal = null;
            // Matches ~L followed by one or more digits.
            Regex rx = new Regex("~L[0-9]+");
             string strLVDNNumber = rx.Match(oldFieldVal).Value;
             if(!string.IsNullOrEmpty(strLVDNNumber) && (strLVDNNumber.Length > 2))
             {
                 string number = strLVDNNumber.Substring(2);

                 for (int i = 0; i < oldNewPairs.Count; i++)
                 {
                     string key = (string)oldNewPairs.GetKey(i);
                     // Numbers compare as integers, so "~L007" matches key "7".
                     if(int.Parse(number) == int.Parse(key))
                     {
                         newFieldVal = "~L" + (string)oldNewPairs.GetByIndex(i);
                         // Only the first ~L number is replaced: "abc~L12xyz" with 12→34 becomes
                         // "abc~L34xyz".
                         newFieldVal = rx.Replace(oldFieldVal, newFieldVal, 1);
                         break;
                     }
                 }
             }

            return newFieldVal;
        }

        protected string GetNewPrefixValue(string oldFieldVal, string prefix, SortedList oldNewPairs)
        {
            // Both the match and the result carry the prefix: with prefix "T" and pair 5→9, "T5"
            // becomes "T9", while a bare "5" or "T05" returns null.
            string newFieldVal = null;

            for (int i = 0; i < oldNewPairs.Count; i++)
            {
                string key = (string)oldNewPairs.GetKey(i);
                key = prefix + key;
                if (oldFieldVal == key)
                {
                    newFieldVal = prefix + (string)oldNewPairs.GetByIndex(i);
                    break;
                }
            }

            return newFieldVal;
        }

        protected Pair GetSuffixInt(string port)
        {
            // Returns the leading digits as an int together with their count, so "12A03" gives
            // (12, 2). A string that starts with a non-digit, an all-digit string and an empty
            // string all return null, because index stays 0.
            int index = 0;

            for (int i = 0; i < port.Length; i++)
            {
                if (!Char.IsDigit(port, i))
                {
                    index = i;
                    break;
                }
            }

            if (index > 0)
            {
                return new Pair((int.Parse(port.Substring(0, index))), index);
            }
            else //invalid string 
            {
                return null;
            }
        }

        protected static void LogFormNotPresent(string filePath)
        {
            //remove prefix path to avoid too long line
            string[] paths = filePath.Split(new char[] {'\\'});
            string realPath = "";
            // Paths with up to four backslash-separated parts are logged whole; longer ones keep
            // only the last four, so C:\a\b\c\d\e.tbl is logged as b\c\d\e.tbl.
            if (paths.Length <= 4)
            {
                realPath = filePath;
            }
            else
            {
                // Remove the path information before the last 4 paths
                for (int i = paths.Length-4; i < paths.Length; i++)
                {
                    realPath = Path.Combine(realPath, paths[i]);
                }
            }
            Log.Instance().LogEvent(Severity.Warning, true, "Form '{0}' does not exist", new object[] { realPath });
        }



        protected virtual bool MappingField(TableRecord record, string formName, StepField stepField, ArrayList filteFields,
            int baseFid, int index, SortedList oldNewPairs, bool bGenerated, Report report)
        {
            // Filtered slots and empty slots are left untouched; the method returns true on every
            // path.
            if (MultiFilterRecord(record, index, filteFields))
            {
                return true;
            }

            int fid = baseFid + index;
            string fidVal = record.Get(fid);
            if (fidVal == null || fidVal == string.Empty)
            {
                return true;
            }

            // The field definition is looked up by name so that its type can select the mapping
            // rule.
            Field fld = AbstractDataset.Instance.GetForm(formName).FindField(stepField.Name);
            String newFidVal = null;
            if (!stepField.IsValueModeNull())
            {
                // See bug 89051 to understand why we do this. Briefly
                // if we don't do this then we get value mismatches 
                // between the oldnewvalue and the value we read in.
                // The old new value read in, is a number. something like 2
                // but the value read in, is 2 preceeded by a lot of zeros
                // so we trim the zeros.
                if (stepField.ValueMode == ValueMode.Number.ToString())
                {
                    // Normalises a field whose ValueMode is Number, so "0002" becomes "2";
                    // non-numeric text throws here.
                    fidVal = Int32.Parse(fidVal).ToString();
                }
            }

            // Rules in order: Port type through GetNewPortValue, TypeIdAtStart type by splitting
            // letters from digits, the RouteTo Number Dest field through GetNewDestinationValue, a
            // step field with a Value through GetNewPrefixValue, and otherwise an exact
            // GetNewValue lookup.
            if (!fld.IsFiedTypeNull() && fld.Type == FieldType.Port.ToString())
            {
                newFidVal = GetNewPortValue(fidVal, oldNewPairs);
            }
            else if (!fld.IsFiedTypeNull() && fld.Type == FieldType.TypeIdAtStart.ToString())
            {
                string alphaPart = "";
                bool isNumeric = false;
                string numPart = "";

                // Everything from the first digit on, including later letters, is the number part:
                // "AB12C" gives alphaPart "AB" and numPart "12C", and with a pair 12C→7 the result
                // is "AB7".
                for (int i = 0; i < fidVal.Length; i++)
                {
                    if (Char.IsDigit(fidVal,i))
                    {
                        isNumeric = true;
                    }

                    if (isNumeric)
                    {
                        numPart += fidVal[i].ToString();
                    }
                    else
                    {
                        alphaPart += fidVal[i].ToString();
                    }
                }

                newFidVal = GetNewValue(numPart, oldNewPairs);

                if (newFidVal != null)
                {
                    newFidVal = newFidVal.Insert(0, alphaPart);
                }
            }
            else if (fld.Name == "RouteTo Number Dest")
            {
                newFidVal = GetNewDestinationValue(fidVal, oldNewPairs);
            }
            else if (!stepField.IsValueNull())
            {
                newFidVal = GetNewPrefixValue(fidVal,
                    stepField.Value,
                    oldNewPairs);
            }
            else
            {
                newFidVal = GetNewValue(fidVal, oldNewPairs);
            }

            // Only a found mapping changes the record; the change is then reported with ExtraInfo
            // appended, and the record's generated flag is set from bGenerated.
            if (newFidVal != null)
            {
                record.Set(fid, newFidVal);
                string fieldDesc = stepField.Name + ExtraInfo(formName, filteFields, index, record);
                ReportAndLog(fidVal, newFidVal, fieldDesc, formName, report);

                // record should be set generated
                SetGenerated(record, bGenerated);
            }
            else
            {
                // could this be a trunk group with range trunk? (ie 1-2)
                if (!fld.IsFiedTypeNull() && fld.Type == "Trunk Group" && fidVal.Contains("-"))
                {
                    // Unmapped values are logged only for Trunk Group fields that contain a dash;
                    // every other miss passes without a message.
                    Log.Instance().LogEvent(Severity.Warning, true, "Could not map value '{0}' in form {1} of switch {2}.",
                        new object[] { fidVal, formName, DeviceName});
                }
            }

            return true;
        }

        protected virtual bool MappingField(NetTableRecord record, string formName, StepField stepField, ArrayList filteFields,
            int baseFid, int index, SortedList oldNewPairs, bool bGenerated, Report report)
        {
            // Same steps and rules as the TableRecord overload, for records loaded by LoadForm.
            if (MultiFilterRecord(record, index, filteFields))
            {
                return true;
            }

            int fid = baseFid + index;
            string fidVal = record.Get(fid);
            if (fidVal == null || fidVal == string.Empty)
            {
                return true;
            }

            Field fld = AbstractDataset.Instance.GetForm(formName).FindField(stepField.Name);
            String newFidVal = null;
            if (!stepField.IsValueModeNull())
            {
                // See bug 89051 to understand why we do this. Briefly
                // if we don't do this then we get value mismatches 
                // between the oldnewvalue and the value we read in.
                // The old new value read in, is a number. something like 2
                // but the value read in, is 2 preceeded by a lot of zeros
                // so we trim the zeros.
                if (stepField.ValueMode == ValueMode.Number.ToString())
                {
                    fidVal = Int32.Parse(fidVal).ToString();
                }
            }

            if (!fld.IsFiedTypeNull() && fld.Type == FieldType.Port.ToString())
            {
                newFidVal = GetNewPortValue(fidVal, oldNewPairs);
            }
            else if (!fld.IsFiedTypeNull() && fld.Type == FieldType.TypeIdAtStart.ToString())
            {
                string alphaPart = "";
                bool isNumeric = false;
                string numPart = "";

                for (int i = 0; i < fidVal.Length; i++)
                {
                    if (Char.IsDigit(fidVal, i))
                    {
                        isNumeric = true;
                    }

                    if (isNumeric)
                    {
                        numPart += fidVal[i].ToString();
                    }
                    else
                    {
                        alphaPart += fidVal[i].ToString();
                    }
                }

                newFidVal = GetNewValue(numPart, oldNewPairs);

                if (newFidVal != null)
                {
                    newFidVal = newFidVal.Insert(0, alphaPart);
                }
            }
            else if (fld.Name == "RouteTo Number Dest")
            {
                newFidVal = GetNewDestinationValue(fidVal, oldNewPairs);
            }
            else if (!stepField.IsValueNull())
            {
                newFidVal = GetNewPrefixValue(fidVal,
                    stepField.Value,
                    oldNewPairs);
            }
            else
            {
                newFidVal = GetNewValue(fidVal, oldNewPairs);
            }
            if(newFidVal != null)
            {
                record.Set(fid, newFidVal);
                string fieldDesc = stepField.Name + ExtraInfo(formName, filteFields, index, record);
                ReportAndLog(fidVal, newFidVal, fieldDesc, formName, report);

                // record should be set generated
                SetGenerated(record, bGenerated);
            }
            else
            {
                // could this be a trunk group with range trunk? (ie 1-2)
                if (!fld.IsFiedTypeNull() && fld.Type == "Trunk Group" && fidVal.Contains("-"))
                {
                    Log.Instance().LogEvent(Severity.Warning, true, "Could not map value '{0}' in form {1} of switch {2}.",
                        new object[] { fidVal, formName, DeviceName });
                }
            }

            return true;
        }

        //assume all feilds have the same array size
        //and theier array index start from the same base point
        protected void ReadMultFieldsInEntry(string formName, ArrayList fields, TableRecord record, ArrayList list)
        {
            int arraySize = ((Field)fields[0]).FieldArraySize;
            int baseIndex = ((Field)fields[0]).FieldArrayIndexBase;

            bool bSameArraySize = true;

            // The assumption is checked: any field with a different size or base makes the method
            // throw before anything is read.
            for (int j = 1; j < fields.Count; j++)
            {
                bSameArraySize &= ((arraySize == ((Field)fields[j]).FieldArraySize) && (baseIndex == ((Field)fields[j]).FieldArrayIndexBase));
            }

            if (!bSameArraySize)
            {
                throw new Exception(string.Format("The form {0} has incorrect multiple fields configuration", formName));
            }

            for (int i = baseIndex; i < arraySize; i++)
            {
                string value0 = record.Get(Field.GetFid(((Field)fields[0]).Fid) + i);
                // The first field decides whether a slot is in use; the other fields are read even
                // when they are empty.
                if (value0 == string.Empty)
                {
                    //nothing to interest
                    continue;
                }

                // Three fields give a Triplet and two a Pair, each holding the values in field
                // order.
                if (fields.Count == 3)
                {
                    Triplet field = new Triplet();

                    field.First = value0;
                    field.Second = record.Get(Field.GetFid(((Field)fields[1]).Fid) + i);
                    field.Third = record.Get(Field.GetFid(((Field)fields[2]).Fid) + i);
                    list.Add(field);
                }
                else if (fields.Count == 2)
                {
                    Pair field = new Pair();

                    field.First = value0;
                    field.Second = record.Get(Field.GetFid(((Field)fields[1]).Fid) + i);
                    list.Add(field);
                }
            }
        }

        #endregion Protected Methods

        /// <summary>
        /// get actual platform ID i.e. assist in fixing the duplicate id of different platforms from CM
        /// </summary>
        /// <param name="platform">actual platform id</param>
        /// <returns> platform ID from given switch configuration folder</returns>
        public static PlatformType GetActualPlatformID(PlatformType platform)
        {
            // Each listed type collapses to ES; every other value is returned unchanged.
            if ((platform == PlatformType.e3GS) ||
                (platform == PlatformType.EXC) ||
                (platform == PlatformType.SCX1000_30) ||
                (platform == PlatformType.SCX1000_31) ||
                (platform == PlatformType.SCX200_30) ||
                (platform == PlatformType.SCX200_31) ||
                (platform == PlatformType.SCX200_40) ||
                (platform == PlatformType.SCX200_41) ||
                (platform == PlatformType.SCX200_42) ||
                (platform == PlatformType.SCX400_30) ||
                (platform == PlatformType.SCX400_31) ||
                (platform == PlatformType.SCX400_40))
            {
                return (PlatformType.ES);
            }

            return platform;
        }



        /// <summary>
        /// Resolve the conflicts occurred due to use of the same ID for IPS/EIPS, SIP CMS/ Advanced Media Servers (AMS).
        /// The reason for using same ID is Galdevia SW is required to identify the devices
        /// </summary>
        /// <param name="configPath"> switch configuration path</param>
        /// <returns> Actual platform ID present in the switch</returns>
        /// renamed to avoid issue with IPS Configurator
        public static int ResolveSameIDPlatforms(string configPath, int platform)
        {
            string cap = null;

            /* Check if it is due to conflicting ID of IPS (Small/ET) and EIPS(Large)*/
            if ((ConflictingPlatformID.ET).Equals((ConflictingPlatformID)platform))
            {
                // Only the ET conflict is resolved, using the capacity text from the first record:
                // "Large" or "Larg" gives EIPS and "Small" gives ET. Any other text, a missing
                // form, or any other platform number returns the input unchanged.
                cap = GetFormField(configPath, "display capacity", 1247018752);
                if (cap == "Large" ||
                    cap == "Larg")
                {
                    // 23+old switches that doesn't support the changes.
                    platform = (int)PlatformType.EIPS;
                }
                else if (cap == "Small")
                {
                    platform = (int)PlatformType.ET;
                }
            }

            return platform;

        }   // End ResolveSameIDPlatforms

        /// <summary>
        /// Set by ExtractSingleFieldMappedList and read by the first ReplaceOldValues overload;
        /// until it is set, only records whose first step field reads as the empty string pass that
        /// overload's check.
        /// </summary>
        private string m_sourceACDNo = "";

    } // End BaseDevice

}   // End namespace

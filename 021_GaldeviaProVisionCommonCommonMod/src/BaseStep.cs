/*
 * Runs one project step, bound to a step row and to the BaseProject that created it. Run first
 * decides whether the step can be skipped or was completed by hand, otherwise calls OnRun, which a
 * derived step overrides to do the work; exceptions become a logged failure, a non-null
 * ReportErrorMsg on the project also forces failure, and every path that reaches the end logs the
 * outcome and raises a 100 percent Progress event. CanSkip combines the row's Automated flag with
 * IsPlatformSupported, which picks its check from the project type. Actions lists action
 * identifiers as an enum.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Data;

namespace Galdevia.ProVision.Common.CommonModel
{
    public class BaseStep
    {
        /// <summary>
        /// Stays null unless a derived step assigns it; StepName, CanSkip, Run and
        /// IsPlatformSupported dereference it without checks.
        /// </summary>
        protected Galdevia.ProVision.Common.CommonData.StepRow m_stepRow = null;
        /// <summary>
        /// Set through Project by BaseProject right after CreateStep, before Run is called.
        /// </summary>
        protected BaseProject m_project;
        protected Galdevia.ProVision.Common.CommonData.Report m_report;

        public event ProgressEventHandler Progress;

        public event ReportEventHandler StepReport;

        public event UserInputEventHandler UserInput;

        /// <summary>
        /// Protected, so only derived step classes can create instances.
        /// </summary>
        protected BaseStep()
        {
        }

        public string StepName
        {
            get 
            {
                return m_stepRow.Step;
            }
        }

        /// <summary>
        /// True only for automated rows the platform check rejects; a manual row is never
        /// skippable, and for an automated row the result is the negation of IsPlatformSupported.
        /// </summary>
        public virtual bool CanSkip 
        {
            get 
            {
                return (m_stepRow.Automated && !IsPlatformSupported());
            }
        }

        public virtual DataRelation ParameterType 
        {
            get 
            {
                return null;
            }
        }

        public BaseProject Project 
        {
            get 
            {
                return m_project;
            }
            set 
            {
                m_project = value;
            }
        }

        public virtual Galdevia.ProVision.Common.CommonData.Report Report 
        {
            get 
            {
                throw new Exception("Report is not implemented");
            }
        }

        /// <summary>
        /// Returns the first StepActionAttribute on the runtime type, including ones inherited from
        /// base classes; a type without one makes the [0] index throw IndexOutOfRangeException.
        /// </summary>
        protected StepActionAttribute StepAction
        {
            get
            {
                Type stepAttribute = typeof(StepActionAttribute);
                return (StepActionAttribute)(this.GetType().GetCustomAttributes(stepAttribute, true)[0]);
            }
        }

        /// <summary>
        /// Chooses the check by the project's type: migration and renumber projects ask the step
        /// row whether it supports the source platform's name, software upgrades ask the first
        /// source device, and merge, estimate, Modular_Messaging and CMSMigration projects always
        /// pass. An unknown type is logged as an error but still counts as supported, so such a
        /// step is never skipped.
        /// </summary>
        public virtual bool IsPlatformSupported() 
        {
            string sourceType;
            // The project is cast to Project. This fails at runtime if m_project is
            // any other BaseProject subtype.
            Galdevia.ProVision.Common.CommonData.ProjectType projectType = ((Project)m_project).CurrentProjectType;

            switch (projectType)
            {
                case Galdevia.ProVision.Common.CommonData.ProjectType.CCS_Migration:
                case Galdevia.ProVision.Common.CommonData.ProjectType.MSS_Migration:
                case Galdevia.ProVision.Common.CommonData.ProjectType.Migration:
                case Galdevia.ProVision.Common.CommonData.ProjectType.DeviceRenumber:
                    // The platform value is passed by its ToString name.
                    sourceType = ((Project)m_project).SourceConfigPlatform.ToString();
                    return m_stepRow.IsPlatformSupported(sourceType);

                case Galdevia.ProVision.Common.CommonData.ProjectType.Software_Upgrade:
                    // Only the first source device is consulted, so the project needs at least
                    // one.
                    return ((BaseDevice)((Project)m_project).SourceDevices[0]).IsSoftwareSupported();

                case Galdevia.ProVision.Common.CommonData.ProjectType.Merge:
                case Galdevia.ProVision.Common.CommonData.ProjectType.Estimate:
                case Galdevia.ProVision.Common.CommonData.ProjectType.Modular_Messaging:
                case Galdevia.ProVision.Common.CommonData.ProjectType.CMSMigration:
                    // There are no platform supported checks for MM & CMS projects, nor for merges
                    // and estimates: they have several sources, whose platforms are checked when
                    // the project is made, and no single source platform.
                    return true;

                default:
                    LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Error, @"The project type ""{0}"" is not defined", projectType);
                    return true;
            }
        }

        /// <summary>
        /// Order matters: the skip check, then the manual-completion check, then OnRun. Both early
        /// returns count as success and leave out the outcome logging and the 100 percent progress
        /// event at the end.
        /// </summary>
        public bool Run()
        {
            Cursor.Current = Cursors.WaitCursor;
            bool bResult = false;
            string message;
            try
            {
                // Handle the case when the automated steps are skipped.
                if (((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)(Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance)).CurrentStepNo != 0)
                {
                    // When the dataset's CurrentStepNo is 0 this test is not reached, so the first
                    // step runs even if CanSkip would be true.
                    if (CanSkip)
                    {

                        LogEvent("Skipped this step as it is not required for the source platform type.");
                        return true;
                    }
                }

                // A manual row with no action has nothing to execute, so reaching it is taken as
                // manual completion.
                if (m_stepRow.Automated == false && m_stepRow.IsActionNull())
                {
                    LogEvent("Manually completed.");
                    return true;
                }

                LogEvent("Started step execution.");

                // OnRun's return value is the step result unless an exception or ReportErrorMsg
                // below overrides it; the base OnRun throws, which lands in the catch as a
                // failure.
                bResult = OnRun();
            }
            catch (Exception e)
            {
                // The exception is logged by message only, as a summary error, and bResult stays
                // false.
                LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Error, true, e.Message);
            }

            // A pending ReportErrorMsg wins over OnRun's result and becomes the outcome text;
            // clearing it keeps it from failing the next step too.
            if (m_project.ReportErrorMsg != null)
            {
                bResult = false;
                message = m_project.ReportErrorMsg;
                m_project.ReportErrorMsg = null;
            }
            else
            {
                message = bResult ? "Finished successfully." : "Failed!";
            }
            Galdevia.ProVision.Common.CommonData.Severity severity = bResult ? Galdevia.ProVision.Common.CommonData.Severity.Info : Galdevia.ProVision.Common.CommonData.Severity.Error;
            LogEvent(severity, message);
            // Both the log entry and the progress message treat the text as a format string with
            // no arguments, so braces inside a ReportErrorMsg are parsed as placeholders; a plain
            // outcome gives, for example, "Step Finished successfully." at 100 percent.
            OnProgressEvent(100, "Step " + message);
            Cursor.Current = Cursors.Default;
            return bResult;
        }

        protected void LogEvent(string message, params object[] args)
        {
            LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Info, message, args);
        }

        protected void LogEvent(Galdevia.ProVision.Common.CommonData.Severity severity, string message, params object[] args)
        {
            LogEvent(severity, true, message, args);
        }

        /// <summary>
        /// All overloads end here and tag the entry with this step's own row rather than the
        /// dataset's current row; the shorter ones default to Info and to summary true.
        /// </summary>
        protected void LogEvent(Galdevia.ProVision.Common.CommonData.Severity severity, bool summary, string message, params object[] args)
        {
            Log.Instance().LogEvent(severity, m_stepRow, summary, message, args);
        }

        /// <summary>
        /// args are applied to message inside ProgressEventArgs, and nothing is raised without
        /// subscribers.
        /// </summary>
        protected virtual void OnProgressEvent(int percentComplete, string message, params object[] args)
        {
            Progress?.Invoke(this, new ProgressEventArgs(percentComplete, message, args));
        }

        protected virtual void OnReportEvent(Galdevia.ProVision.Common.CommonData.Report report, bool saveReport)
        {
            StepReport?.Invoke(this, new ReportEventArgs(report, saveReport));
        }

        /// <summary>
        /// Derived steps override this to do the step's work and return true on success.
        /// </summary>
        protected virtual bool OnRun()
        {
            throw new NotImplementedException("Step action is not implemented!");
        }

        protected virtual void OnUserInputEvent(string inputName, BaseStep step)
        {
            UserInput?.Invoke(this, new UserInputEventArgs(inputName, step));
        }

        /// <summary>
        /// Base version throws; the Project setter assigns m_project directly and does not call it.
        /// </summary>
        protected virtual void SetProject(BaseProject project)
        {
            throw new NotImplementedException("Setproject function is not implemented!");
        }

        /// <summary>
        /// Simulated is -1 and None 0; the rest take implicit values from 1 in declaration order,
        /// and regions do not restart the count, so inserting or moving a member renumbers every
        /// member after it.
        /// </summary>
        public enum Actions
        {
            Simulated = -1,
            None = 0,

            #region Common Actions defined for all platforms
            /// <summary>
            /// AddFields = 1, and this block runs to VerifySourcePlatform = 59.
            /// </summary>
            AddFields,
            CatIpAddress,
            CollectGatewayInfo,
            ConcatenateFields,
            ConvertCos,
            ConvertSubnetMask,
            CopyFields,
            CopyFieldsFromAnotherForm,
            CopyFieldsWithSearch,
            CopyForms,
            CopyRecords,
            CreateAndPopulateForm,
            CreateFields,
            CreateForm,
            CreateMusicPortFields,
            CreateRecords,
            CutPasteFields,
            CutPasteIpAdd,
            DeleteEmptyForms,
            DeleteFields,
            DeleteRecords,
            DeleteUnusedTenantRecord,
            DetermineCircuitPacks,
            DetermineNewOldMappings,
            ExtractFields,
            GenerateUniqueFields,
            IncrementFields,
            MapFields,
            MapFieldsWithValuesAltered,
            MapSyncFields,
            MergeForms,
            MoveCircuitPacks,
            RemoveCharsInField,
            RemoveCircuitSlots,
            RemoveForm,
            RemoveUnreferencedRecords,
            RenameForm,
            RenumberFields,
            Replace,
            ReplaceCircuitPacks,
            ReplaceGatewayNumber,
            ResetGeneratedFields,
            SelectRecords,
            SetFields,
            SilentDeleteFields,
            SplitRecord,
            UpdateAbbreviatedDialLists,
            UpdateField,
            UpdateFieldChars,
            UpdateGatewayPorts,
            UpdatePorts,
            UpdateRecords,
            UpdateRecordsFromMapping,
            UpdateTargetPlatform,
            ValidateFieldLength,
            VerifySentCapacities,
            VerifySourceCapacities,
            VerifySourceForms,
            VerifySourcePlatform,

            #endregion

            #region CCS specific Messaging Actions
            /// <summary>
            /// Numbering continues from the block above: BuildExtMapping = 60 through
            /// VerifyTargetCapacities = 119.
            /// </summary>
            BuildExtMapping,
            CabinetCapacityCheck,
            CapacityChecks,
            CheckKeyPrevailForm,
            CheckUniqueEntryNum,
            ConsolidateRecords,
            DetectExtCollision,
            DetectExtConsistency,
            DetectFieldCollision,
            DetectKeyCollision,
            EntriesCheck,
            EntriesCheckWithFilter,
            EstimateReport,
            MappedRecordUpdate,
            Merge,
            MergeAbbDialSys,
            MergeEntries,
            MergeEntriesOneKey,
            MergeEntriesOneKeyWithMultArray,
            MergeEntriesThreeKeys,
            MergeEntriesTwoKeys,
            MergeEntryInMultiRecord,
            MergeEntryWithMappingTable,
            MergeIntKeyForm,
            MergeMappedRecord,
            MergeMultiKeysForm,
            MergeRecords,
            MergeReport,
            MergeStringKeyForm,
            OldNewSetMapping,
            OldNewMapping,
            OldNewMappingEntry,
            OldNewMappingIpNetRgn,
            OldNewTenantMapping,
            OldNewRangeUpdate,
            RecordsCheck,
            RecordsCheckWithLocation,
            ReferencedKeyFieldsDetailsReport,
            ReferenceUpdate,
            RemoveEmptyRecord,
            RemoveEmptyTenantRecord,
            RemoveSourceSwitches,
            RemoveUnusedRecord,
            RemoveUnusedRecordIfDefault,
            RemoveUnusedRecordIfDefaultIfEnabled,
            ResolveDupFields,
            ResolveEntriesConflict,
            ResolveExtConflict,
            ResolveKeyConflict,
            ResolveKeyConflictWithOutput,
            ResolveKeyConflictWithFilter,
            ResolveKeyLocationAll,
            ResolveLocationAll,
            ResolveNonKeyConflict,
            ResolveStringKeysConflict,
            UnreferencedKeyFieldReport,
            UpdateHuntGroupInDialCode,
            VerifyDialplan,
            VerifySystemFeatures,
            VerifyTargetCapacities,
            #endregion

            #region MSS specific Messaging Actions
            /// <summary>
            /// ConvertAudibles = 120 through AdditionalAAMTables = 148.
            /// </summary>
            ConvertAudibles,
            ConvertELAMemberTable,
            ConvertELATable,
            ConvertPDLMemberTable,
            ConvertPDLTable,
            ConvertSubscriberTable,
            CopyConfig,
            COSReferenceChange,
            COSRenumbering,
            DeleteSpecifiedSubscribers,
            DeviceSelection,
            DistributionListReport,
            ELADeletion,
            ELAIdentification,
            EstimateMailboxContent,
            ExtensionMappingRuleEntry,
            ObjectCollisionDetection,
            NeedMorePhases,
            NumericAddressMappingRuleEntry,
            RemoveUnusedTargetCOS,
            RenumberExtensions,
            RetrieveAudibles,
            SubscriberDeletion,
            SubscriberOptionsVerification,
            SubscriberSelection,
            UploadAudibles,
            UserActivityReport,
            ConvertSubscriberPasswords,
            AdditionalAAMTables,
            #endregion

            #region CMS Actions
            /// <summary>
            /// CMSOldNewMappingThroughExcel = 149 through CMSCopyDesignerReports = 158.
            /// </summary>
            CMSOldNewMappingThroughExcel,
            CMSRemoveDuplicateACDFromSource,
            CMSMigrateUsersPasswords,
            CMSMergeMultiKeysForm,
            CMSOldNewMappingValidationExcel,
            CMSSetDefaultForNewFields,
            CMSCheckKeyForms,
            CMSListSendResult,
            CMSCheckForDuplicateRecords,
            CMSCopyDesignerReports
            #endregion
        };
    }
}

/*
 * Checks the merged cabinet count against the target switch's limit. For each source switch, it
 * chooses a count from the platform type and adds a one-pair list. The lists then go to the
 * inherited CheckCapacities, which sums them into a single report row.
 */
using System;
using System.Collections;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.CabinetCapacityCheck)]
    public class CabinetCapacityCheckStep : CapacityChecksStep
    {
        #region Public Methods
        /// <summary>
        /// Accepts exactly two parameters; the first form is counted on most platforms and the
        /// second on the CM1 platforms.
        /// </summary>
        protected override bool OnRun()
        {
            ArrayList stepParamList = m_stepRow.StepParameters;
            if (stepParamList == null || stepParamList.Count != 2)
            {
                LogEvent(Severity.Error, true, "This step requires at least 2 form parameters!");
                return false;
            }

            this.CheckFormsInUse(stepParamList);
            m_stepParam = (StepParameter)stepParamList[0];
            m_secondStepParam = (StepParameter)stepParamList[1];

            this.OnProgressEvent(0, "Processing form {0} and {1}...", m_stepParam.FormName, m_secondStepParam.FormName);
            return OnProcess();
        }

        protected override bool OnProcess()
        {
            // This field name labels the row, and CapacityChecksStep.GetCapacity uses it to look
            // up the target limit.
            string fieldName = ((StepField)m_stepParam.StepFields[0]).Name;

            ArrayList lists = new ArrayList();

            foreach(BaseDevice aSwitch in m_sourceSwitches)
            {
                // Stays 0 for the CM2 and CM3 platforms when the switch has no "cabinet" form.
                int recordNum = 0;
                if (aSwitch.DevicePlatformType == PlatformType.CSM2_3_6_2 || aSwitch.DevicePlatformType == PlatformType.CSM2_1 ||
                    aSwitch.DevicePlatformType == PlatformType.S8100V1 || aSwitch.DevicePlatformType == PlatformType.S8100V2 || 
                    aSwitch.DevicePlatformType == PlatformType.CSM2_3_9)
                {
                 
                     recordNum = aSwitch.GetRecordNumbers(m_stepParam.FormName);
                    AddIntoLists(fieldName, recordNum, lists); 
                    
                }
                else if (aSwitch.DevicePlatformType == PlatformType.CM1_3_2 || aSwitch.DevicePlatformType == PlatformType.CM1_2)
                {
                     recordNum = aSwitch.GetRecordNumbers(m_secondStepParam.FormName);
                    AddIntoLists(fieldName, recordNum, lists);
                }

                else if (aSwitch.DevicePlatformType == PlatformType.BCM_400400 || aSwitch.DevicePlatformType == PlatformType.BCM_450450)
                {
                    AddIntoLists(fieldName, 1, lists); // for BCM, only one cabinet, it must be one 
                }
                else if (aSwitch.DevicePlatformType == PlatformType.ETSI_16)
                {
                    AddIntoLists(fieldName, 0, lists); // for ETSI, no cabinet 
                }
                else if ((aSwitch.DevicePlatformType == PlatformType.CM2_AST||aSwitch.DevicePlatformType == PlatformType.CM2_FP1 
                    || aSwitch.DevicePlatformType == PlatformType.CM2_FP2 || aSwitch.DevicePlatformType == PlatformType.CM2_FP3 || 
                    aSwitch.DevicePlatformType == PlatformType.CM2_FP4 || aSwitch.DevicePlatformType == PlatformType.CM2_FP5 || 
                    aSwitch.DevicePlatformType == PlatformType.CM2_FP6 || aSwitch.DevicePlatformType == PlatformType.CM2_FP7 || 
                    aSwitch.DevicePlatformType == PlatformType.CM2_FP8 || aSwitch.DevicePlatformType == PlatformType.CM2_FP9 || 
                    aSwitch.DevicePlatformType == PlatformType.CM2_FP10 || aSwitch.DevicePlatformType == PlatformType.CM2_FP11 || 
                    aSwitch.DevicePlatformType == PlatformType.CM3FP1 ))
                {                    
                    // On these platforms, the first parameter's form is counted only when a
                    // "cabinet" form exists.
                    if(aSwitch.FormExists("cabinet"))
                    {
                        recordNum = aSwitch.GetRecordNumbers(m_stepParam.FormName);
                    }
                    AddIntoLists(fieldName, recordNum, lists);
                }
                else
                {
                    // An unknown platform throws instead of returning false, so no report is
                    // created.
                    throw new Exception(String.Format("Invalid platform type {0}", aSwitch.DevicePlatformType.ToString()));
                }                 
            }
           
            // lists will be in the same order as a switch is found
            this.CreateReport(m_stepParam.StepName, null);
            // For example, counts 2 and 3 against a limit of 4 give a total of 5, and the report
            // is marked failed.
            return this.CheckCapacities(lists);
        }
        #region Private Member Variables
        /// <summary>
        /// The form counted on the CM1 platforms.
        /// </summary>
        private StepParameter m_secondStepParam;
        #endregion
        #endregion
    }
}

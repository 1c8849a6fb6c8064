/*
 * Counts distinct values of a field case-insensitively and checks the count against the target
 * switch's capacity for the whole form. m_usedList lives on the instance, so a value seen in an
 * earlier call is not counted again.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web.UI;

using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    #region Step Classes
    [StepAction(BaseStep.Actions.CheckUniqueEntryNum)]
    public class CheckUniqueEntryNumStep : EntriesCheckStep
    {
        #region Constructors
        #endregion 
        #region Public Methods
        
        /// <summary>
        /// Reads only the first list. For example, values "ab", "AB" and "cd" give a count of 2,
        /// which is then added as a single-pair list.
        /// </summary>
        protected override void ProcessEntries(string fieldName, ArrayList lists, ArrayList valueLists)
        {
            ArrayList fieldList = (ArrayList) lists[0];
            int ct = 0;
            for ( int i = 0; i < fieldList.Count; i++)
            {
                Pair pair = (Pair) fieldList[i];
                string val = (string) pair.Second;
                if (!m_usedList.Contains(val.ToUpper()))
                {
                    m_usedList.Add(val.ToUpper());
                    ct ++;
                }
            }

            AddIntoLists(fieldName, ct, valueLists);
        }

        /// <summary>
        /// Uses the form's capacity; the feature name passed in is ignored.
        /// </summary>
        protected override int GetCapacity(string name)
        {
            return m_targetSwitch.GetFormCapacity(m_stepParam.FormName);
        }

        #endregion
        #region Public Properties
        #endregion

        /// <summary>
        /// Holds upper-cased values seen so far.
        /// </summary>
        private StringCollection m_usedList = new StringCollection();
    }
    #endregion
}

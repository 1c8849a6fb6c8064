using System;
using Galdevia.ProVision.Common.CommonData;
using PVN;
using System.Collections;
using System.Windows.Forms;  //Form
using System.Web.UI;         //Pair
using System.Collections.Specialized; //StringDictionary

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.DetermineNewOldMappings)]
    class DetermineNewOldMappingsStep:SelectRecordsStep
    {
        protected override bool OnRun()
        {
            m_stepParam = (StepParameter)m_stepRow.StepParameters[0];
            String strFormName = m_stepParam.FormName;
            StepField field = (StepField)m_stepParam.StepFields[0];
            // false keeps the source array positions when the mapping table is filled.
            bool replaceArray = false; // Preserve source array neraby positions. FT256108
            // Keys are values taken from the form and values are their fids; an "Audix Name" pair
            // is reversed to fit this layout.
            SortedList fidLists=null;
            try
            {
                // Audix Mapping    
                // value of "Audix Name" is a compound field.  It is made up of 2 other fields.
                //   Audix Name: type = A; Length = 7,                       Fid = 0x8001
                //   UDInVoice Port Circuit Pack Number: type = S; Length = 3, Fid = 0x8800
                //   type = F, stands for field
                //   type = A, stands for alias
                //   type = C, stands for compound
                //   type = S, stands for standard
                // For detail, please see D_PDIC
                if (strFormName.Equals("Audix Name"))
                {
                    ArrayList tempArray = m_targetSwitch.ExtractSingleArrayFields(strFormName, 
                        field.Name, false);
                    fidLists = RearrangeList((ArrayList)tempArray[0]);
                }
                else
                    fidLists = m_targetSwitch.ExtractSingleField(strFormName, field.Fid);
            }
            catch
            {
                return false;
            }
            if (fidLists == null)
                return false;
            // populate the mapping table arrays
            m_targetSwitch.PopulateMappingTable(strFormName, fidLists, false, replaceArray);
            return true;
        }

        /// <summary>
        /// SortedList.Add throws ArgumentException on a duplicate key; nothing here catches it.
        /// </summary>
        private SortedList RearrangeList(ArrayList list)
        {
            SortedList newfidLists = new SortedList();
            for (int i = 0; i < list.Count; i++)
            {
                Pair p = (Pair)(list[i]);
                if (p.First.Equals("Audix Name"))
                {
                    newfidLists.Add(p.Second, p.First);   
                }
                else
                {
                    newfidLists.Add(p.First, p.Second);
                }
            }
            return newfidLists;
        }

    }
}

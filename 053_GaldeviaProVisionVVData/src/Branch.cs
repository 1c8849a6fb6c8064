/*
 * Gathers the step rows of one branch of a validation vector, starting at startIndex and running
 * up to and including the first row flagged BranchEnd. Stop rows are left out of the branch, and
 * each kept row's element width is recorded when it is above zero.
 */
using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.VV.Data
{
    /// <summary>
    /// Represents a branch of a validation vector.
    /// A branch starts at the beginning of a validation vector or
    /// the step after the previous branch.
    /// </summary>
    class Branch
    {
        /// <summary>
        /// Kept step rows in their original order; Stop rows never appear here.
        /// </summary>
        readonly List<VVTables.StepRow> mBranch =
            new List<VVTables.StepRow>();
        /// <summary>
        /// Holds only widths above zero, so ElementCount can be smaller than StepCount and index i
        /// here need not match step i.
        /// </summary>
        readonly List<int> mElementWidths =
            new List<int>();

        private readonly int mEndIndex = 0;

        public Branch(VVTables.StepRow[] steps, int startIndex)
        {
            if (steps == null)
            {
                throw new ArgumentNullException("Undefined vector steps");
            }

            bool done = false;
            // If startIndex is at or past the end of steps, the loop never runs and EndIndex stays
            // equal to startIndex.
            mEndIndex = startIndex;
            for (int i = startIndex; i < steps.Length && !done; i++)
            {
                VVTables.StepRow s = steps[i];
                if( s.FlowchartType != FlowchartType.Stop )
                {
                    mBranch.Add( s ) ;
                    int width = GetElementWidth(s);
                    if (width > 0)
                    {
                        mElementWidths.Add(width);
                    }
                }
                // Set for every examined row, Stop rows included, so EndIndex is the index of the
                // BranchEnd row, or the last row when none is flagged.
                mEndIndex = i;
                done = s.BranchEnd ;
            }
        }

        public VVTables.StepRow this[int index]
        {
            get { return mBranch[index]; }
        }

        public int EndIndex
        {
            get { return mEndIndex; }
        }

        public int StepCount
        {
            get { return mBranch.Count; }
        }

        public int ElementCount
        {
            get { return mElementWidths.Count; }
        }

        public int GetElementWidth(int index)
        {
            return mElementWidths[index];
        }

        /// <summary>
        /// Counts 0 to 2. For example, a step with a condition that is not StepReferencing gives 2,
        /// and a StepReferencing step with no condition gives 0 and is left out of mElementWidths.
        /// </summary>
        protected virtual int GetElementWidth(VVTables.StepRow step)
        {
            int w = 0;
            if (!step.IsConditionNull())
            {
                w++;
            }
            if (step.FlowchartType != FlowchartType.StepReferencing)
            {
                w++;
            }
            return w;
        }
    }
}

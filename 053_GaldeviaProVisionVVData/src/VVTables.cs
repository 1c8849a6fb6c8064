/*
 * Reads a config's vectors, their steps and the VDNs that point at them into three related tables,
 * and turns each step into a flowchart node with a resolved jump target. Load clears the tables
 * and reads the forms sorted by vector and step. It adds a Vector row the first time a vector
 * appears, adds a Step row through AddStep for every form row, then lists the VDNs. Only after
 * every step exists does it pass each one to ResolveReference. That order lets a goto find a
 * target in a later vector. ResolveReference uses Resolve, which follows unconditional gotos and
 * may append Stop steps. The typed row classes read the columns back and follow the relations.
 */
using System;
using System.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.VV.Data
{
    /// <summary>
    /// The vectors of a config, their steps and the VDNs that point at them, read from the config's
    /// vector and vdn forms (076 CMTables). Each step knows the flowchart shape it is drawn as, its
    /// condition, whether it can fail (its success leaves the vector, its failure goes on to the next
    /// step), whether it ends a branch, and the step it goes to, resolved through blank steps and
    /// unconditional gotos; a goto past the vector's last step goes to a Stop step added at its end.
    /// </summary>
    public class VVTables : DataSet
    {
        private const string VECTOR_STEP = "Vector_Step";
        private const string VECTOR_VDN = "Vector_VDN";
        private const string UNCONDITIONALLY = "unconditionally";
        private const string STEP_AT = "@step";
        /// <summary>
        /// Caps how many unconditional gotos Resolve follows in one chain. It starts at 0 and tests
        /// with &gt;, so after 100 chained hops the next call falls back to the vector's end.
        /// </summary>
        private const int MAX_GOTOS = 99;

        /// <summary>
        /// Supplies the config path and the log. It is set only by the VVDataset constructor, so
        /// Load and ResolveReference need an instance built that way.
        /// </summary>
        private readonly VVDataset mDataset;

        public readonly VectorDataTable Vector = new VectorDataTable("Vector");
        public readonly StepDataTable Step = new StepDataTable("Step");
        public readonly TypedTable<VDNRow> VDN = new TypedTable<VDNRow>("VDN");

        public VVTables()
        {
            DataSetName = "VVTables";
            Vector.Columns.Add("Number", typeof(int));
            Vector.Columns.Add("Name", typeof(string));
            // Because of this default, every vector Load reads starts out selected.
            Vector.Columns.Add("Selected", typeof(bool)).DefaultValue = true;
            Vector.PrimaryKey = new DataColumn[] { Vector.Columns["Number"] };
            Step.Columns.Add("Vector", typeof(int));
            Step.Columns.Add("Number", typeof(int));
            Step.Columns.Add("Command", typeof(string));
            Step.Columns.Add("Destination", typeof(string));
            Step.Columns.Add("Condition", typeof(string));
            Step.Columns.Add("Type", typeof(string));
            Step.Columns.Add("CanFail", typeof(bool)).DefaultValue = false;
            Step.Columns.Add("BranchEnd", typeof(bool)).DefaultValue = false;
            // AddStep supplies CanFail and BranchEnd but never this column, so it stays false
            // until ResolveReference marks a step as the target of another vector.
            Step.Columns.Add("VectorReferenced", typeof(bool)).DefaultValue = false;
            // These two reference columns stay DBNull on steps that are not gotos.
            // ResolvedStepReference returns null for those steps.
            Step.Columns.Add("ReferenceVector", typeof(int));
            Step.Columns.Add("ReferenceStep", typeof(int));
            // The composite key (Vector, Number) is what Rows.Find uses in ResolvedStepReference
            // to locate a target step.
            Step.PrimaryKey = new DataColumn[] { Step.Columns["Vector"], Step.Columns["Number"] };
            VDN.Columns.Add("Extension", typeof(string));
            VDN.Columns.Add("Name", typeof(string));
            VDN.Columns.Add("Vector", typeof(int));
            Tables.AddRange(new DataTable[] { Vector, Step, VDN });
            // This relation enforces its constraint: a step's Vector must exist, which is why Load
            // adds the vector row before the vector's first step.
            Relations.Add(VECTOR_STEP, Vector.Columns["Number"], Step.Columns["Vector"]);
            // A VDN may point at a vector the config does not have; it is listed, not linked.
            Relations.Add(VECTOR_VDN, Vector.Columns["Number"], VDN.Columns["Vector"], false);
        }

        public VVTables(VVDataset dataset) : this()
        {
            mDataset = dataset;
        }

        /// <summary>
        /// Reads the vectors, their steps and the VDNs of the config the dataset is loading (its title).
        /// </summary>
        public void Load()
        {
            // Empties all three tables, so calling Load again replaces the data rather than adding
            // to it.
            Clear();
            // Needs at least one Title row on the dataset. Its Config gives the path of the forms
            // to read.
            CMTables forms = new CMTablesAdapter(mDataset.Title[0].Config);
            // Sorting by Vector, then StepNumber, means the first row of each vector creates it
            // and supplies its Name, and steps are added in number order.
            foreach (CMTables.VectorRow form in forms.Vector.Select(string.Empty, "Vector, StepNumber"))
            {
                if (Vector.FindByNumber(form.Vector) == null)
                {
                    Vector.Rows.Add(form.Vector, form.Name);
                }
                AddStep(form);
            }
            foreach (CMTables.VdnRow vdn in forms.Vdn)
            {
                // A VDN with no vector number is skipped entirely.
                if (!vdn.IsVectorNumberNull())
                {
                    VDN.Rows.Add(vdn.Extension, vdn.Name, vdn.VectorNumber);
                }
            }
            // Select() returns an array, so the Stop steps that Resolve adds during this loop do
            // not disturb it and are not resolved themselves.
            foreach (StepRow step in Step.Select())
            {
                ResolveReference(step);
            }
            // Marks every row read as unchanged, so only edits made after loading count as
            // changes.
            AcceptChanges();
        }

        private void AddStep(CMTables.VectorRow form)
        {
            string condition = form.StepCondition.Trim();
            // A blank condition and "unconditionally" both become null. Resolve and BranchEnd rely
            // on null to mean an unconditional step.
            if (condition == string.Empty || condition == UNCONDITIONALLY)
            {
                condition = null;
            }
            else if (form.FromDay != string.Empty)
            {
                // A time condition gets its range appended. For example, "time-of-day" with mon,
                // 08, 00, fri, 17, 00 becomes "time-of-day is mon 08:00 to fri 17:00".
                condition += string.Format(" is {0} {1}:{2} to {3} {4}:{5}", form.FromDay, form.FromHr, form.FromMin, form.ToDay, form.ToHr, form.ToMin);
            }

            // Defaults used by any command not named in the switch: a Process shape that cannot
            // fail and ends a branch.
            FlowchartType type = FlowchartType.Process;
            bool canFail = false;
            bool branchEnd = true;
            switch (form.StepName.Trim().ToLower())
            {
                case "goto":
                    // A goto is a vector reference only when its destination type is "vector".
                    // Every other goto refers to a step. Both keep branchEnd true.
                    type = form.DestinationType.Trim().ToLower() == "vector" ? FlowchartType.VectorReferencing : FlowchartType.StepReferencing;
                    break;
                case "route-to":
                case "messaging":
                    type = FlowchartType.Terminator;
                    // Only route-to and messaging are marked as able to fail.
                    canFail = true;
                    break;
                case "disconnect":
                case "busy":
                    type = FlowchartType.Terminator;
                    break;
                case "return":
                    type = FlowchartType.Return;
                    break;
                case "stop":
                    type = FlowchartType.Stop;
                    break;
                case "collect":
                    type = FlowchartType.Data;
                    // Collect, set and any unlisted command continue to the next step, so they do
                    // not end a branch.
                    branchEnd = false;
                    break;
                case "set":
                    type = FlowchartType.Preparation;
                    branchEnd = false;
                    break;
                default:
                    branchEnd = false;
                    break;
            }
            // Joins the step name, destination type and destination, trims the result and
            // collapses double spaces. For example, "busy", "", "" gives "busy  ", which is
            // trimmed to "busy".
            string command = string.Join(" ", new string[] { form.StepName, form.DestinationType, form.Destination }).Trim().Replace("  ", " ");
            // Values go into the columns by position. A step ends a branch only when it has no
            // condition, because a conditional step that fails goes on to the next step.
            Step.Rows.Add(form.Vector, form.StepNumber, command, form.Destination.Trim(), condition, type.ToString(), canFail, branchEnd && condition == null);
        }

        /// <summary>
        /// A goto step goes to the step it names in its own vector; a goto vector step to the step
        /// (@step N, else 1) of the vector it names, which is then a subroutine if that vector returns.
        /// </summary>
        private void ResolveReference(StepRow step)
        {
            if (step.FlowchartType == FlowchartType.StepReferencing)
            {
                int number;
                // A destination that does not parse leaves number at 0, so Resolve picks the first
                // step of the vector.
                int.TryParse(step.Destination, out number);
                SetReference(step, Resolve(step.VectorRow, number, 0));
            }
            else if (step.FlowchartType == FlowchartType.VectorReferencing)
            {
                // For example, "5 @step 2" splits into "5 " and " 2", giving vector 5 and step 2.
                // A plain "5" keeps the default step 1.
                string[] destination = step.Destination.Split(new string[] { STEP_AT }, StringSplitOptions.None);
                int vectorNumber, number = 1;
                int.TryParse(destination[0].Trim(), out vectorNumber);
                if (destination.Length > 1)
                {
                    int.TryParse(destination[1].Trim(), out number);
                }
                VectorRow vector = Vector.FindByNumber(vectorNumber);
                if (vector == null)
                {
                    // An unknown vector is logged as a warning, and the step is left with no
                    // reference.
                    mDataset.Log(Severity.Warning, "Vector {0} step {1} goes to vector {2}, which the configuration does not have.", step.VectorRow.Number, step.Number, vectorNumber);
                    return;
                }
                StepRow target = Resolve(vector, number, 0);
                SetReference(step, target);
                // Only entry steps reached from another vector are marked. A goto vector into the
                // step's own vector does not mark its target.
                if (vector != step.VectorRow)
                {
                    target.VectorReferenced = true;
                }
                // If the target vector has any Return step, the goto is retyped as a Subroutine
                // and no longer ends a branch.
                if (Array.Exists(vector.GetStepRows(), s => s.FlowchartType == FlowchartType.Return))
                {
                    step["Type"] = FlowchartType.Subroutine.ToString();
                    step.BranchEnd = false;
                }
            }
        }

        /// <summary>
        /// The first step numbered number or later, past unconditional gotos; where there is none (or
        /// the gotos loop), the vector's last step if it stops, else a Stop step added after it.
        /// </summary>
        private StepRow Resolve(VectorRow vector, int number, int gotos)
        {
            StepRow[] steps = vector.GetStepRows();
            // Picks the first step whose number is at least the one asked for. For example, a goto
            // to a missing step 4 lands on step 5.
            StepRow target = Array.Find(steps, s => s.Number >= number);
            if (target == null || gotos > MAX_GOTOS)
            {
                // Falls back to the last step when no step qualifies or the goto cap has been
                // passed.
                target = steps[steps.Length - 1];
                if (target.FlowchartType != FlowchartType.Stop)
                {
                    // The appended Stop step is numbered one past the last step. It has command
                    // "stop", no condition and BranchEnd true, and it belongs to the same vector.
                    target = (StepRow)Step.Rows.Add(vector.Number, target.Number + 1, "stop", string.Empty, null, FlowchartType.Stop.ToString(), false, true);
                }
            }
            else if (target.FlowchartType == FlowchartType.StepReferencing && target.IsConditionNull())
            {
                int next;
                int.TryParse(target.Destination, out next);
                // Passes gotos + 1, so MAX_GOTOS counts the hops in this chain.
                target = Resolve(vector, next, gotos + 1);
            }
            return target;
        }

        private static void SetReference(StepRow step, StepRow target)
        {
            // Copies the target's key into the reference columns so ResolvedStepReference can find
            // it later.
            step["ReferenceVector"] = target["Vector"];
            step["ReferenceStep"] = target["Number"];
        }

        #region Typed Tables

        public class VectorDataTable : TypedTable<VectorRow>
        {
            public VectorDataTable(string tableName) : base(tableName) { }

            public DataColumn SelectedColumn
            {
                get { return Columns["Selected"]; }
            }

            public VectorRow FindByNumber(int number)
            {
                // Finds the vector by its primary key Number and returns null when the config has
                // no such vector.
                return (VectorRow)Rows.Find(number);
            }
        }

        public class StepDataTable : TypedTable<StepRow>
        {
            public StepDataTable(string tableName) : base(tableName) { }
        }

        public class VectorRow : DataRow
        {
            internal VectorRow(DataRowBuilder builder) : base(builder) { }

            public int Number
            {
                get { return (int)this["Number"]; }
            }

            public string Name
            {
                get { return this["Name"] as string; }
            }

            public bool Selected
            {
                get { return (bool)this["Selected"]; }
                set { this["Selected"] = value; }
            }

            public StepRow[] GetStepRows()
            {
                // Returns the vector's steps through the Vector_Step relation, including any Stop
                // step that Resolve appended.
                return (StepRow[])GetChildRows(VECTOR_STEP);
            }

            public VDNRow[] GetVDNRows()
            {
                // Returns the VDNs whose Vector matches this Number. VDNs pointing at a missing
                // vector have no parent row.
                return (VDNRow[])GetChildRows(VECTOR_VDN);
            }
        }

        public class StepRow : DataRow
        {
            internal StepRow(DataRowBuilder builder) : base(builder) { }

            public int Number
            {
                get { return (int)this["Number"]; }
            }

            public string Command
            {
                get { return this["Command"] as string; }
            }

            /// <summary>
            /// What the step names: for a goto the step or vector it goes to ("5", "5 @step 2").
            /// </summary>
            public string Destination
            {
                get { return this["Destination"] as string; }
            }

            internal FlowchartType FlowchartType
            {
                // Turns the stored enum name back into the enum. A Type value that is not an enum
                // name makes Enum.Parse throw.
                get { return (FlowchartType)Enum.Parse(typeof(FlowchartType), (string)this["Type"]); }
            }

            public bool CanFail
            {
                get { return (bool)this["CanFail"]; }
            }

            public bool BranchEnd
            {
                get { return (bool)this["BranchEnd"]; }
                set { this["BranchEnd"] = value; }
            }

            public bool VectorReferenced
            {
                get { return (bool)this["VectorReferenced"]; }
                set { this["VectorReferenced"] = value; }
            }

            public bool IsConditionNull()
            {
                return IsNull("Condition");
            }

            public VectorRow VectorRow
            {
                // Returns the parent vector through the Vector_Step relation. The relation's
                // constraint means every step has one.
                get { return (VectorRow)GetParentRow(VECTOR_STEP); }
            }

            /// <summary>
            /// The step a goto goes to, or null.
            /// </summary>
            public StepRow ResolvedStepReference
            {
                get
                {
                    // Looks the target up by the (ReferenceVector, ReferenceStep) key. Steps with
                    // no ReferenceStep return null.
                    return IsNull("ReferenceStep") ? null
                        : (StepRow)Table.Rows.Find(new object[] { this["ReferenceVector"], this["ReferenceStep"] });
                }
            }
        }

        public class VDNRow : DataRow
        {
            internal VDNRow(DataRowBuilder builder) : base(builder) { }

            public string Extension
            {
                get { return this["Extension"] as string; }
            }
        }

        #endregion
    }
}

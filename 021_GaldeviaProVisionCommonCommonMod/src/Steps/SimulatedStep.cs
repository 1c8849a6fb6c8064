/*
 * Fakes a step's work: it reports progress ten times with short pauses, logs that the step was
 * simulated, and returns true.
 */
namespace Galdevia.ProVision.Common.CommonModel.Steps {
    using System.Data;
    using System.Threading;

    using Galdevia.ProVision.Common.CommonData;
    
    [StepAction(BaseStep.Actions.Simulated)]
    public class SimulatedStep : Step {
        public override DataRelation ParameterType {
            get {
                return null;
            }
        }

        protected override void SetProject(BaseProject project) {
            m_project = project;
        }

        protected override bool OnRun() {
            for (int i = 0; i < 10; i++) {
                // The percent goes 10, 20 and on up to 100, while the message counts i from 0 to 9
                // of 10.
                int intPercent = 100 * (i + 1) / 10;
                Thread.Sleep(6);
                OnProgressEvent(intPercent, "Simulated action {0} of {1}...", new object[]{i, 10});
            }
            Log.Instance().LogEvent(m_stepRow, false, "Step is SIMULATED!");           

            return true;
        }
    }
}

/*
 * Runs a project as a sequence of step rows kept in a shared dataset singleton, which owns the
 * current step number, each row's State and the completion flag; the step properties here reread
 * it on every access. Run asks CreateStep for a step object for the current row, re-raises that
 * step's events as the project's own, runs it, marks the row complete and advances, skipping steps
 * that report CanSkip while AutoStepMode is on. RunAllAutomated repeats Run over the automated
 * rows of one topic. The base CreateStep, Open, Save, Close and several properties throw
 * NotImplementedException, so a derived class must supply them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Galdevia.ProVision.Common.CommonModel
{
    public class BaseProject
    { 
        /// <summary>
        /// Events of this class can be raised only inside BaseProject, so derived classes raise
        /// them through the matching On...Event method, each of which does nothing when no handler
        /// is attached.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs before the project starts loading its dataset.")]
        public event EventHandler Loading; 

        [Category("Behavior")]
        [Description("Occurs after the project has loaded its dataset.")]
        public event EventHandler Loaded; 

        [Category("Behavior")]
        [Description("Occurs before the project starts closing clearing its dataset.")]
        public event CancelEventHandler Closing; 

        [Category("Behavior")]
        [Description("Occurs after the project has closed clearing its dataset.")]
        public event EventHandler Closed; 

        [Category("Behavior")]
        [Description("Occurs when the executing step has progressed.")]
        public event ProgressEventHandler Progress;

        /// <summary>
        /// step_ReportEvent invokes this event directly rather than through OnReportEvent, so an
        /// override of OnReportEvent does not see step reports.
        /// </summary>
        public event ReportEventHandler Report;

        public event UserInputEventHandler UserInput;

        /// <summary>
        /// Set to an absolute path by SaveAs; until then FilePath is null and ProjectName returns
        /// null.
        /// </summary>
        protected string m_filePath; 

        protected bool m_saved = true;

        protected bool m_autoStepMode;

        /// <summary>
        /// A non-null value makes BaseStep.Run report the step as failed even when OnRun succeeded;
        /// Run uses it as the outcome message and resets it to null so it applies to one step only.
        /// </summary>
        private string m_reportErrorMsg;

        #region Public Methods

        /// <summary>
        /// Looks up running processes by the names of the two executables in BaseConfig, taking
        /// only the file name without extension, so a path ending in "Tool.exe" is matched as
        /// "Tool". The second name is checked only when the first finds none.
        /// </summary>
        public static bool IsPVNOpened()
        {
            bool bPVNOpened = false;

            // Galdevia MELMELIN Flash Creator
            if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Galdevia.ProVision.Common.CommonData.BaseConfig.PVExe)).Length > 0)
                bPVNOpened = true;

            //Galdevia MELMELIN Flash Updater
            if (bPVNOpened == false &&
                Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Galdevia.ProVision.Common.CommonData.BaseConfig.PVAlterExe)).Length > 0)
                bPVNOpened = true;

            return bPVNOpened;
        }

        public virtual void Archive(string filename)
        {
            throw new NotImplementedException();
        }

        public bool Close()
        {
            return Close(true);
        }

        public virtual bool Close(bool bClosingEvent)
        {
            throw new NotImplementedException();
        }

        public virtual bool ConfigsExist()
        {
            throw new NotImplementedException();
        }

        public virtual void Open(string fileName)
        {
            throw new NotImplementedException();
        }

        public bool Run()
        {
            return Run(false);
        }

        /// <summary>
        /// Needs a current row; without one the exception text tells whether the project is already
        /// complete. With overrideExecution false the step runs, and a failure returns false with
        /// the row still current and incomplete, so the next call retries it. With true nothing
        /// runs and only the override is logged. The row is then marked complete before
        /// GetNextRunnableStep advances, an order that matters because advancing changes which row
        /// CurrentStep returns.
        /// </summary>
        public bool Run(bool overrideExecution)
        {
            if (CurrentStep == null)
            {
                throw new InvalidOperationException(IsComplete? "Project is already completed!": "Undefined current step!");
            }

            if (overrideExecution == false)
            {
                BaseStep theStep = CreateStep(CurrentStep);
                // Project is set before the step runs because BaseStep.Run reads its
                // ReportErrorMsg and IsPlatformSupported casts it.
                theStep.Project = this;
                theStep.Progress += new ProgressEventHandler(step_ProgressEvent);
                theStep.StepReport += new ReportEventHandler(step_ReportEvent);
                theStep.UserInput += new UserInputEventHandler(step_UserInputEvent);
                bool rbRunPassed = theStep.Run();
                if (!rbRunPassed)
                {
                    return false;
                }
            }
            else
            {
                Log.Instance().LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Info, CurrentStep, true,
                    "Manually overidden by the user to be 'completed'!");
            }

            // mark the current step to be completed.
            SetCurrentStepState(true);

            // Go to the next runnable step.
            GetNextRunnableStep();

            if (IsComplete == true)
            {
                Log.Instance().LogEvent(true, "This project has completed!");
            }
            return true;
        }

        /// <summary>
        /// Calls Run while the project is incomplete and the current row is automated and in the
        /// topic it started in, since topicRow is captured once. With automated A1 and A2 then
        /// manual A3 in topic A, it runs A1 and A2 and returns true with A3 current; it returns
        /// false at the first failed Run.
        /// </summary>
        public bool RunAllAutomated()
        {
            Galdevia.ProVision.Common.CommonData.StepRow stepRow = ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStep;

            if (stepRow == null)
            { 
                throw new InvalidOperationException(IsComplete? "Project is already completed!": "Undefined current step!");
            }

            Galdevia.ProVision.Common.CommonData.TopicRow topicRow = stepRow.TopicRow;
            // IsComplete is tested first so stepRow is not dereferenced once the project has
            // finished, when, as Run's guard shows, the current row can be null.
            while (!IsComplete && stepRow.Automated && stepRow.Topic == topicRow.Topic)
            {
                if (!Run())
                {
                    return false;
                }
                stepRow = ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                    Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStep;
            }
            return true;
        }

        public virtual void Save(bool bLog)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// filePath is resolved against the current working directory and stored before Save(true),
        /// so FilePath already shows the new location during the save.
        /// </summary>
        public void SaveAs(string filePath)
        {
            m_filePath = Path.GetFullPath(filePath);
            Save(true);
        }

        /// <summary>
        /// Requires CurrentStepNo of at least 1, decrements it and clears State on the row now
        /// current, so that row will run again; at step 3 it moves to step 2 and clears only step
        /// 2. It writes the dataset directly, so an override of CurrentStepNo or
        /// SetCurrentStepState is not involved.
        /// </summary>
        public void UncheckLast()
        {
            if (((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStepNo < 1)
            {
                throw new InvalidOperationException("There is no previous step to uncheck!");
            }

            ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStepNo =
                ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStepNo - 1;

            ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStep.State = false;

            Log.Instance().LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Info, CurrentStep, true,
                "Manually reset by the user to be 'incomplete'!");
        }

        /// <summary>
        /// Calls SavePassword(bSave) only when Open reports a valid archive at the projects path;
        /// an invalid archive is logged as an error rather than thrown, and Close runs after either
        /// branch.
        /// </summary>
        public void ProcessPassword(bool bSave)
        {
            PVN.COMArchive archiveTool = new PVN.COMArchiveClass();
            bool bIsValidArchive;
            archiveTool.Open(Galdevia.ProVision.Common.CommonData.BaseConfig.PVProjectsPath, out bIsValidArchive);
            if (bIsValidArchive)
            {
                archiveTool.SavePassword(bSave);
                Log.Instance().LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Info, false,
                    "Passwords processed successfully");
            }
            else   
            {
                Log.Instance().LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Error, false,
                    "Cannot process passwords");
            }
            archiveTool.Close();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns normally only when exe exits with code 0. A missing file, a failed start, a run
        /// over 300000 ms (five minutes) or a non-zero exit each throw; a timed-out process is
        /// killed first, and a non-zero exit puts the tool's standard error text in the message.
        /// </summary>
        public static void RunProcess(string exe, string arguments, string path)
        {
            if (!File.Exists(exe))
            {
                throw new FileNotFoundException("The ProVision archive tool not found!", exe);
            }

            string exeName = Path.GetFileNameWithoutExtension(exe);
            Process process = new Process();
            process.StartInfo.FileName = exe;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.WorkingDirectory = path;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            // Standard error is redirected so it can go into the exception text. It is read while
            // the tool runs, so a tool that fills the stderr pipe buffer does not block.
            process.StartInfo.RedirectStandardError = true;

            bool bProcessStarted = process.Start();
            if (bProcessStarted == false)
            {
                throw new Exception(string.Format("Failed to start the {0} process!", exeName));
            }
            System.Threading.Tasks.Task<string> errorText = process.StandardError.ReadToEndAsync();

            bool bProcessCompleted = process.WaitForExit(300000);
            if (bProcessCompleted == false)
            {
                process.Kill();
                throw new Exception(string.Format("The {0} process failed to complete within the expected time period!" +
                    "\nNote: Archiving a project to network drive can cause this problem.", exeName));
            }

            if (process.ExitCode != 0)
            {
                string errorString = errorText.Result;
                throw new Exception(string.Format("The {0} process failed: {1}", exeName, errorString));
            }
        }

        /// <summary>
        /// Base version throws; Run and GetNextStep call it and set Project on the result, so an
        /// override must return a step for every row it is given.
        /// </summary>
        protected virtual BaseStep CreateStep(Galdevia.ProVision.Common.CommonData.StepRow stepRow)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Moves current step to the next step unless the project has been completed.
        /// </summary>
        /// <returns>A new BaseStep object to run.</returns>
        protected BaseStep GetNextRunnableStep()
        {
            // Advances exactly one row, then lets the overload skip further; Run ignores the
            // returned step and relies on the dataset's new position.
            BaseStep theStep = GetNextStep();
            return GetNextRunnableStep(theStep);
        }

        /// <summary>
        /// Moves current step to the next step unless the project has been completed.
        /// </summary>
        /// <returns>An BaseStep object to run.</returns>
        protected virtual BaseStep GetNextRunnableStep(BaseStep step)
        {
            // Each pass logs the skip against CurrentStep, which GetNextStep already moved to the
            // skipped row, marks that row complete and advances again. After step 4, with 5 and 6
            // skippable and 7 not, rows 5 and 6 are marked and the step for 7 is returned. A null
            // step means the project finished.
            try
            {
                while (AutoStepMode && step != null && step.CanSkip)
                {
                    Log.Instance().LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Info, CurrentStep, true,
                        "Skipped this step as it is not required for the source platform.");

                    SetCurrentStepState(true);

                    step = GetNextStep();
                }
            }
            catch (Exception e)
            {
                // A failure ends the skipping with only its message logged; rows already marked
                // stay marked and the last step built is returned.
                Log.Instance().LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Error, true, "Error: {0}", e.Message);
            }
            return step;
        }

        /// <summary>
        /// Moves current step to the next step unless the project has been completed.
        /// </summary>
        /// <returns>An BaseStep object that represents the next "runnable" step.</returns>
        protected BaseStep GetNextStep()
        {
            // The number is incremented before completion is checked, so when the increment
            // finishes the project no step is built and null comes back.
            BaseStep nextStep = null;
            CurrentStepNo = CurrentStepNo + 1;
            if (!IsComplete)
            {
                nextStep = CreateStep(CurrentStep);
                nextStep.Project = this;
            }
            return nextStep;
        }

        protected virtual void OnClosedEvent()
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnClosingEvent(CancelEventArgs e)
        {
            Closing?.Invoke(this, e);
        }

        protected virtual void OnLoadedEvent()
        {
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnLoadingEvent()
        {
            Loading?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnProgressEvent(ProgressEventArgs e)
        {
            Progress?.Invoke(this, e);
        }

        protected virtual void OnReportEvent(ReportEventArgs e)
        {
            Report?.Invoke(this, e);
        }

        protected virtual void OnUserInputEvent(UserInputEventArgs e)
        {
            UserInput?.Invoke(this, e);
        }

        /// <summary>
        /// Virtual so a derived project can react when a row is marked; Run and the skip loop use
        /// it, but UncheckLast sets State directly.
        /// </summary>
        protected virtual void SetCurrentStepState(bool state)
        {
            CurrentStep.State = state;
        }

        protected void step_ProgressEvent(object sender, ProgressEventArgs e)
        {
            OnProgressEvent(e);
        }

        protected void step_ReportEvent(object sender, ReportEventArgs e)
        {
            Report?.Invoke(this, e);
        }

        protected void step_UserInputEvent(object sender, UserInputEventArgs e)
        {
            UserInput?.Invoke(this, e);
        }

        #endregion

        #region Properties

        public bool AutoStepMode
        {
            get
            {
                return m_autoStepMode;
            }
            set
            {
                m_autoStepMode = value;
            }
        }

        public virtual Galdevia.ProVision.Common.CommonData.ProjectType CurrentProjectType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Gets a the current step as defined in the underlying dataset.
        /// </summary>
        public Galdevia.ProVision.Common.CommonData.StepRow CurrentStep
        {
            get
            {
                return ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                    Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStep;
            }
        }

        public virtual int CurrentStepNo
        {
            get 
            {
                return ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                    Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStepNo;
            }
            set
            {
                ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                    Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).CurrentStepNo = value;
            }
        }
 
        public bool Saved 
        {
            get 
            {
                return m_saved;
            }
            set
            {
                m_saved = value;
            }
        }

        public string ReportErrorMsg
        {
            get 
            {
                return m_reportErrorMsg;
            }
            set
            {
                m_reportErrorMsg = value;
            }
        }

        public string FilePath
        {
            get 
            {
                return m_filePath;
            }
        }

        public bool IsComplete 
        {
            get 
            {
                return ((Galdevia.ProVision.Common.CommonData.BaseAbstractDataset)
                    Galdevia.ProVision.Common.CommonData.Second_Layer.AbstractDataset.Instance).IsProjectComplete;
            }
        }

        public virtual DataRelation ParameterType 
        {
            get 
            {
                throw new NotImplementedException();
            }
        }

        public string ProjectName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(m_filePath);
            }
        }

        #endregion
    }
}

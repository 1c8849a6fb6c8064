using Galdevia.ProVision.Common.CommonData;
using System;
using System.Collections;
using System.Data;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Base for merge steps that run once per form parameter. Subclasses supply OnProcess, which
	/// reads the current parameter from m_stepParam.
	/// </summary>
	public class CommonMergeStep : Step
	{
		public override DataRelation ParameterType
		{
			get
			{
				return m_project.ParameterType;
			}
		}
		public override Report Report
		{
			get
			{
				return m_report;
			}
		}

		protected override bool OnRun()
		{
			ArrayList parameters = m_stepRow.StepParameters;
			// The step has nothing to check without at least one form, so it fails here before any
			// report is made.
			if( parameters == null || parameters.Count < 1 )
			{
				LogEvent( Severity.Error, true, "This step requires at least 1 form parameter!" );
				return false;
			}

			// Throws TableInUseException when any source switch has any listed form in use, so no
			// form is processed while one is busy.
			CheckFormsInUse( parameters );

			bool ret = true;
			int index = 0;		//progress index.

			//Create Report
			if( m_stepRow.Topic.Equals( "Pre-Merge Processing - Data comparison" ) ) 
			{
				// Only this topic gets its report made up front, named after the step, with the
				// CMS column layout.
				CreateReportCMS( m_stepRow.Step, null);
			}

			//2 possible parameters:
			//Single parameter for checking/repairing single or multiple form
			//Multiple paramters for checking/repairing multiple forms.
			for( int i = 0; i <  parameters.Count; i++ )
			{
				m_stepParam = (StepParameter)parameters[i];

				// Progress is reported before the form is processed, so four forms give 0, 25, 50
				// and 75, and 100 is never reached here.
				int progress = (100*index++)/parameters.Count;
				OnProgressEvent(progress, "Processing form {0}...", m_stepParam.FormName );
				// A failed form does not stop the loop. Every form is still processed and the step
				// reports failure at the end.
				if( !OnProcess() )
					ret = false;
			}

			return ret;
		}

		protected override void SetProject( BaseProject project)
		{
			m_project = project; ;
			m_sourceSwitches = ((Project)project).SourceDevices;
			// Only the first target device is used as the merge target.
			m_targetSwitch = (BaseDevice)((Project)project).TargetDevices[0];
		}

		protected virtual bool OnProcess()
		{
			throw new NotImplementedException("Step is not fully implemented!" );
		}

		protected BaseDevice FindSwitchWithCoreForm( MergeRule rule )
		{
			return ((Project)m_project).FindSwitchWithCoreForm(rule);
		}
		protected string FindSourceACDToMerge()
		{
			return ((Project)m_project).FindSourceACDToMerge();
		}
		protected string FindTargetACDToMerge()
		{
			return ((Project)m_project).FindTargetACDToMerge();
		}
		protected string FindMappingExcelFile()
		{
			return ((Project)m_project).FindMappingExcelFile();
		}

		/// <summary>
		/// Extract fields from the given form for all source switches
		/// </summary>
		/// <param name="formName">Form name to extract from</param>
		/// <param name="stepFields">Step Fields for extraction.</param>
		/// <returns>An Array list.  Each element is an ArrayList containing extracted fields for one source switch</returns>
		protected ArrayList ExtractFields( string formName, ArrayList stepFields )
		{
			// Switches that return null are skipped, so list positions can stop matching the
			// positions in m_sourceSwitches.
			ArrayList fieldLists = new ArrayList();
			foreach( BaseDevice switch1 in m_sourceSwitches )
			{
				ArrayList fields = switch1.ExtractFields( formName, stepFields );
				if(fields!= null)
				{
					fieldLists.Add( fields );
				}
			}
			return fieldLists;
		}

		/// <summary>
		/// Create a Report for the given step
		/// </summary>
		/// <param name="reportName">Name of the report</param>
		/// <param name="cols">An array of column names for the report</param>
		protected virtual void CreateReport( string reportName, string[] cols )
		{
			string[] tmpCols;
			if (cols != null)
				tmpCols = cols;
			else
			{
				// With no columns given, there is one column per source switch, named after the
				// device, in source order.
				tmpCols = new string[m_sourceSwitches.Count];
				for( int j = 0; j < m_sourceSwitches.Count; j++ )
				{
					BaseDevice bSw = (BaseDevice)m_sourceSwitches[j];
					tmpCols[j] = bSw.DeviceName;
				}
			}
			AddReport(reportName, tmpCols);
		}

		protected virtual void CreateReportCMS(string reportName, string[] cols)
		{
			string[] tmpCols;
			if (cols != null)
				tmpCols = cols;
			else
			{
				// With no columns given, the array is sized for all sources but one and each slot
				// is named after a source switch after the first, in source order. This needs at
				// least one source.
				tmpCols = new string[m_sourceSwitches.Count - 1];
				for( int j = 1; j < m_sourceSwitches.Count; j++ )
				{
					BaseDevice bSw = (BaseDevice)m_sourceSwitches[j];
					tmpCols[j - 1] = bSw.DeviceName;
				}
			}
			AddReport(reportName, tmpCols);
		}

		protected void AddReport( string reportName, string[] cols)
		{
			string[] tmpCols = cols;
			m_report = AbstractDataset.Instance.GetReport(reportName);
			// An existing report keeps its columns and is only emptied, so cols is used only when
			// the report is first added.
			if( m_report != null )
			{
				if( m_report.Count > 0 )
				{
					m_report.Clear();
				}
			}
			else
			{
				if(tmpCols == null )
				{
					throw new Exception( "Report columns are not defined!" );
				}
				m_report = AbstractDataset.Instance.AddReport( reportName, tmpCols );
			}
		}

		protected virtual ArrayList BuildStepFieldNames( ArrayList stepFields )
		{
			ArrayList ret = new ArrayList();
			foreach( StepField sf in stepFields )
			{
				ret.Add( sf.Name );
			}
			return ret;
		}

		#region Protected Members

		protected ArrayList m_sourceSwitches = new ArrayList();

		protected StepParameter m_stepParam;
		protected BaseDevice m_targetSwitch;

		#endregion Protected Members

		protected void CheckFormsInUse( ArrayList parameters )
		{
			if( parameters == null || parameters.Count == 0 )
				return;
			foreach( BaseDevice sw in m_sourceSwitches )
			{
				for( int i = 0; i < parameters.Count; i++ )
				{
					StepParameter param = (StepParameter)parameters[i];
					if( sw.IsTableInUsed(param.FormName) )
						throw new TableInUseException(param.FormName);
				}
			}
		}
	}
}

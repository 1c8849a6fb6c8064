namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Step to import estimae report (the *.rpt) to the report add it to the result.
	/// </summary>
	[StepAction( BaseStep.Actions.EstimateReport )]
	public class EstimeateReportStep : CommonMergeStep
	{
		protected override bool OnRun()
		{
			OnProgressEvent( 0, "Processing estimate report." );
			if( ((Project)m_project).HasEstimate )
			{
				// An empty column list works because the report is expected to exist already.
				// Otherwise AddReport makes a report with no columns.
				AddReport( "Estimate Report", new string[]{} );
				OnReportEvent( m_report, true );
			}
			else
			{
				LogEvent( "There is no estimate report." );
			}
			return true;
		}
	}
}

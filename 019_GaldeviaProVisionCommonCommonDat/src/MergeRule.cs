namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    This class represents the merge rule to use for the given form or command.
	/// </summary>
	public abstract class MergeRule
	{
		/// <summary>
		/// Merge rule names stored as strings; they must match the values kept in SelectedRule and
		/// AvailableRule.
		/// </summary>
		public const string CORE_WINS					= "CoreWins";
		public const string CANDIDATE_WINS				= "CandidateWins";
		public const string CORE_PREVAILING				= "CorePrevailing";
		public const string CANDIDATE_PREVAILING		= "CandidatePrevailing";
		/// <summary>
		/// The value is spelled correctly even though the constant name is not.
		/// </summary>
		public const string REPORT_CONFLICT_OLNY		= "ReportConflictOnly";
		public const string IGNORE_ALL					= "IgnoreAll";

		/// <summary>
		/// Joins a form name to a switch name; an underscore inside either name makes the joined
		/// key ambiguous.
		/// </summary>
		public const string MERGE_SWITCH_SEP			= "_";  //form name <--> switch name separator
		public const string CORE						= "Core"; 
		public const string CANDIDATE					= "Candidate";

		
		/// <summary>
		///    The form name which this class represents merge rule for.
		/// </summary>
		public abstract string FormName{get;}
		/// <summary>
		///    The rule selected for this form.
		/// </summary>
		public abstract string SelectedRule{get;}
		/// <summary>
		///    Available rules for the form.
		/// </summary>
		public abstract string AvailableRule{get;}
		/// <summary>
		///    The switch name which this merge rule belongs to.
		/// </summary>
		public abstract string SwitchName{get;}
	}
}

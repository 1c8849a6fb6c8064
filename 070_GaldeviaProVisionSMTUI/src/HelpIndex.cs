/*
 * Holds string constants for opening the help file at a known place. The _KEYWORD values are index
 * keywords, and the _TOPIC values are page paths relative to the help file. The form-properties
 * dialog passes FORM_PROPERTIES_TOPIC to WindowHelper.DisplayHelpFile.
 */
namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Contains the keywords and topics for quick access while executing the help
	/// </summary>
	public class HelpIndex
	{
		public const string RESTORING_PROJECTS_KEYWORD = "Restoring Projects";
		public const string NEW_ESTIMATE_KEYWORD = "Estimate Project";
		public const string NEW_MERGE_KEYWORD = "Merge Project";
		public const string SOURCE_RET_FOR_ESTIMATE_TOPIC = "switch_merge_tool/Retrieve_Source_for_Estimate_dialog.htm";
		/// <summary>
		/// Used with HelpNavigator.Topic, so the path must match a page inside the help file
		/// exactly.
		/// </summary>
		public const string FORM_PROPERTIES_TOPIC = "switch_merge_tool/form_properties.htm";
		public const string MERGE_RULES_TOPIC = "switch_merge_tool/merge_rules_dialog.htm";
		public const string SPECIFY_EXTENSION_RANGE_TOPIC = "switch_merge_tool/Specifying_Extension_Ranges.htm";
		public const string OLD_NEW_MAPPING_DIALOG_KEYWORD = "Old/New Mapping Dialog";
		public const string SOURCE_RET_FOR_MERGE_TOPIC = "switch_merge_tool/Retrieve_Source_for_Merge_dialog.htm";
		public const string PROJECT_PROPERTIES_TOPIC = "switch_merge_tool/displaying_project_properties.htm";
	}
}

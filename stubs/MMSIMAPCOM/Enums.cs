// Part of the stand-in for the COM library MMSIMAPCOM (see MmsImap.cs): its enums.
namespace MMSIMAPCOM
{
	/// <summary>
	/// MM system versions, in the order of the version list the callers index (MmsDetails).
	/// </summary>
	public enum MM_VERSION
	{
		UNKNOWN = -1,
		VERSION_1_0,
		VERSION_1_1,
		VERSION_2_0,
		VERSION_3_0,
		VERSION_3_1,
		VERSION_4_0,
		VERSION_5_0,
		VERSION_5_1,
		VERSION_5_2,
		VERSION_6_1,
		VERSION_6_2,
		VERSION_6_3,
		VERSION_6_3_1,
		VERSION_6_3_2,
		VERSION_6_3_3,
		VERSION_7_0,
		MM_VER_7_1,
		VERSION_7_2
	}

	/// <summary>
	/// The kinds of greeting a mailbox holds. The callers step through the optional greetings by
	/// value, so GRT_OPT_1..27 and GRT_AAM_OPT_9..1 are consecutive, and the "any" greetings of an
	/// Audix map take the values that follow GT_TUI_ANY or GT_71_TUI_ANY.
	/// </summary>
	public enum GREETING_TYPE
	{
		GRT_PERSONAL = 0,
		GRT_BUSY = 1,
		GRT_EAG = 2,
		GRT_PERSONAL_NO_ANS = 3,
		GRT_PERSONAL_BUSY = 4,
		GRT_PERSONAL_EAG = 5,
		GRT_OPT_1 = 6, GRT_OPT_2, GRT_OPT_3, GRT_OPT_4, GRT_OPT_5, GRT_OPT_6, GRT_OPT_7, GRT_OPT_8, GRT_OPT_9,
		GRT_OPT_10, GRT_OPT_11, GRT_OPT_12, GRT_OPT_13, GRT_OPT_14, GRT_OPT_15, GRT_OPT_16, GRT_OPT_17, GRT_OPT_18,
		GRT_OPT_19, GRT_OPT_20, GRT_OPT_21, GRT_OPT_22, GRT_OPT_23, GRT_OPT_24, GRT_OPT_25, GRT_OPT_26, GRT_OPT_27,
		GRT_AAM_OPT_9 = 33, GRT_AAM_OPT_8, GRT_AAM_OPT_7, GRT_AAM_OPT_6, GRT_AAM_OPT_5, GRT_AAM_OPT_4, GRT_AAM_OPT_3,
		GRT_AAM_OPT_2, GRT_AAM_OPT_1,
		GT_TUI_ALL = 50,
		GT_71_TUI_ALL = 51,
		GT_71_TUI_BUSY = 52,
		GT_71_TUI_NO_ANSWER = 53,
		GT_71_TUI_INT = 54,
		GT_71_TUI_EXT = 55,
		GT_TUI_ANY = 100,
		GT_71_TUI_ANY = 200
	}
}

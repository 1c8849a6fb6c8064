// Stand-in for the field-id enums of the ProVision table engine (COM library PVN): the FIDs of feature flags in
// the "system-parameters customer-options" (TCFlags) and "system-parameters special-applications" (SWSAI) forms.
// The library's own numbers are not known here; each member is one distinct FID of its form.
namespace PVN
{
	public enum TCFlags
	{
		TENANTING = 0x0101FF00,
		UDP = 0x0102FF00
	}

	public enum SWSAI
	{
		SA8993_INCREASED_SIZE_OF_AAR_ARS_COS_USER_RULE_TABLE = 0x0201FF00
	}
}

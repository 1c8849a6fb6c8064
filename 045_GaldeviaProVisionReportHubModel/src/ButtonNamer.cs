/// <summary>
/// Holds eight public integers as low/high base pairs, one pair per suffix.
/// </summary>
struct ButtonNamer
{
	public int					lowBase_BA;
	public int					highBase_BA;
	public int					lowBase_FB;
	public int					highBase_FB;
	public int					lowBase_SK;
	public int					highBase_SK;
	public int					lowBase_XM;
	public int					highBase_XM;

}

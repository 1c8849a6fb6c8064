/*
 * A logging callback that receives a level text and a description.
 */
namespace Galdevia.ProVision.ACOMT.Data
{
	public delegate void LogEventDelegate(string sLvl, string sDesc);
}

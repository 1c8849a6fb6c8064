/*
 * Locates the ProVision data folder from where the running assembly sits.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Reflection;

namespace Galdevia.ProVision.PVNExcelViewer
{
	public class UtilsWrapper
	{
		// Import GetDataPath from the ProVision Utils DLL.
		[DllImport( "utils.dll", EntryPoint="GetDataPath" )]
		private static extern bool GetDataPath( [MarshalAs(UnmanagedType.LPStr)]StringBuilder buf, ref int nChars );

		public static string GetProVisionDataPath( ) 
		{
			// The path goes two directory levels up and then into "Data". For example,
			// C:\App\bin\x.exe gives C:\App\Data.
			return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)), "Data");
		}		
	}
}

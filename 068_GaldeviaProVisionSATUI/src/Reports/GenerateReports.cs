/*
 * Declares callback signatures: one without parameters, one taking a bool, one taking a counter.
 */
namespace Galdevia.ProVision.SAT.UI.Reports
{
    /// <summary>
    /// Delegates
    /// </summary>
    public delegate void ExcelCallback();

    public delegate void WordCallback(bool isAdvanced);

    public delegate void delegateReadAndSaveExcelData(int counter); 
}

/*
 * Supplies an import's status labels, table path, Excel file and import type.
 */
namespace Galdevia.ProVision.PVNExcelImporter.Model
{
    public interface Reporter
    {
        void SetLabel(string sText);
        string GetTable();
        string GetExcelFile();
        ExcelImporter.IMPORT_TYPE GetImportType();
    }
}

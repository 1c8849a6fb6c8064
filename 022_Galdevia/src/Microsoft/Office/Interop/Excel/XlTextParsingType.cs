/*
 * An embedded Excel enumeration that chooses whether imported text is split by delimiters (1) or
 * by fixed column widths (2).
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlTextParsingType")]
    public enum XlTextParsingType
    {
        xlDelimited = 1,
        xlFixedWidth = 2
    }
}

#pragma warning restore 1591

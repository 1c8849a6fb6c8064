/*
 * An embedded Excel enumeration that chooses the quote character around text fields.
 * Workbooks.OpenText uses the double-quote member when none is given.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlTextQualifier")]
    public enum XlTextQualifier
    {
        xlTextQualifierDoubleQuote = 1,
        xlTextQualifierNone = -4142,
        xlTextQualifierSingleQuote = 2
    }
}

#pragma warning restore 1591

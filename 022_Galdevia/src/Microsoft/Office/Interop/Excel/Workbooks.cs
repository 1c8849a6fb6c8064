#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [DefaultMember("_Default"), TypeIdentifier, ComImport]
    [Guid("000208DB-0000-0000-C000-000000000046")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// InternalCall means there is no managed body, and the call is routed to Excel through
        /// dispatch ID 1924. LCIDConversion(18) places a locale ID at zero-based argument 18, just
        /// after the 18 declared parameters. Each optional object parameter is marshalled as a
        /// VARIANT and can be left out by callers. TextQualifier defaults to the double-quote
        /// member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1924)]
        [LCIDConversion(18)]
        void OpenText([In, MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Origin, [In, Optional, MarshalAs(UnmanagedType.Struct)] object StartRow, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DataType, [In, Optional, DefaultParameterValue(XlTextQualifier.xlTextQualifierDoubleQuote)] XlTextQualifier TextQualifier, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ConsecutiveDelimiter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Tab, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Semicolon, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Comma, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Space, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Other, [In, Optional, MarshalAs(UnmanagedType.Struct)] object OtherChar, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FieldInfo, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DecimalSeparator, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ThousandsSeparator, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TrailingMinusNumbers, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local);
    }
}

#pragma warning restore 1591

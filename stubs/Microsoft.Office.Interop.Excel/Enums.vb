' Stands in for the Excel enumerations the ProVision tools name (see Application.vb), with Excel's own values.
' XlBordersIndex, XlLineStyle, XlPlatform, XlTextParsingType and XlTextQualifier list the members of the
' copies in 042 and 022, which stay out of the build.
Namespace Microsoft.Office.Interop.Excel

    ''' <summary>
    ''' Excel's own enumerations have many more members than are declared here; code naming a member
    ''' that is missing here does not build against these stubs.
    ''' </summary>
    Public Enum Constants
        xlCenter = -4108
        xlJustify = -4130
        xlTop = -4160
    End Enum

    Public Enum XlBordersIndex
        xlInsideHorizontal = 12
        xlInsideVertical = 11
        xlDiagonalDown = 5
        xlDiagonalUp = 6
        xlEdgeBottom = 9
        xlEdgeLeft = 7
        xlEdgeRight = 10
        xlEdgeTop = 8
    End Enum

    Public Enum XlLineStyle
        xlContinuous = 1
        xlDash = -4115
        xlDashDot = 4
        xlDashDotDot = 5
        xlDot = -4118
        xlDouble = -4119
        xlSlantDashDot = 13
        xlLineStyleNone = -4142
    End Enum

    Public Enum XlPlatform
        xlMacintosh = 1
        xlMSDOS = 3
        xlWindows = 2
    End Enum

    Public Enum XlTextParsingType
        xlDelimited = 1
        xlFixedWidth = 2
    End Enum

    Public Enum XlTextQualifier
        xlTextQualifierDoubleQuote = 1
        xlTextQualifierNone = -4142
        xlTextQualifierSingleQuote = 2
    End Enum

    Public Enum XlFileFormat
        xlWorkbookNormal = -4143
    End Enum

    Public Enum XlSaveAsAccessMode
        xlNoChange = 1
    End Enum

    Public Enum XlFindLookIn
        xlValues = -4163
    End Enum

    Public Enum XlLookAt
        xlWhole = 1
        xlPart = 2
    End Enum

    Public Enum XlSearchOrder
        xlByRows = 1
        xlByColumns = 2
    End Enum

    Public Enum XlSearchDirection
        xlNext = 1
        xlPrevious = 2
    End Enum

    Public Enum XlSortOrder
        xlAscending = 1
        xlDescending = 2
    End Enum

    Public Enum XlYesNoGuess
        xlGuess = 0
        xlYes = 1
        xlNo = 2
    End Enum

    Public Enum XlHAlign
        xlHAlignCenter = -4108
    End Enum

    Public Enum XlVAlign
        xlVAlignTop = -4160
    End Enum

End Namespace

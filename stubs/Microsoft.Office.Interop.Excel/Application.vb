' Stands in for Microsoft Excel (COM class "Excel.Application" and its interop assembly), which does not
' exist here. It keeps what a report job writes: workbooks, their sheets and the values of their cells.
' A workbook is saved as plain text to the file name the job gives (see PlainText.vb) and read back from
' that form when a job opens it; Workbooks.OpenText reads a delimited text file. Formatting (fonts,
' borders, colours, widths) is accepted and kept on the objects, but not saved. No Office format is made.
' Only the members the ProVision tools call, early-bound or through InvokeMember, are here.
Imports System.Collections
Imports System.Collections.Generic
Imports System.IO
Imports System.Reflection
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    <ProgId("Excel.Application")>
    Public Class Application
        Private ReadOnly mWorkbooks As Workbooks

        Public Sub New()
            mWorkbooks = New Workbooks(Me)
        End Sub

        Public ReadOnly Property Workbooks As Workbooks
            Get
                Return mWorkbooks
            End Get
        End Property

        Public ReadOnly Property ActiveWorkbook As Workbook
            Get
                Return mWorkbooks.Active
            End Get
        End Property

        Public ReadOnly Property ActiveSheet As Worksheet
            Get
                Return If(mWorkbooks.Active Is Nothing, Nothing, mWorkbooks.Active.ActiveSheet)
            End Get
        End Property

        Public Property Visible As Boolean
        Public Property UserControl As Boolean
        Public Property DisplayAlerts As Boolean = True
        Public Property ScreenUpdating As Boolean = True

        ' Closes every workbook without saving, as Excel does once its alerts are answered.
        Public Sub Quit()
            mWorkbooks.Close()
        End Sub
    End Class

    <DefaultMember("Item")>
    Public Class Workbooks
        Implements IEnumerable

        Private ReadOnly mApp As Application
        Friend ReadOnly Books As New List(Of Workbook)
        Friend Active As Workbook

        Friend Sub New(app As Application)
            mApp = app
        End Sub

        Public ReadOnly Property Count As Integer
            Get
                Return Books.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As Workbook
            Get
                If TypeOf Index Is String Then Return Books.Find(Function(b) String.Equals(b.Name, Index, StringComparison.OrdinalIgnoreCase))
                Return Books(CInt(Index) - 1)
            End Get
        End Property

        ' A new workbook with one empty sheet; a template file given is read like Open.
        Public Function Add(Optional Template As Object = Nothing) As Workbook
            Dim book As New Workbook(mApp, Nothing)
            If TypeOf Template Is String Then
                PlainText.Read(book, File.ReadAllLines(CStr(Template)), {ControlChars.Tab}, """"c, 1)
            Else
                book.Worksheets.Add()
            End If
            Return Opened(book)
        End Function

        ' Open(Filename, ...): the other arguments (passwords, read-only, ...) change nothing here.
        Public Function Open(ParamArray args() As Object) As Workbook
            Dim fileName As String = CStr(args(0))
            Dim book As New Workbook(mApp, Path.GetFullPath(fileName))
            PlainText.Read(book, File.ReadAllLines(fileName), {ControlChars.Tab}, """"c, 1)
            Return Opened(book)
        End Function

        ' Reads a delimited text file into a new workbook, which becomes the active one.
        Public Sub OpenText(Filename As String, Optional Origin As Object = Nothing, Optional StartRow As Object = Nothing,
                            Optional DataType As Object = Nothing, Optional TextQualifier As XlTextQualifier = XlTextQualifier.xlTextQualifierDoubleQuote,
                            Optional ConsecutiveDelimiter As Object = Nothing, Optional Tab As Object = Nothing, Optional Semicolon As Object = Nothing,
                            Optional Comma As Object = Nothing, Optional Space As Object = Nothing, Optional Other As Object = Nothing,
                            Optional OtherChar As Object = Nothing, Optional FieldInfo As Object = Nothing, Optional TextVisualLayout As Object = Nothing,
                            Optional DecimalSeparator As Object = Nothing, Optional ThousandsSeparator As Object = Nothing,
                            Optional TrailingMinusNumbers As Object = Nothing, Optional Local As Object = Nothing)
            Dim delims As New List(Of Char)
            If IsTrue(Tab) Then delims.Add(ControlChars.Tab)
            If IsTrue(Semicolon) Then delims.Add(";"c)
            If IsTrue(Comma) Then delims.Add(","c)
            If IsTrue(Space) Then delims.Add(" "c)
            If IsTrue(Other) AndAlso TypeOf OtherChar Is String AndAlso CStr(OtherChar).Length > 0 Then delims.Add(CStr(OtherChar)(0))
            Dim qualifier As Char = If(TextQualifier = XlTextQualifier.xlTextQualifierSingleQuote, "'"c, If(TextQualifier = XlTextQualifier.xlTextQualifierNone, ControlChars.NullChar, """"c))
            Dim first As Integer = If(IsArg(StartRow), CInt(StartRow), 1)
            Dim book As New Workbook(mApp, Path.GetFullPath(Filename))
            PlainText.Read(book, File.ReadAllLines(Filename), delims.ToArray(), qualifier, first)
            Opened(book)
        End Sub

        Public Sub Close()
            For Each book In Books.ToArray()
                book.Close(False)
            Next
        End Sub

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return Books.GetEnumerator()
        End Function

        Private Function Opened(book As Workbook) As Workbook
            Books.Add(book)
            Active = book
            Return book
        End Function

        Friend Shared Function IsArg(value As Object) As Boolean
            Return value IsNot Nothing AndAlso Not TypeOf value Is Missing
        End Function

        Private Shared Function IsTrue(value As Object) As Boolean
            Return IsArg(value) AndAlso CBool(value)
        End Function
    End Class

    <DefaultMember("Item")>
    Public Class Windows
        Implements IEnumerable

        Friend ReadOnly List As New List(Of Window)

        Public ReadOnly Property Count As Integer
            Get
                Return List.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(Index As Object) As Window
            Get
                Return List(CInt(Index) - 1)
            End Get
        End Property

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return List.GetEnumerator()
        End Function
    End Class

    Public Class Window
        Public Property Caption As Object
        Public Property Visible As Boolean = True
        Public Property WindowState As Object

        Public Sub Activate()
        End Sub
    End Class

End Namespace

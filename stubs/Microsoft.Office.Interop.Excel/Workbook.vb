' Stands in for Excel's workbook and worksheet objects (see Application.vb): a workbook keeps its sheets,
' a sheet keeps the values of its cells, and Save/SaveAs/SaveCopyAs write them as plain text.
Imports System.Collections
Imports System.Collections.Generic
Imports System.IO
Imports System.Reflection
Imports System.Runtime.InteropServices
Imports XlRange = Microsoft.Office.Interop.Excel.Range

Namespace Microsoft.Office.Interop.Excel

    Public Interface _Workbook
        Sub SaveAs(ParamArray args() As Object)
        Sub Close(ParamArray args() As Object)
    End Interface

    Public Class Workbook
        Implements _Workbook

        Private ReadOnly mApp As Application
        Private ReadOnly mSheets As Sheets
        Private ReadOnly mWindows As New Windows()
        Private mFullName As String

        Friend Sub New(app As Application, fullName As String)
            mApp = app
            mFullName = fullName
            mSheets = New Sheets(Me)
            mWindows.List.Add(New Window())
        End Sub

        Public ReadOnly Property Application As Application
            Get
                Return mApp
            End Get
        End Property

        Public ReadOnly Property Worksheets As Sheets
            Get
                Return mSheets
            End Get
        End Property

        Public ReadOnly Property Sheets As Sheets
            Get
                Return mSheets
            End Get
        End Property

        Public ReadOnly Property Windows As Windows
            Get
                Return mWindows
            End Get
        End Property

        Public Property ActiveSheet As Worksheet
        Public Property Title As Object
        Public Property Saved As Boolean

        Public ReadOnly Property FullName As String
            Get
                ' An unsaved book is named from its current position, so closing Book1 renames
                ' Book2 to Book1; Excel numbers new books from a counter and never renames them.
                Return If(mFullName, "Book" & (mApp.Workbooks.Books.IndexOf(Me) + 1))
            End Get
        End Property

        Public ReadOnly Property Name As String
            Get
                Return IO.Path.GetFileName(FullName)
            End Get
        End Property

        Public ReadOnly Property Path As String
            Get
                Return If(mFullName Is Nothing, "", IO.Path.GetDirectoryName(mFullName))
            End Get
        End Property

        Public Sub Activate()
            mApp.Workbooks.Active = Me
        End Sub

        Public Sub Save()
            If mApp.WorkbookBeforeSave(Me, False) Then Return
            PlainText.Write(Me, FullName)
            Saved = True
        End Sub

        ' SaveAs(Filename, FileFormat, ...): the file is written as plain text whatever format is named.
        Public Sub SaveAs(ParamArray args() As Object) Implements _Workbook.SaveAs
            mFullName = IO.Path.GetFullPath(CStr(args(0)))
            Save()
        End Sub

        Public Sub SaveCopyAs(Filename As Object)
            PlainText.Write(Me, CStr(Filename))
        End Sub

        ' Close(SaveChanges, Filename, RouteWorkbook)
        Public Sub Close(ParamArray args() As Object) Implements _Workbook.Close
            If mApp.WorkbookBeforeClose(Me) Then Return
            ' With SaveChanges omitted or False the book is dropped unsaved, whereas Excel prompts
            ' about pending changes when SaveChanges is omitted and alerts are on.
            If args.Length > 0 AndAlso Workbooks.IsArg(args(0)) AndAlso CBool(args(0)) Then
                If args.Length > 1 AndAlso Workbooks.IsArg(args(1)) Then mFullName = IO.Path.GetFullPath(CStr(args(1)))
                Save()
            End If
            mApp.Workbooks.Books.Remove(Me)
            If mApp.Workbooks.Active Is Me Then mApp.Workbooks.Active = mApp.Workbooks.Books.LastOrDefault()
        End Sub
    End Class

    <DefaultMember("Item")>
    Public Class Sheets
        Implements IEnumerable

        Private ReadOnly mBook As Workbook
        Friend ReadOnly List As New List(Of WorksheetClass)

        Friend Sub New(book As Workbook)
            mBook = book
        End Sub

        Public ReadOnly Property Count As Integer
            Get
                Return List.Count
            End Get
        End Property

        ' By position (from 1) or by name.
        Default Public ReadOnly Property Item(Index As Object) As Worksheet
            Get
                If TypeOf Index Is String Then
                    Dim found = List.Find(Function(s) String.Equals(s.Name, Index, StringComparison.OrdinalIgnoreCase))
                    If found Is Nothing Then Throw New COMException("No sheet named " & Index)
                    Return found
                End If
                ' A position outside 1..Count throws ArgumentOutOfRangeException from the list
                ' here, where Excel raises a COMException.
                Return List(CInt(Index) - 1)
            End Get
        End Property

        ' Add(Before, After, Count, Type): the new sheet goes before/after the sheet given, else first.
        Public Function Add(ParamArray args() As Object) As Worksheet
            Dim sheet As New WorksheetClass(mBook, NewName())
            ' Without Before or After the sheet goes first here, whereas Excel inserts it before
            ' the active sheet; Count and Type are ignored, so exactly one sheet is added.
            List.Insert(Position(args, 0), sheet)
            mBook.ActiveSheet = sheet
            Return sheet
        End Function

        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Return List.GetEnumerator()
        End Function

        Friend Function NewName() As String
            Dim n = List.Count + 1
            While List.Exists(Function(s) s.Name = "Sheet" & n)
                n += 1
            End While
            Return "Sheet" & n
        End Function

        ' Where a sheet goes for (Before, After, ...) arguments; without either, Excel puts it first.
        Friend Function Position(args() As Object, fallback As Integer) As Integer
            If args.Length > 0 AndAlso TypeOf args(0) Is WorksheetClass Then Return List.IndexOf(CType(args(0), WorksheetClass))
            If args.Length > 1 AndAlso TypeOf args(1) Is WorksheetClass Then Return List.IndexOf(CType(args(1), WorksheetClass)) + 1
            Return Math.Min(fallback, List.Count)
        End Function
    End Class

    ' Excel's Worksheet is an interface; C# callers reach Range[cell1, cell2] through it (a COM type, so C# takes
    ' its named indexed property).
    <ComImport, Guid("000208D8-0000-0000-C000-000000000046")>
    Public Interface Worksheet
        Property Name As String
        ReadOnly Property Cells As Range
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
        ReadOnly Property UsedRange As Range
        ReadOnly Property Rows As Range
        ReadOnly Property Columns As Range
        ReadOnly Property Index As Integer
        Sub Activate()
    End Interface

    Public Class WorksheetClass
        Implements Worksheet

        Friend ReadOnly Book As Workbook
        ' Cell values by Key(row, column).
        Friend Values As New Dictionary(Of Long, Object)

        Friend Sub New(book As Workbook, name As String)
            Me.Book = book
            Me.Name = name
        End Sub

        Friend Shared Function Key(row As Integer, column As Integer) As Long
            Return (CLng(row) << 16) Or column
        End Function

        Public Property Name As String Implements Worksheet.Name
        Public Property Visible As Object = True

        Public ReadOnly Property Parent As Workbook
            Get
                Return Book
            End Get
        End Property

        Public ReadOnly Property Index As Integer Implements Worksheet.Index
            Get
                Return Book.Worksheets.List.IndexOf(Me) + 1
            End Get
        End Property

        Public ReadOnly Property Cells As Range Implements Worksheet.Cells
            Get
                Return New XlRange(Me, 1, 1, XlRange.MaxRow, XlRange.MaxColumn, RangeKind.Cells)
            End Get
        End Property

        Public ReadOnly Property Rows As Range Implements Worksheet.Rows
            Get
                Return New XlRange(Me, 1, 1, XlRange.MaxRow, XlRange.MaxColumn, RangeKind.Rows)
            End Get
        End Property

        Public ReadOnly Property Columns As Range Implements Worksheet.Columns
            Get
                Return New XlRange(Me, 1, 1, XlRange.MaxRow, XlRange.MaxColumn, RangeKind.Columns)
            End Get
        End Property

        Private ReadOnly Property RangeOf(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range Implements Worksheet.Range
            Get
                Return Range(Cell1, Cell2)
            End Get
        End Property

        Public ReadOnly Property Range(Cell1 As Object) As Range
            Get
                Return Range(Cell1, Nothing)
            End Get
        End Property

        ' Range("A1"), Range("A1:C3"), Range("A1", "C3") or Range(range1, range2).
        Public ReadOnly Property Range(Cell1 As Object, Cell2 As Object) As Range
            Get
                Dim first = XlRange.Parse(Me, Cell1)
                If Not Workbooks.IsArg(Cell2) Then Return first
                Dim last = XlRange.Parse(Me, Cell2)
                Return New XlRange(Me, Math.Min(first.Row, last.Row), Math.Min(first.Column, last.Column),
                                 Math.Max(first.LastRow, last.LastRow), Math.Max(first.LastColumn, last.LastColumn), RangeKind.Cells)
            End Get
        End Property

        ' The block from the first to the last cell holding a value (A1 on an empty sheet).
        Public ReadOnly Property UsedRange As Range Implements Worksheet.UsedRange
            Get
                If Values.Count = 0 Then Return New XlRange(Me, 1, 1, 1, 1, RangeKind.Cells)
                Dim r1 = Integer.MaxValue, c1 = Integer.MaxValue, r2 = 1, c2 = 1
                For Each k In Values.Keys
                    Dim r = CInt(k >> 16), c = CInt(k And &HFFFF)
                    r1 = Math.Min(r1, r) : c1 = Math.Min(c1, c) : r2 = Math.Max(r2, r) : c2 = Math.Max(c2, c)
                Next
                Return New XlRange(Me, r1, c1, r2, c2, RangeKind.Cells)
            End Get
        End Property

        Public Sub Activate() Implements Worksheet.Activate
            Book.ActiveSheet = Me
        End Sub

        Public Sub [Select](ParamArray args() As Object)
            Activate()
        End Sub

        Public Sub Delete()
            ' Even the last sheet is removed here, leaving a book with none; Excel refuses to
            ' delete a workbook's only visible sheet.
            Book.Worksheets.List.Remove(Me)
            If Book.ActiveSheet Is Me Then Book.ActiveSheet = Book.Worksheets.List.FirstOrDefault()
        End Sub

        ' Copy(Before, After): a copy of the sheet, with its values, next to the sheet given.
        Public Sub Copy(ParamArray args() As Object)
            Dim sheets = Book.Worksheets
            Dim copied As New WorksheetClass(Book, Name & " (2)")
            copied.Values = New Dictionary(Of Long, Object)(Values)
            ' Without Before or After the copy is appended to this same book, whereas Excel puts
            ' it in a new workbook.
            sheets.List.Insert(sheets.Position(args, sheets.List.Count), copied)
            Book.ActiveSheet = copied
        End Sub

        ' Move(Before, After)
        Public Sub Move(ParamArray args() As Object)
            Dim sheets = Book.Worksheets
            sheets.List.Remove(Me)
            ' Without Before or After the sheet moves to the end of this book, whereas Excel moves
            ' it into a new workbook.
            sheets.List.Insert(sheets.Position(args, sheets.List.Count), Me)
        End Sub
    End Class

End Namespace

' Stands in for Excel's Range (see Application.vb): a block of cells of one sheet. Values written through it
' go to the sheet; formatting set on it (Font, Interior, Borders, alignment, sizes) is kept on the object only.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Globalization
Imports System.Reflection

Namespace Microsoft.Office.Interop.Excel

    Friend Enum RangeKind
        Cells
        Rows
        Columns
    End Enum

    <DefaultMember("Item")>
    Public Class Range
        Implements IEnumerable

        Friend Const MaxRow As Integer = 1048576
        Friend Const MaxColumn As Integer = 16384

        Friend ReadOnly Sheet As WorksheetClass
        Friend ReadOnly LastRow As Integer
        Friend ReadOnly LastColumn As Integer
        Private ReadOnly mRow As Integer
        Private ReadOnly mColumn As Integer
        Private ReadOnly mKind As RangeKind
        ''' <summary>
        ''' Font, Interior and Borders live on this Range object, and each Parse, Item, Offset or
        ''' Resize builds a new one, so formatting set through one Range is not seen through another
        ''' over the same cells, unlike Excel, where formatting belongs to the cells.
        ''' </summary>
        Private mFont As Font
        Private mInterior As Interior
        Private mBorders As Borders

        Friend Sub New(sheet As WorksheetClass, row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer, kind As RangeKind)
            Me.Sheet = sheet
            mRow = row1 : mColumn = column1 : LastRow = row2 : LastColumn = column2 : mKind = kind
        End Sub

        ' A Range as given, or an address: "B3", "$B$3", "A1:C4", "C:C", "2:2".
        Friend Shared Function Parse(sheet As WorksheetClass, cell As Object) As Range
            If TypeOf cell Is Range Then Return CType(cell, Range)
            Dim parts = CStr(cell).Replace("$", "").ToUpperInvariant().Split(":"c)
            Dim r1 = 0, c1 = 0, r2 = 0, c2 = 0
            ParseCell(parts(0), r1, c1)
            If parts.Length > 1 Then ParseCell(parts(1), r2, c2) Else r2 = r1 : c2 = c1
            If c1 = 0 Then c1 = 1 : c2 = MaxColumn
            If r1 = 0 Then r1 = 1 : r2 = MaxRow
            Return New Range(sheet, r1, c1, r2, c2, RangeKind.Cells)
        End Function

        Private Shared Sub ParseCell(text As String, ByRef row As Integer, ByRef column As Integer)
            Dim i = 0
            While i < text.Length AndAlso Char.IsLetter(text(i))
                column = column * 26 + (AscW(text(i)) - AscW("A"c) + 1)
                i += 1
            End While
            If i < text.Length Then row = Integer.Parse(text.Substring(i), CultureInfo.InvariantCulture)
        End Sub

        Public ReadOnly Property Row As Integer
            Get
                Return mRow
            End Get
        End Property

        Public ReadOnly Property Column As Integer
            Get
                Return mColumn
            End Get
        End Property

        Public ReadOnly Property Worksheet As Worksheet
            Get
                Return Sheet
            End Get
        End Property

        Public ReadOnly Property Count As Integer
            Get
                If mKind = RangeKind.Rows Then Return LastRow - mRow + 1
                If mKind = RangeKind.Columns Then Return LastColumn - mColumn + 1
                Return (LastRow - mRow + 1) * (LastColumn - mColumn + 1)
            End Get
        End Property

        ' Item(n) is the n-th row of Rows, the n-th column of Columns, else the n-th cell row by row.
        Default Public Property Item(RowIndex As Object) As Object
            Get
                Dim n = CInt(RowIndex)
                If mKind = RangeKind.Rows Then Return New Range(Sheet, mRow + n - 1, mColumn, mRow + n - 1, LastColumn, RangeKind.Cells)
                If mKind = RangeKind.Columns Then Return New Range(Sheet, mRow, mColumn + n - 1, LastRow, mColumn + n - 1, RangeKind.Cells)
                Dim width = LastColumn - mColumn + 1
                Return Item((n - 1) \ width + 1, (n - 1) Mod width + 1)
            End Get
            Set(value As Object)
                CType(Item(RowIndex), Range).Value2 = value
            End Set
        End Property

        ' The cell at (row, column) counted from this range's first cell.
        Default Public Property Item(RowIndex As Object, ColumnIndex As Object) As Object
            Get
                Dim r = mRow + CInt(RowIndex) - 1, c = mColumn + CInt(ColumnIndex) - 1
                Return New Range(Sheet, r, c, r, c, RangeKind.Cells)
            End Get
            Set(value As Object)
                CType(Item(RowIndex, ColumnIndex), Range).Value2 = value
            End Set
        End Property

        Public ReadOnly Property Cells As Range
            Get
                Return New Range(Sheet, mRow, mColumn, LastRow, LastColumn, RangeKind.Cells)
            End Get
        End Property

        Public ReadOnly Property Rows As Range
            Get
                Return New Range(Sheet, mRow, mColumn, LastRow, LastColumn, RangeKind.Rows)
            End Get
        End Property

        Public ReadOnly Property Columns As Range
            Get
                Return New Range(Sheet, mRow, mColumn, LastRow, LastColumn, RangeKind.Columns)
            End Get
        End Property

        Public ReadOnly Property EntireRow As Range
            Get
                Return New Range(Sheet, mRow, 1, LastRow, MaxColumn, RangeKind.Rows)
            End Get
        End Property

        Public ReadOnly Property EntireColumn As Range
            Get
                Return New Range(Sheet, 1, mColumn, MaxRow, LastColumn, RangeKind.Columns)
            End Get
        End Property

        Public ReadOnly Property Resize(RowSize As Object) As Range
            Get
                Return Resize(RowSize, LastColumn - mColumn + 1)
            End Get
        End Property

        Public ReadOnly Property Resize(RowSize As Object, ColumnSize As Object) As Range
            Get
                Dim rows = If(Workbooks.IsArg(RowSize), CInt(RowSize), LastRow - mRow + 1)
                Dim cols = If(Workbooks.IsArg(ColumnSize), CInt(ColumnSize), LastColumn - mColumn + 1)
                Return New Range(Sheet, mRow, mColumn, mRow + rows - 1, mColumn + cols - 1, RangeKind.Cells)
            End Get
        End Property

        Public ReadOnly Property Offset(RowOffset As Object, ColumnOffset As Object) As Range
            Get
                Dim dr = If(Workbooks.IsArg(RowOffset), CInt(RowOffset), 0), dc = If(Workbooks.IsArg(ColumnOffset), CInt(ColumnOffset), 0)
                ' An offset before row 1 or column 1, or past the sheet's last row or column,
                ' still gives a Range here; Excel raises an error.
                Return New Range(Sheet, mRow + dr, mColumn + dc, LastRow + dr, LastColumn + dc, RangeKind.Cells)
            End Get
        End Property

        ' One cell: its value. More: a two-dimensional array from (1, 1), as Excel gives.
        Public Property Value2 As Object
            Get
                If mRow = LastRow AndAlso mColumn = LastColumn Then Return GetCell(mRow, mColumn)
                Dim rows = LastRow - mRow + 1, cols = LastColumn - mColumn + 1
                Dim values = Array.CreateInstance(GetType(Object), {rows, cols}, {1, 1})
                For r = 1 To rows
                    For c = 1 To cols
                        values.SetValue(GetCell(mRow + r - 1, mColumn + c - 1), r, c)
                    Next
                Next
                Return values
            End Get
            Set(value As Object)
                Dim values = TryCast(value, Array)
                If values IsNot Nothing AndAlso values.Rank = 2 Then
                    Dim rb = values.GetLowerBound(0), cb = values.GetLowerBound(1)
                    ' When the array is smaller than the block, the extra cells keep their values;
                    ' Excel fills them with #N/A.
                    For r = 0 To Math.Min(values.GetLength(0), LastRow - mRow + 1) - 1
                        For c = 0 To Math.Min(values.GetLength(1), LastColumn - mColumn + 1) - 1
                            SetCell(mRow + r, mColumn + c, values.GetValue(rb + r, cb + c))
                        Next
                    Next
                ElseIf values IsNot Nothing AndAlso Not TypeOf value Is String Then
                    ' A one-dimensional array fills only the block's first row here; Excel writes
                    ' it into every row.
                    For c = 0 To Math.Min(values.Length, LastColumn - mColumn + 1) - 1
                        SetCell(mRow, mColumn + c, values.GetValue(values.GetLowerBound(0) + c))
                    Next
                Else
                    For r = mRow To LastRow
                        For c = mColumn To LastColumn
                            SetCell(r, c, value)
                        Next
                    Next
                End If
                Sheet.Book.Application.SheetChange(Sheet, Me)
            End Set
        End Property

        Public Property Value As Object
            Get
                Return Value2
            End Get
            Set(value As Object)
                Value2 = value
            End Set
        End Property

        ''' <summary>
        ''' A formula string such as "=A1+1" is stored and read back as text and never calculated,
        ''' unlike Excel.
        ''' </summary>
        Public Property Formula As Object
            Get
                Return Value2
            End Get
            Set(value As Object)
                Value2 = value
            End Set
        End Property

        Public ReadOnly Property Text As Object
            Get
                ' NumberFormat and column width are ignored, and the value is given in invariant
                ' culture; Excel gives the formatted text.
                Return CellText(GetCell(mRow, mColumn))
            End Get
        End Property

        Public ReadOnly Property Characters(Start As Object) As Characters
            Get
                Return New Characters(CStr(Text), CInt(Start), -1)
            End Get
        End Property

        Public ReadOnly Property Characters(Start As Object, Length As Object) As Characters
            Get
                Return New Characters(CStr(Text), CInt(Start), CInt(Length))
            End Get
        End Property

        Public ReadOnly Property Font As Font
            Get
                If mFont Is Nothing Then mFont = New Font()
                Return mFont
            End Get
        End Property

        Public ReadOnly Property Interior As Interior
            Get
                If mInterior Is Nothing Then mInterior = New Interior()
                Return mInterior
            End Get
        End Property

        Public ReadOnly Property Borders As Borders
            Get
                If mBorders Is Nothing Then mBorders = New Borders()
                Return mBorders
            End Get
        End Property

        Public Property HorizontalAlignment As Object
        Public Property VerticalAlignment As Object
        Public Property WrapText As Object
        Public Property MergeCells As Object
        Public Property NumberFormat As Object
        Public Property Orientation As Object
        Public Property ColumnWidth As Object = 8.43
        Public Property RowHeight As Object = 15.0

        ''' <summary>
        ''' No width or height changes here; Excel resizes to the contents.
        ''' </summary>
        Public Function AutoFit() As Object
            Return True
        End Function

        ''' <summary>
        ''' The values of all merged cells stay; Excel keeps only the upper-left one.
        ''' </summary>
        Public Sub Merge(ParamArray args() As Object)
            MergeCells = True
        End Sub

        Public Sub UnMerge()
            MergeCells = False
        End Sub

        ''' <summary>
        ''' Select and Activate move nothing, and do not fail on a sheet that is not active as
        ''' Excel's Select does.
        ''' </summary>
        Public Function [Select]() As Object
            Return True
        End Function

        Public Function Activate() As Object
            Return True
        End Function

        Public Function ClearContents() As Object
            For Each k In InArea()
                Sheet.Values.Remove(k)
            Next
            Return True
        End Function

        Public Function Clear() As Object
            Return ClearContents()
        End Function

        ' Copy(Destination): the values to the block starting at the destination's first cell.
        Public Function Copy(Optional Destination As Object = Nothing) As Object
            ' Without a Destination nothing happens, where Excel copies to the clipboard; with
            ' one, only filled source cells are written, so blank source cells leave the
            ' destination's values, and no formats are copied.
            If TypeOf Destination Is Range Then
                Dim target = CType(Destination, Range)
                For Each k In InArea()
                    Dim r = CInt(k >> 16), c = CInt(k And &HFFFF)
                    target.Sheet.Values(WorksheetClass.Key(target.Row + r - mRow, target.Column + c - mColumn)) = Sheet.Values(k)
                Next
            End If
            Return True
        End Function

        ' The first (or, searching xlPrevious, the last) cell whose text matches What; "*" matches any value.
        Public Function Find(What As Object, Optional After As Object = Nothing, Optional LookIn As Object = Nothing,
                             Optional LookAt As Object = Nothing, Optional SearchOrder As Object = Nothing,
                             Optional SearchDirection As XlSearchDirection = XlSearchDirection.xlNext,
                             Optional MatchCase As Object = Nothing, Optional MatchByte As Object = Nothing,
                             Optional SearchFormat As Object = Nothing) As Range
            Dim pattern = CStr(What)
            Dim whole = Workbooks.IsArg(LookAt) AndAlso CInt(LookAt) = XlLookAt.xlWhole
            Dim comparison = If(Workbooks.IsArg(MatchCase) AndAlso CBool(MatchCase), StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase)
            Dim byColumns = Workbooks.IsArg(SearchOrder) AndAlso CInt(SearchOrder) = XlSearchOrder.xlByColumns
            Dim keys = InArea()
            ' After is ignored and the block's first cell is tested first; Excel starts after the
            ' After cell, by default the upper-left one, so it checks that cell last.
            keys.Sort(Function(a, b) If(byColumns, ((a And &HFFFF) * MaxRow + (a >> 16)).CompareTo((b And &HFFFF) * MaxRow + (b >> 16)), a.CompareTo(b)))
            If SearchDirection = XlSearchDirection.xlPrevious Then keys.Reverse()
            For Each k In keys
                Dim text = CellText(Sheet.Values(k))
                Dim found As Boolean
                If pattern.Contains("*") OrElse pattern.Contains("?") Then
                    found = If(comparison = StringComparison.Ordinal, text Like pattern, text.ToUpperInvariant() Like pattern.ToUpperInvariant())
                ElseIf whole Then
                    found = String.Equals(text, pattern, comparison)
                Else
                    found = text.IndexOf(pattern, comparison) >= 0
                End If
                If found Then
                    Dim r = CInt(k >> 16), c = CInt(k And &HFFFF)
                    Return New Range(Sheet, r, c, r, c, RangeKind.Cells)
                End If
            Next
            Return Nothing
        End Function

        ' Sorts the rows of the block by up to three key columns (numbers as numbers, else text).
        Public Function Sort(Optional Key1 As Object = Nothing, Optional Order1 As XlSortOrder = XlSortOrder.xlAscending,
                             Optional Key2 As Object = Nothing, Optional Type As Object = Nothing,
                             Optional Order2 As XlSortOrder = XlSortOrder.xlAscending, Optional Key3 As Object = Nothing,
                             Optional Order3 As XlSortOrder = XlSortOrder.xlAscending, Optional Header As XlYesNoGuess = XlYesNoGuess.xlNo,
                             Optional OrderCustom As Object = Nothing, Optional MatchCase As Object = Nothing,
                             Optional Orientation As Object = Nothing, Optional SortMethod As Object = Nothing,
                             Optional DataOption1 As Object = Nothing, Optional DataOption2 As Object = Nothing,
                             Optional DataOption3 As Object = Nothing) As Object
            Dim keys As New List(Of KeyValuePair(Of Integer, Integer))
            For Each pair In {New Object() {Key1, Order1}, New Object() {Key2, Order2}, New Object() {Key3, Order3}}
                If Workbooks.IsArg(pair(0)) Then keys.Add(New KeyValuePair(Of Integer, Integer)(Parse(Sheet, pair(0)).Column, If(CInt(pair(1)) = XlSortOrder.xlDescending, -1, 1)))
            Next
            ' Header xlGuess is taken as no header, here and in RemoveDuplicates; Excel guesses
            ' from the first row.
            Dim rows = ReadRows(Header = XlYesNoGuess.xlYes)
            Dim sorted = rows.Value.OrderBy(Function(x) 0)
            For Each key In keys
                Dim column = key.Key - mColumn, sign = key.Value
                Dim compare As New CellComparer(sign)
                sorted = sorted.ThenBy(Function(x) If(column < x.Length, x(column), Nothing), compare)
            Next
            WriteRows(rows.Key, sorted.ToList())
            Return True
        End Function

        ' Removes the rows whose values in the given columns (counted from 1 in this block) repeat an earlier row.
        Public Function RemoveDuplicates(Columns As Object, Optional Header As XlYesNoGuess = XlYesNoGuess.xlNo) As Object
            Dim indexes As New List(Of Integer)
            If TypeOf Columns Is Array Then
                For Each c In CType(Columns, Array)
                    indexes.Add(CInt(c) - 1)
                Next
            Else
                indexes.Add(CInt(Columns) - 1)
            End If
            Dim rows = ReadRows(Header = XlYesNoGuess.xlYes)
            Dim seen As New HashSet(Of String)
            Dim kept = rows.Value.Where(Function(x) seen.Add(String.Join(ControlChars.Tab, indexes.Select(Function(i) CellText(If(i < x.Length, x(i), Nothing)))))).ToList()
            WriteRows(rows.Key, kept)
            Return True
        End Function

        ''' <summary>
        ''' Only cells up to the sheet's last used row and column are given, each as one cell even
        ''' for Rows or Columns; Excel gives every cell of the range, or its rows or columns.
        ''' </summary>
        Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
            Dim list As New List(Of Range)
            For r = mRow To Math.Min(LastRow, LastUsedRow())
                For c = mColumn To Math.Min(LastColumn, LastUsedColumn())
                    list.Add(New Range(Sheet, r, c, r, c, RangeKind.Cells))
                Next
            Next
            Return list.GetEnumerator()
        End Function

        Private Function GetCell(r As Integer, c As Integer) As Object
            Dim value As Object = Nothing
            Sheet.Values.TryGetValue(WorksheetClass.Key(r, c), value)
            Return value
        End Function

        Private Sub SetCell(r As Integer, c As Integer, value As Object)
            If value Is Nothing OrElse TypeOf value Is DBNull OrElse (TypeOf value Is String AndAlso CStr(value).Length = 0) Then
                Sheet.Values.Remove(WorksheetClass.Key(r, c))
            Else
                Sheet.Values(WorksheetClass.Key(r, c)) = value
            End If
        End Sub

        Friend Shared Function CellText(value As Object) As String
            Return If(value Is Nothing, "", Convert.ToString(value, CultureInfo.InvariantCulture))
        End Function

        ' Keys of the cells holding a value inside this block.
        Private Function InArea() As List(Of Long)
            Return Sheet.Values.Keys.Where(Function(k)
                                               Dim r = CInt(k >> 16), c = CInt(k And &HFFFF)
                                               Return r >= mRow AndAlso r <= LastRow AndAlso c >= mColumn AndAlso c <= LastColumn
                                           End Function).ToList()
        End Function

        Private Function LastUsedRow() As Integer
            Return If(Sheet.Values.Count = 0, 0, Sheet.Values.Keys.Max(Function(k) CInt(k >> 16)))
        End Function

        Private Function LastUsedColumn() As Integer
            Return If(Sheet.Values.Count = 0, 0, Sheet.Values.Keys.Max(Function(k) CInt(k And &HFFFF)))
        End Function

        ' The rows of the block (up to the last used row), after a header row if there is one.
        Private Function ReadRows(hasHeader As Boolean) As KeyValuePair(Of Integer, List(Of Object()))
            Dim first = mRow + If(hasHeader, 1, 0)
            Dim last = Math.Min(LastRow, LastUsedRow())
            Dim width = Math.Min(LastColumn, LastUsedColumn()) - mColumn + 1
            Dim rows As New List(Of Object())
            For r = first To last
                Dim values(Math.Max(width, 0) - 1) As Object
                For c = 0 To width - 1
                    values(c) = GetCell(r, mColumn + c)
                Next
                rows.Add(values)
            Next
            Return New KeyValuePair(Of Integer, List(Of Object()))(first, rows)
        End Function

        Private Sub WriteRows(first As Integer, rows As List(Of Object()))
            Dim last = Math.Min(LastRow, LastUsedRow())
            Dim width = Math.Min(LastColumn, LastUsedColumn()) - mColumn + 1
            For r = first To last
                Dim values = If(r - first < rows.Count, rows(r - first), Nothing)
                For c = 0 To width - 1
                    SetCell(r, mColumn + c, If(values Is Nothing, Nothing, values(c)))
                Next
            Next
        End Sub

        Private Class CellComparer
            Implements IComparer(Of Object)

            Private ReadOnly mSign As Integer

            Public Sub New(sign As Integer)
                mSign = sign
            End Sub

            Public Function Compare(x As Object, y As Object) As Integer Implements IComparer(Of Object).Compare
                Dim a = CellText(x), b = CellText(y)
                Dim da, db As Double
                ' Blank cells compare as "" and a number against text compares as text, so blanks
                ' come first ascending; Excel puts blanks last in either order and numbers before
                ' text.
                If Double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, da) AndAlso Double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, db) Then
                    Return mSign * da.CompareTo(db)
                End If
                Return mSign * String.Compare(a, b, StringComparison.OrdinalIgnoreCase)
            End Function
        End Class
    End Class

    Public Class Characters
        Private ReadOnly mFont As New Font()

        Friend Sub New(text As String, start As Integer, length As Integer)
            start = Math.Max(start, 1)
            If start > text.Length Then
                Me.Text = ""
            Else
                Me.Text = If(length < 0, text.Substring(start - 1), text.Substring(start - 1, Math.Min(length, text.Length - start + 1)))
            End If
        End Sub

        Public Property Text As String

        Public ReadOnly Property Font As Font
            Get
                Return mFont
            End Get
        End Property
    End Class

    Public Class Font
        Public Property Bold As Object = False
        Public Property Italic As Object = False
        Public Property Underline As Object
        Public Property Size As Object = 11.0
        Public Property Name As Object = "Calibri"
        Public Property Color As Object
        Public Property ColorIndex As Object
        Public Property FontStyle As Object
        Public Property ThemeColor As Object
        Public Property TintAndShade As Object
    End Class

    Public Class Interior
        Public Property Color As Object
        Public Property ColorIndex As Object
        Public Property Pattern As Object
        Public Property PatternColorIndex As Object
        Public Property ThemeColor As Object
        Public Property TintAndShade As Object
    End Class

    <DefaultMember("Item")>
    Public Class Borders
        Private ReadOnly mItems As New Dictionary(Of Integer, Border)

        Default Public ReadOnly Property Item(Index As Object) As Border
            Get
                Dim border As Border = Nothing
                If Not mItems.TryGetValue(CInt(Index), border) Then
                    border = New Border()
                    mItems(CInt(Index)) = border
                End If
                Return border
            End Get
        End Property

        ''' <summary>
        ''' These values do not reach the Border items; in Excel, setting them applies to all
        ''' borders of the range.
        ''' </summary>
        Public Property LineStyle As Object
        Public Property Weight As Object
        Public Property ColorIndex As Object
        Public Property Color As Object
    End Class

    Public Class Border
        Public Property LineStyle As Object
        Public Property Weight As Object
        Public Property ColorIndex As Object
        Public Property Color As Object
    End Class

End Namespace

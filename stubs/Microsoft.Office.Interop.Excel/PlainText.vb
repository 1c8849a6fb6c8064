' The plain text form in which the Excel stand-in (see Application.vb) saves a workbook: for each sheet a
' line "[Sheet] <name>", then its rows from row 1, the cells of a row separated by tabs (a tab, line break
' or backslash inside a value is written \t, \n, \r, \\). Reading a file that does not start so takes it
' as a delimited text file into one sheet, as Excel opens a text file.
Imports System.Collections.Generic
Imports System.IO
Imports System.Text

Namespace Microsoft.Office.Interop.Excel

    Friend Module PlainText
        Private Const SheetMark As String = "[Sheet] "

        Sub Write(book As Workbook, fileName As String)
            Dim text As New StringBuilder()
            For Each sheet In book.Worksheets.List
                text.Append(SheetMark).Append(sheet.Name).Append(ControlChars.Lf)
                Dim rows As New SortedDictionary(Of Integer, SortedDictionary(Of Integer, Object))
                For Each cell In sheet.Values
                    Dim r = CInt(cell.Key >> 16)
                    If Not rows.ContainsKey(r) Then rows(r) = New SortedDictionary(Of Integer, Object)
                    rows(r)(CInt(cell.Key And &HFFFF)) = cell.Value
                Next
                Dim lastRow = If(rows.Count = 0, 0, rows.Keys.Max())
                For r = 1 To lastRow
                    If rows.ContainsKey(r) Then
                        Dim cells = rows(r)
                        For c = 1 To cells.Keys.Max()
                            If c > 1 Then text.Append(ControlChars.Tab)
                            If cells.ContainsKey(c) Then text.Append(Escape(Range.CellText(cells(c))))
                        Next
                    End If
                    text.Append(ControlChars.Lf)
                Next
            Next
            File.WriteAllText(fileName, text.ToString())
        End Sub

        Sub Read(book As Workbook, lines() As String, delimiters() As Char, qualifier As Char, startRow As Integer)
            Dim sheet As WorksheetClass = Nothing
            Dim row = 0
            If lines.Length > 0 AndAlso lines(0).StartsWith(SheetMark) Then
                For Each line In lines
                    If line.StartsWith(SheetMark) Then
                        sheet = New WorksheetClass(book, line.Substring(SheetMark.Length))
                        book.Worksheets.List.Add(sheet)
                        row = 0
                        Continue For
                    End If
                    row += 1
                    Dim fields = line.Split(ControlChars.Tab)
                    For c = 0 To fields.Length - 1
                        ' Every value read back from the sheet form is a string, so a number that
                        ' was saved comes back as text, while an Excel workbook keeps the cell's
                        ' number type.
                        If fields(c).Length > 0 Then sheet.Values(WorksheetClass.Key(row, c + 1)) = Unescape(fields(c))
                    Next
                Next
            Else
                Dim name = If(book.Path = "", "Sheet1", Path.GetFileNameWithoutExtension(book.Name))
                sheet = New WorksheetClass(book, If(name.Length > 31, name.Substring(0, 31), name))
                book.Worksheets.List.Add(sheet)
                For i = Math.Max(startRow, 1) - 1 To lines.Length - 1
                    row += 1
                    Dim fields = Split(lines(i), delimiters, qualifier)
                    For c = 0 To fields.Count - 1
                        ' Each field is stored as text; Excel, opening a text file with General
                        ' columns, turns fields such as 12 or 3.5 into numbers.
                        If fields(c).Length > 0 Then sheet.Values(WorksheetClass.Key(row, c + 1)) = fields(c)
                    Next
                Next
            End If
            book.ActiveSheet = book.Worksheets.List(0)
            book.Saved = True
        End Sub

        ' Splits one line at the delimiters; a field inside qualifiers keeps its delimiters ("" is one quote).
        Private Function Split(line As String, delimiters() As Char, qualifier As Char) As List(Of String)
            Dim fields As New List(Of String)
            Dim field As New StringBuilder()
            Dim quoted = False
            Dim i = 0
            While i < line.Length
                Dim ch = line(i)
                If quoted Then
                    If ch = qualifier AndAlso i + 1 < line.Length AndAlso line(i + 1) = qualifier Then
                        field.Append(ch) : i += 1
                    ElseIf ch = qualifier Then
                        quoted = False
                    Else
                        field.Append(ch)
                    End If
                ElseIf ch = qualifier AndAlso qualifier <> ControlChars.NullChar AndAlso field.Length = 0 Then
                    quoted = True
                ElseIf Array.IndexOf(delimiters, ch) >= 0 Then
                    fields.Add(field.ToString()) : field.Clear()
                Else
                    field.Append(ch)
                End If
                i += 1
            End While
            fields.Add(field.ToString())
            Return fields
        End Function

        Private Function Escape(value As String) As String
            Return value.Replace("\", "\\").Replace(ControlChars.Tab, "\t").Replace(ControlChars.Lf, "\n").Replace(ControlChars.Cr, "\r")
        End Function

        Private Function Unescape(value As String) As String
            If value.IndexOf("\"c) < 0 Then Return value
            Dim text As New StringBuilder()
            Dim i = 0
            While i < value.Length
                If value(i) = "\"c AndAlso i + 1 < value.Length Then
                    i += 1
                    Select Case value(i)
                        Case "t"c : text.Append(ControlChars.Tab)
                        Case "n"c : text.Append(ControlChars.Lf)
                        Case "r"c : text.Append(ControlChars.Cr)
                        Case Else : text.Append(value(i))
                    End Select
                Else
                    text.Append(value(i))
                End If
                i += 1
            End While
            Return text.ToString()
        End Function
    End Module

End Namespace

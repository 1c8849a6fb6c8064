' Stands in for the Visio application (COM class "Visio.InvisibleApp"), which does not exist here.
' It keeps what a diagram job draws: documents, pages, shapes with their cells and text, and the
' connections glued between shapes. A document is written as plain XML text laid out like a Visio
' XML drawing (.vdx): by SaveAs to the file named, and to standard output when the application is
' made visible (that is how it is shown). Documents.Open reads that text back, and Documents.Add
' reads a template written so. A stencil is a plain XML file of masters (the layout is in the README);
' a master that it does not list is made when a job first asks for it by name.
' Only the members that Galdevia.ProVision.Visio calls for the diagram tools are here.
Imports System.Collections.Generic
Imports System.Globalization
Imports System.IO
Imports System.Runtime.InteropServices
Imports System.Xml
Imports Galdevia.ProVision.Visio

Namespace Visio

    <ProgId("Visio.InvisibleApp")>
    Public Class InvisibleApp
        Private mVisible As Boolean

        ' Below 15 the tools save XML drawings (.vdx), which is what this stand-in writes.
        Public ReadOnly Property Version As String = "12.0"
        Public Property DeferRecalc As Short
        Public ReadOnly Property Documents As New Documents()
        Public ReadOnly Property ActiveWindow As New Window()

        Public Property Visible As Boolean
            Get
                Return mVisible
            End Get
            Set(value As Boolean)
                mVisible = value
                If value Then
                    For Each document In Documents.List
                        If Not document.Docked Then document.Write(Console.Out)
                    Next
                End If
            End Set
        End Property

        Public Sub Quit()
            Documents.List.Clear()
        End Sub
    End Class

    Public Class Window
        Public Property Page As Page
    End Class

    Public Class Documents
        Friend ReadOnly List As New List(Of Document)

        ' A new drawing with the pages of the template, or with one page where there is no template file.
        Public Function Add(fileName As String) As Document
            Dim document As New Document(Me)
            ' A template name that does not exist still gives a one-page drawing here, where Visio
            ' raises an error.
            If File.Exists(fileName) Then document.Read(fileName) Else document.Pages.Add()
            Return document
        End Function

        Public Function Open(fileName As String) As Document
            Dim document As New Document(Me)
            document.Read(fileName)
            Return document
        End Function

        ' A stencil: the masters its file lists, and others made as they are asked for.
        Public Function OpenEx(fileName As String, flags As VisOpenSaveArgs) As Document
            Dim stencil As New Document(Me) With {.Docked = (flags And VisOpenSaveArgs.visOpenDocked) <> 0}
            ' A stencil file that does not exist gives an empty stencil here, rather than the
            ' error Visio raises.
            If File.Exists(fileName) Then stencil.ReadStencil(fileName)
            Return stencil
        End Function
    End Class

    Public Class Document
        Private ReadOnly mDocuments As Documents
        Friend Docked As Boolean

        Public ReadOnly Property Pages As New Pages()
        Public ReadOnly Property Masters As New Masters()
        Public Property Saved As Boolean

        Friend Sub New(documents As Documents)
            mDocuments = documents
            documents.List.Add(Me)
        End Sub

        Public Sub SaveAs(fileName As String)
            Using writer As New StreamWriter(fileName)
                Write(writer)
            End Using
            Saved = True
        End Sub

        Public Sub Close()
            mDocuments.List.Remove(Me)
        End Sub

        Friend Sub Write(writer As TextWriter)
            Dim xml As New XmlTextWriter(writer) With {.Formatting = Formatting.Indented, .QuoteChar = "'"c}
            xml.WriteStartElement("VisioDocument")
            xml.WriteStartElement("Pages")
            For i = 0 To Pages.List.Count - 1
                Pages.List(i).Write(xml, i)
            Next
            xml.WriteEndElement()
            xml.WriteEndElement()
            xml.Flush()
            writer.WriteLine()
        End Sub

        Friend Sub Read(fileName As String)
            Dim xml As New XmlDocument()
            xml.Load(fileName)
            For Each element As XmlElement In xml.SelectNodes("/VisioDocument/Pages/Page")
                Pages.Add().Read(element)
            Next
        End Sub

        ' <Stencil> holds <Master Name="..."> elements, each laid out as a page: its page-sheet cells
        ' (PageWidth, PageHeight), then <Shapes> with the shape a drop copies, sub-shapes and all.
        Friend Sub ReadStencil(fileName As String)
            Dim xml As New XmlDocument()
            xml.Load(fileName)
            For Each element As XmlElement In xml.SelectNodes("/Stencil/Master")
                Masters.List.Add(New Master(element))
            Next
        End Sub
    End Class

    Public Class Pages
        Friend ReadOnly List As New List(Of Page)

        Public ReadOnly Property Count As Short
            Get
                Return CShort(List.Count)
            End Get
        End Property

        Public ReadOnly Property ItemU(nameOrIndex As Object) As Page
            Get
                ' A name that no page has gives Nothing here, where Visio raises an error;
                ' Shapes.ItemU behaves the same way.
                If TypeOf nameOrIndex Is String Then Return List.Find(Function(p) p.Name = CStr(nameOrIndex))
                Return List(CInt(nameOrIndex) - 1)
            End Get
        End Property

        Public Function Add() As Page
            Dim page As New Page(Me)
            List.Add(page)
            page.Name = "Page-" & List.Count
            Return page
        End Function
    End Class

    Public Class Page
        Private ReadOnly mPages As Pages
        Private mLastID As Integer
        ' Connector ID, its glued cell, target shape ID, target cell or position.
        Friend ReadOnly Connects As New List(Of String())

        Public Property Name As String
        Public ReadOnly Property Shapes As New Shapes()
        Public ReadOnly Property PageSheet As New Shape(Nothing)

        Friend Sub New(pages As Pages)
            mPages = pages
            ' A new page is Letter paper with quarter-inch margins.
            PageSheet.SetCell("PageWidth", 8.5)
            PageSheet.SetCell("PageHeight", 11)
            PageSheet.SetCell("PaperKind", VisPaperSizes.visPaperSizeLetter)
            For Each margin In {"PageLeftMargin", "PageRightMargin", "PageTopMargin", "PageBottomMargin"}
                PageSheet.SetCell(margin, 0.25)
            Next
        End Sub

        Friend Function NextID(Optional id As Integer = 0) As Integer
            mLastID = If(id > 0, Math.Max(id, mLastID), mLastID + 1)
            Return If(id > 0, id, mLastID)
        End Function

        ' A master drops its shape, a shape drops a copy of itself; the name is made unique on the page.
        Public Function Drop(objectToDrop As Object, xPos As Double, yPos As Double) As Shape
            Dim master = TryCast(objectToDrop, Master)
            Dim shape = If(master IsNot Nothing, master.Shapes.List(0), DirectCast(objectToDrop, Shape)).CopyTo(Me)
            If master IsNot Nothing Then shape.Master = master.Name
            If Shapes.List.Exists(Function(s) s.Name = shape.Name) Then shape.Name &= "." & shape.ID
            shape.SetCell("PinX", xPos)
            shape.SetCell("PinY", yPos)
            Shapes.List.Add(shape)
            Return shape
        End Function

        Public Function DrawRectangle(x1 As Double, y1 As Double, x2 As Double, y2 As Double) As Shape
            Dim shape As New Shape(Me)
            shape.Name = "Sheet." & shape.ID
            shape.SetCell("PinX", (x1 + x2) / 2)
            shape.SetCell("PinY", (y1 + y2) / 2)
            shape.SetCell("Width", Math.Abs(x2 - x1))
            shape.SetCell("Height", Math.Abs(y2 - y1))
            Shapes.List.Add(shape)
            Return shape
        End Function

        Public Sub BoundingBox(flags As Short, ByRef left As Double, ByRef bottom As Double, ByRef right As Double, ByRef top As Double)
            ' The flags are ignored, and each box assumes that the pin is the shape's centre and
            ' that the shape is unrotated, whereas Visio uses the flags, the local pin and the
            ' rotation; an empty page gives all zeros.
            left = 0 : bottom = 0 : right = 0 : top = 0
            For i = 0 To Shapes.List.Count - 1
                Dim s = Shapes.List(i)
                Dim halfWidth = s.CellValue("Width") / 2, halfHeight = s.CellValue("Height") / 2
                left = If(i = 0, s.CellValue("PinX") - halfWidth, Math.Min(left, s.CellValue("PinX") - halfWidth))
                right = If(i = 0, s.CellValue("PinX") + halfWidth, Math.Max(right, s.CellValue("PinX") + halfWidth))
                bottom = If(i = 0, s.CellValue("PinY") - halfHeight, Math.Min(bottom, s.CellValue("PinY") - halfHeight))
                top = If(i = 0, s.CellValue("PinY") + halfHeight, Math.Max(top, s.CellValue("PinY") + halfHeight))
            Next
        End Sub

        ' The page takes the size of the drawing, whose lower left corner moves to the page's.
        Public Sub ResizeToFitContents()
            Dim left, bottom, right, top As Double
            BoundingBox(0, left, bottom, right, top)
            For Each s In Shapes.List
                s.SetCell("PinX", s.CellValue("PinX") - left)
                s.SetCell("PinY", s.CellValue("PinY") - bottom)
            Next
            PageSheet.SetCell("PageWidth", right - left)
            PageSheet.SetCell("PageHeight", top - bottom)
        End Sub

        Public Sub Delete(renumberPages As Short)
            ' renumberPages is ignored, so the remaining pages keep their names, whereas Visio
            ' renumbers default-named pages when it is nonzero.
            mPages.List.Remove(Me)
        End Sub

        Friend Sub Write(xml As XmlWriter, id As Integer)
            xml.WriteStartElement("Page")
            xml.WriteAttributeString("ID", id.ToString())
            xml.WriteAttributeString("Name", Name)
            PageSheet.WriteCells(xml)
            Shapes.Write(xml)
            xml.WriteStartElement("Connects")
            For Each connect In Connects
                xml.WriteStartElement("Connect")
                xml.WriteAttributeString("FromSheet", connect(0))
                xml.WriteAttributeString("FromCell", connect(1))
                xml.WriteAttributeString("ToSheet", connect(2))
                xml.WriteAttributeString("ToCell", connect(3))
                xml.WriteEndElement()
            Next
            xml.WriteEndElement()
            xml.WriteFullEndElement()
        End Sub

        Friend Sub Read(element As XmlElement)
            Name = element.GetAttribute("Name")
            PageSheet.ReadCells(element)
            Shapes.Read(element, Me)
            For Each connect As XmlElement In element.SelectNodes("Connects/Connect")
                Connects.Add({connect.GetAttribute("FromSheet"), connect.GetAttribute("FromCell"), connect.GetAttribute("ToSheet"), connect.GetAttribute("ToCell")})
            Next
        End Sub
    End Class

    Public Class Masters
        Friend ReadOnly List As New List(Of Master)

        Public ReadOnly Property Count As Short
            Get
                Return CShort(List.Count)
            End Get
        End Property

        Public ReadOnly Property ItemU(nameOrIndex As Object) As Master
            Get
                If Not TypeOf nameOrIndex Is String Then Return List(CInt(nameOrIndex) - 1)
                Dim master = List.Find(Function(m) m.Name = CStr(nameOrIndex))
                If master Is Nothing Then
                    master = New Master(CStr(nameOrIndex))
                    List.Add(master)
                End If
                Return master
            End Get
        End Property
    End Class

    ' A master made by name holds one shape, one inch square, named as the master, on a page of that size.
    Public Class Master
        Public ReadOnly Property Name As String
        Public ReadOnly Property Shapes As New Shapes()
        Public ReadOnly Property PageSheet As New Shape(Nothing)

        Friend Sub New(name As String)
            Me.Name = name
            Dim shape As New Shape(Nothing) With {.Name = name}
            For Each cellName In {"Width", "Height"}
                shape.SetCell(cellName, 1)
                PageSheet.SetCell("Page" & cellName, 1)
            Next
            Shapes.List.Add(shape)
        End Sub

        ' A master its stencil lists (see Document.ReadStencil).
        Friend Sub New(element As XmlElement)
            Name = element.GetAttribute("Name")
            PageSheet.ReadCells(element)
            Shapes.Read(element, Nothing)
        End Sub
    End Class

    Public Class Shapes
        Friend ReadOnly List As New List(Of Shape)

        Public ReadOnly Property Count As Integer
            Get
                Return List.Count
            End Get
        End Property

        Public ReadOnly Property ItemU(nameOrIndex As Object) As Shape
            Get
                If TypeOf nameOrIndex Is String Then Return List.Find(Function(s) s.Name = CStr(nameOrIndex))
                Return List(CInt(nameOrIndex) - 1)
            End Get
        End Property

        Friend Sub Write(xml As XmlWriter)
            If List.Count = 0 Then Return
            xml.WriteStartElement("Shapes")
            For Each shape In List
                shape.Write(xml)
            Next
            xml.WriteEndElement()
        End Sub

        Friend Sub Read(parent As XmlElement, page As Page)
            For Each element As XmlElement In parent.SelectNodes("Shapes/Shape")
                Dim id As Integer
                Integer.TryParse(element.GetAttribute("ID"), id)
                Dim shape As New Shape(page, id)
                shape.Read(element)
                List.Add(shape)
            Next
        End Sub
    End Class

    Public Class Shape
        ' The cells reached by section, row and cell number (see VisioEnums.vb), by their names.
        Private Shared ReadOnly CellNames As New Dictionary(Of String, String) From {
            {"1.1.0", "PinX"}, {"1.1.1", "PinY"}, {"1.1.2", "Width"}, {"1.1.3", "Height"},
            {"1.2.1", "LineColor"}, {"1.2.2", "LinePattern"}, {"1.17.6", "Comment"},
            {"1.23.8", "ShapeRouteStyle"}, {"3.0.1", "Char.Color"}}

        Friend ReadOnly Page As Page
        Friend ReadOnly ID As Integer
        Friend Master As String
        Private ReadOnly mCells As New Dictionary(Of String, Cell)

        Public Property Name As String
        Private mText As String

        ' As in Visio, a shape without text gives an empty string.
        Public Property Text As String
            Get
                Return If(mText, "")
            End Get
            Set(value As String)
                mText = value
            End Set
        End Property
        Public Property Data1 As String
        Public Property Data2 As String
        Public Property Data3 As String
        Public ReadOnly Property Shapes As New Shapes()

        Friend Sub New(page As Page, Optional id As Integer = 0)
            Me.Page = page
            If page IsNot Nothing Then Me.ID = page.NextID(id)
        End Sub

        ' A cell is made when first asked for, except a custom property (Prop.*), which a stencil gives.
        Public ReadOnly Property CellsU(cellName As String) As Cell
            Get
                If Not mCells.ContainsKey(cellName) AndAlso cellName.StartsWith("Prop.") Then Throw New ArgumentException("No cell " & cellName)
                ' Any other unknown name, a misspelt one for instance, is made as a new cell here
                ' instead of raising the error Visio raises.
                Return MakeCell(cellName)
            End Get
        End Property

        Friend Function MakeCell(cellName As String) As Cell
            If Not mCells.ContainsKey(cellName) Then mCells(cellName) = New Cell(Me, cellName)
            Return mCells(cellName)
        End Function

        Public ReadOnly Property CellsSRC(section As Short, row As Short, column As Short) As Cell
            Get
                Dim key = section & "." & row & "." & column
                Return CellsU(If(CellNames.ContainsKey(key), CellNames(key), key))
            End Get
        End Property

        Public Sub SendToBack()
            If Page IsNot Nothing AndAlso Page.Shapes.List.Remove(Me) Then Page.Shapes.List.Insert(0, Me)
        End Sub

        Friend Function CellValue(cellName As String) As Double
            Return CellsU(cellName).Value
        End Function

        Friend Sub SetCell(cellName As String, value As Double)
            CellsU(cellName).Result("") = value
        End Sub

        Friend Function CopyTo(page As Page) As Shape
            Dim copy As New Shape(page) With {.Name = Name, .mText = mText, .Data1 = Data1, .Data2 = Data2, .Data3 = Data3, .Master = Master}
            For Each cell In mCells.Values
                copy.MakeCell(cell.Name).FormulaU = cell.FormulaU
            Next
            For Each s In Shapes.List
                copy.Shapes.List.Add(s.CopyTo(page))
            Next
            Return copy
        End Function

        Friend Sub Write(xml As XmlWriter)
            xml.WriteStartElement("Shape")
            xml.WriteAttributeString("ID", ID.ToString())
            xml.WriteAttributeString("Name", Name)
            If Master IsNot Nothing Then xml.WriteAttributeString("Master", Master)
            If Data1 IsNot Nothing Then xml.WriteAttributeString("Data1", Data1)
            If Data2 IsNot Nothing Then xml.WriteAttributeString("Data2", Data2)
            If Data3 IsNot Nothing Then xml.WriteAttributeString("Data3", Data3)
            WriteCells(xml)
            If mText IsNot Nothing Then xml.WriteElementString("Text", mText)
            Shapes.Write(xml)
            xml.WriteEndElement()
        End Sub

        Friend Sub WriteCells(xml As XmlWriter)
            For Each cell In mCells.Values
                xml.WriteStartElement("Cell")
                xml.WriteAttributeString("N", cell.Name)
                xml.WriteAttributeString("F", cell.FormulaU)
                xml.WriteEndElement()
            Next
        End Sub

        Friend Sub Read(element As XmlElement)
            Name = element.GetAttribute("Name")
            If element.HasAttribute("Master") Then Master = element.GetAttribute("Master")
            If element.HasAttribute("Data1") Then Data1 = element.GetAttribute("Data1")
            If element.HasAttribute("Data2") Then Data2 = element.GetAttribute("Data2")
            If element.HasAttribute("Data3") Then Data3 = element.GetAttribute("Data3")
            ReadCells(element)
            Dim text = element.SelectSingleNode("Text")
            If text IsNot Nothing Then Me.Text = text.InnerText
            Shapes.Read(element, Page)
        End Sub

        Friend Sub ReadCells(element As XmlElement)
            For Each cell As XmlElement In element.SelectNodes("Cell")
                MakeCell(cell.GetAttribute("N")).FormulaU = cell.GetAttribute("F")
            Next
        End Sub
    End Class

    ' Lengths are kept in inches and angles in radians, as Visio keeps them.
    Public Class Cell
        Friend ReadOnly Shape As Shape
        Friend ReadOnly Name As String
        Friend Value As Double
        Private mFormula As String

        Friend Sub New(shape As Shape, name As String)
            Me.Shape = shape
            Me.Name = name
        End Sub

        Public Property FormulaU As String
            Get
                Return If(mFormula, Value.ToString(CultureInfo.InvariantCulture))
            End Get
            Set(formula As String)
                mFormula = formula
                ' A number with a unit ("8.5 in", "210 mm") or True/False; other formulas give 0.
                Dim parts = formula.Split(" "c)
                Dim number As Double
                If Boolean.TryParse(formula, Nothing) Then
                    Value = If(Boolean.Parse(formula), 1, 0)
                ElseIf Double.TryParse(parts(0), NumberStyles.Float, CultureInfo.InvariantCulture, number) Then
                    Value = number * Scale(If(parts.Length > 1, parts(1), ""))
                Else
                    Value = 0
                End If
            End Set
        End Property

        Public Property Result(units As Object) As Double
            Get
                Return Value / Scale(units)
            End Get
            Set(newValue As Double)
                Value = newValue * Scale(units)
                mFormula = Nothing
            End Set
        End Property

        Public Sub GlueTo(target As Cell)
            ' Only the connection is recorded, and the glued cell keeps its value, whereas Visio
            ' also moves the glued end onto the target.
            Shape.Page.Connects.Add({Shape.ID.ToString(), Name, target.Shape.ID.ToString(), target.Name})
        End Sub

        ' The position is a fraction of the target's width and height.
        Public Sub GlueToPos(target As Shape, xPos As Double, yPos As Double)
            Shape.Page.Connects.Add({Shape.ID.ToString(), Name, target.ID.ToString(), String.Format(CultureInfo.InvariantCulture, "{0},{1}", xPos, yPos)})
        End Sub

        Private Shared Function Scale(units As Object) As Double
            Select Case CStr(units)
                Case "pt" : Return 1 / 72
                Case "mm" : Return 1 / 25.4
                Case "degree" : Return Math.PI / 180
                ' Any unit not listed, such as cm or a numeric unit code like visMillimeters,
                ' counts as inches here, whereas Visio converts each of these.
                Case Else : Return 1
            End Select
        End Function
    End Class

End Namespace

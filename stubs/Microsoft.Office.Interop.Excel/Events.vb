' Stands in for the application events of Excel (see Application.vb): a sink advised on the connection point of
' the event interface AppEvents (IID 00024413-0000-0000-C000-000000000046, found through the application's
' IConnectionPointContainer) is called, as Excel calls it, by the event's DispId: SheetChange when a range's
' value is written, WorkbookBeforeSave on Save, WorkbookBeforeClose on Close (a sink may cancel either).
' A sink is an object implementing that interface; the other event interfaces have no connection point here.
Imports System.Collections.Generic
Imports System.Reflection
Imports System.Runtime.InteropServices
Imports System.Runtime.InteropServices.ComTypes

Namespace Microsoft.Office.Interop.Excel

    Partial Public Class Application
        Implements IConnectionPointContainer

        Private Shared ReadOnly AppEventsId As New Guid("00024413-0000-0000-C000-000000000046")
        Private mAppEvents As ConnectionPoint

        Public Sub FindConnectionPoint(ByRef riid As Guid, ByRef ppCP As IConnectionPoint) Implements IConnectionPointContainer.FindConnectionPoint
            If riid <> AppEventsId Then Throw New COMException("No connection point for " & riid.ToString("B"), &H80040200)
            If mAppEvents Is Nothing Then mAppEvents = New ConnectionPoint(Me, riid)
            ppCP = mAppEvents
        End Sub

        Public Sub EnumConnectionPoints(ByRef ppEnum As IEnumConnectionPoints) Implements IConnectionPointContainer.EnumConnectionPoints
            Throw New NotImplementedException()
        End Sub

        Friend Sub SheetChange(sheet As Worksheet, target As Range)
            Raise(1564, {sheet, target})
        End Sub

        ' True when a sink cancels the save.
        Friend Function WorkbookBeforeSave(book As Workbook, saveAsUI As Boolean) As Boolean
            Dim args As Object() = {book, saveAsUI, False}
            Raise(1571, args)
            Return CBool(args(2))
        End Function

        ' True when a sink cancels the close.
        Friend Function WorkbookBeforeClose(book As Workbook) As Boolean
            Dim args As Object() = {book, False}
            Raise(1570, args)
            Return CBool(args(1))
        End Function

        ' Calls the method of each sink's AppEvents interface that carries the DispId; ByRef arguments come back in args.
        Private Sub Raise(dispId As Integer, args() As Object)
            If mAppEvents Is Nothing Then Return
            For Each sink In mAppEvents.Sinks.Values.ToArray()
                For Each events In sink.GetType().GetInterfaces().Where(Function(i) i.GUID = AppEventsId)
                    Dim map = sink.GetType().GetInterfaceMap(events)
                    For m = 0 To map.InterfaceMethods.Length - 1
                        Dim id = map.InterfaceMethods(m).GetCustomAttribute(Of DispIdAttribute)()
                        If id IsNot Nothing AndAlso id.Value = dispId Then map.TargetMethods(m).Invoke(sink, args)
                    Next
                Next
            Next
        End Sub
    End Class

    Friend Class ConnectionPoint
        Implements IConnectionPoint

        Private ReadOnly mContainer As IConnectionPointContainer
        Private ReadOnly mId As Guid
        Private mLastCookie As Integer
        Friend ReadOnly Sinks As New Dictionary(Of Integer, Object)

        Friend Sub New(container As IConnectionPointContainer, id As Guid)
            mContainer = container
            mId = id
        End Sub

        Public Sub Advise(pUnkSink As Object, ByRef pdwCookie As Integer) Implements IConnectionPoint.Advise
            mLastCookie += 1
            Sinks(mLastCookie) = pUnkSink
            pdwCookie = mLastCookie
        End Sub

        Public Sub Unadvise(dwCookie As Integer) Implements IConnectionPoint.Unadvise
            If Not Sinks.Remove(dwCookie) Then Throw New COMException("Not advised", &H80040200)
        End Sub

        Public Sub GetConnectionInterface(ByRef pIID As Guid) Implements IConnectionPoint.GetConnectionInterface
            pIID = mId
        End Sub

        Public Sub GetConnectionPointContainer(ByRef ppCPC As IConnectionPointContainer) Implements IConnectionPoint.GetConnectionPointContainer
            ppCPC = mContainer
        End Sub

        Public Sub EnumConnections(ByRef ppEnum As IEnumConnections) Implements IConnectionPoint.EnumConnections
            Throw New NotImplementedException()
        End Sub
    End Class

End Namespace

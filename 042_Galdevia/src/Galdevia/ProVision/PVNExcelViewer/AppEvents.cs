/*
 * Declares a COM dispatch interface whose methods receive sheet-change, workbook before-close and
 * workbook before-save notifications, matched to callers by DispId rather than by method name or
 * order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Galdevia.ProVision.PVNExcelViewer
{
	[ComImport]
	[Guid("00024413-0000-0000-C000-000000000046")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface AppEvents
	{
		[DispId(1564)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SheetChange([In, MarshalAs(UnmanagedType.IDispatch)] object Sh, [In, MarshalAs(UnmanagedType.Interface)] object Target);
		/// <summary>
		/// Cancel is passed by reference, so a value the handler writes goes back to the caller
		/// that raised the event.
		/// </summary>
		[DispId(1570)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void WorkbookBeforeClose([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In] ref bool Cancel);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1571)]
		void WorkbookBeforeSave([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In] bool SaveAsUI, [In] ref bool Cancel);
	}
}

/*
 * Forwards the sheet-change, before-close and before-save events received through AppEvents to the
 * ControllerEvents object given at construction, passing Cancel by reference so the handler's
 * choice reaches the caller.
 */
using System.Runtime.InteropServices;

namespace Galdevia.ProVision.PVNExcelViewer
{
    /// <summary>
    /// No class interface is generated, so COM sees only the implemented interfaces.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class AppEvents_SinkHelper : AppEvents
    {
        private ControllerEvents m_Interface;

        public AppEvents_SinkHelper(ControllerEvents e)
        {
            m_Interface = e;
        }

        public void SheetChange(object Sh, object Target)
        {
            m_Interface.SheetChange(Sh, Target);
        }

        public void WorkbookBeforeClose(object Wb, ref bool Cancel)
        {
            m_Interface.BeforeBookClose(Wb, ref Cancel);
        }

        public void WorkbookBeforeSave(object Wb, bool SaveAsUI, ref bool Cancel)
        {
            // The workbook argument is not passed on here.
            m_Interface.BeforeBookSave(SaveAsUI, ref Cancel);
        }
    }
}

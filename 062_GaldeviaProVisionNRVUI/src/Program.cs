using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.NRV.Data;

namespace Galdevia.ProVision.NRV.UI
{
    /// <summary>
    /// Starts the Network Region Viewer: the diagram tools' start with NRV's config and main form.
    /// </summary>
    public class Program : BaseDiagramProgram
    {
        [STAThread]
        public static void Main(string[] args)
        {
            new Program().Main(args, NRVConfig.Instance);
        }

        protected override Form NewMainForm(string[] args, uint msgId)
        {
            return new MainForm(args, msgId);
        }
    }
}

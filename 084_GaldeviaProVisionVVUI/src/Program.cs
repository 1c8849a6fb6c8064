using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.VV.Data;

namespace Galdevia.ProVision.VV.UI
{
    /// <summary>
    /// Starts the Vector Viewer: the diagram tools' start with VV's config and main form.
    /// </summary>
    public class Program : BaseDiagramProgram
    {
        [STAThread]
        public static void Main(string[] args)
        {
            new Program().Main(args, VVConfig.Instance);
        }

        protected override Form NewMainForm(string[] args, uint msgId)
        {
            return new MainForm(args, msgId);
        }
    }
}

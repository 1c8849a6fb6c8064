using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.HV.Data;

namespace Galdevia.ProVision.HV.UI
{
    /// <summary>
    /// Starts the Hardware Viewer: the diagram tools' start with HV's config and main form.
    /// </summary>
    public class Program : BaseDiagramProgram
    {
        [STAThread]
        public static void Main(string[] args)
        {
            new Program().Main(args, HVConfig.Instance);
        }

        protected override Form NewMainForm(string[] args, uint msgId)
        {
            return new HVMainForm(args, msgId);
        }
    }
}

using System;
using System.Windows.Forms;
using Galdevia.ProVision.AVT.Data;
using Galdevia.ProVision.Common.CommonDiagramUI;

namespace Galdevia.ProVision.AVT.UI
{
    /// <summary>
    /// Starts the ASCI Visualization Tool: the diagram tools' start with AVT's config and main form.
    /// </summary>
    public class Program : BaseDiagramProgram
    {
        [STAThread]
        public static void Main(string[] args)
        {
            new Program().Main(args, AVTConfig.Instance);
        }

        protected override Form NewMainForm(string[] args, uint msgId)
        {
            return new AVTMainForm(msgId);
        }
    }
}

using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.TV.Data;

namespace Galdevia.ProVision.TV.UI
{
    /// <summary>
    /// Starts the Trunk Viewer: the diagram tools' start with TV's config and main form.
    /// </summary>
    public class Program : BaseDiagramProgram
    {
        [STAThread]
        public static void Main(string[] args)
        {
            new Program().Main(args, TVConfig.Instance);
        }

        protected override Form NewMainForm(string[] args, uint msgId)
        {
            return new TVMainForm(args, msgId);
        }
    }
}

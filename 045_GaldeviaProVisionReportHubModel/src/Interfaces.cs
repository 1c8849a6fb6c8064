/*
 * Declares a generator that runs on a BackgroundWorker and reports label text and warnings through
 * a reporter.
 */
using System.ComponentModel;

namespace Galdevia.ProVision.ReportHub.Model
{
    public interface Generator
    {
        void Run(Reporter rep, BackgroundWorker worker, DoWorkEventArgs e);
    }

    public interface Reporter
    {
        void SetLabel(string sText);
        void SetWarning(string sWarning);
    }
}

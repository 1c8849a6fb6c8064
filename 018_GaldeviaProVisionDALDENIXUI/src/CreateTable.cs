using System.Data;
using Galdevia.ProVision.DALDENIX.Data;

namespace Galdevia.ProVision.DALDENIX.UI
{
    /// <summary>
    /// The Final Report step: writes the chosen tenant's records into the target config.
    /// </summary>
    public class CreateTable : ProcessingDialog
    {
        public CreateTable(string targetCMconfigPath, string sourceCMConfigPath, string strTenantNo, DALDENIXDataSet data) :
            base(targetCMconfigPath, sourceCMConfigPath, strTenantNo, data)
        {
            //Clears the data on each call
            mData.Log.Clear();
            mData.Summary.Clear();

            m_buttonNext.Text = "&Re-run";
            mButtonLog.Enabled = false;
            mButtonReport.Enabled = false;
        }

        /// <summary>
        /// Writes the tenant's records into the target by the chosen option, then completes the report.
        /// </summary>
        protected override void DoWork()
        {
            mData.CreatePvnTable(m_sTargetCMConfig);
            m_bFinalProcessingCall = true;
            mData.CompleteMigrationReport();
        }
    }
}

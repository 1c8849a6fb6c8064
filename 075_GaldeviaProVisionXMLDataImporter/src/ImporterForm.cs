/*
 * Specialises ProcessingForm for importing: the base gets the config name, null and the dataset,
 * DoWork calls Import on m_data with m_sConfig, and DisplayHelp opens the import topic.
 * InitializeComponent only relabels the base's Next button and state label.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.XMLDataImporter.Data;
using Galdevia.ProVision.XMLDataImporter.Model;

namespace Galdevia.ProVision.XMLDataImporter
{
    /// <summary>
    /// The import step: the processing dialog, whose work writes the records of the commands
    /// chosen in the selection into the config's tables.
    /// </summary>
    public class ImporterForm : ProcessingForm
    {
        public ImporterForm(string sConfig, XMLImportDataSet data)
            : base(sConfig, null, data)
        {
            InitializeComponent();
        }

        protected override void DoWork()
        {
            m_data.Import(m_sConfig);
        }

        protected override void DisplayHelp()
        {
            // The topic is the main section and the import topic joined by "/".
            WindowHelper.DisplayHelpFile(null, Config.HelpPath,
                       HelpNavigator.Topic, Config.HelpMainSection + "/" + Config.HelpImportTopic, Config.ToolName);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImporterForm));
            SuspendLayout();
            m_buttonNext.Text = "&Finish";
            mLabelState.Text = "Importing...";
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "ImporterForm";
            ResumeLayout(false);
        }
    }
}

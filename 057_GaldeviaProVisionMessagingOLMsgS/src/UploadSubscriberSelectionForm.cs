/*
 * Reuses the convert subscriber selection dialog for a migrate step. The base constructor builds
 * the form from the system set and config path, then InitializeComponent relabels its radio
 * buttons for migration and hides the mapped-subscribers choice. The remote config path is stored
 * at construction and exposed read-only, while the help link and topic are overridden for this
 * variant.
 */
using Galdevia.ProVision.Messaging.MmsMessaging;

namespace Galdevia.ProVision.Messaging.OLMsgSender.UI
{
    public class UploadSubscriberSelectionForm : ConvertSubscriberSelectionForm
    {
        private const string HELP_LINK_UPLOAD = "Select_Subscribers_for_Upload.htm";

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set only in the public constructor and read only through ConfigRemotePath.
        /// </summary>
        private string m_configRemotePath;

        private UploadSubscriberSelectionForm()
        {
            InitializeComponent();
        }

        public UploadSubscriberSelectionForm
            (OLSystemSet mss, 
            string configPath, 
            string configRemotePath)
            : base(mss, configPath)
        {
            // The base constructor has already run here, so InitializeComponent adjusts inherited
            // radio buttons rather than creating them.
            InitializeComponent();
            m_configRemotePath = configRemotePath;
        }

        /// <summary>
        /// The converted config's path as the Officelinx server reads it, which Migrate hands on.
        /// </summary>
        public string ConfigRemotePath
        {
            get
            {
                return m_configRemotePath;
            }
        }

        protected override string HelpLink
        {
            get
            {
                return HELP_LINK_UPLOAD;
            }
        }

        protected override string Topic
        {
            get
            {
                return "Migrate";
            }
        }

        /// <summary>
        /// Releases only this form's designer container, then defers to the base form for its own
        /// resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Hides the mapped option, leaving target, all and filter as the visible choices.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // m_radioButtonConvTarg
            // 
            this.m_radioButtonConvTarg.Size = new System.Drawing.Size(223, 17);
            this.m_radioButtonConvTarg.Text = "Migrate only subscribers mapped to target:";
            // 
            // m_radioButtonConvMapped
            // 
            this.m_radioButtonConvMapped.Visible = false;
            // 
            // m_radioButtonConvAll
            // 
            this.m_radioButtonConvAll.Size = new System.Drawing.Size(278, 17);
            this.m_radioButtonConvAll.Text = "Migrate all subscribers present in the converted config";
            // 
            // m_radioButtonFilter
            // 
            this.m_radioButtonFilter.Text = "Filter subscribers present in the converted config";
            // 
            // UploadSubscriberSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(594, 331);
            this.Name = "MigrateSubscriberSelectionForm";
            this.Text = "Select Subscribers for Migrate";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

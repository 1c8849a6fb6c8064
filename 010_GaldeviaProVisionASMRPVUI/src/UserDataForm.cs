/*
 * Base dialog for picking user data. The designer layout builds a grid panel, select and deselect
 * buttons, and Continue, Cancel and Help buttons, and wires their events to the handlers here.
 * Most of those handlers, and the grid, text box, tab and dataset members, throw
 * NotImplementedException until a derived form overrides them. Help runs on its own thread.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using Galdevia.ProVision.Common.CommonData;
using Form = System.Windows.Forms.Form;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.ASM_RPV.UI
{
    public partial class UserDataForm : Form
    {
        #region Members

        /// <summary>
        /// Set by both public constructors. The designer-only constructor leaves it null.
        /// </summary>
        protected readonly BaseDiagramConfig   mConfig;
        /// <summary>
        /// Each of these four properties throws unless a derived form overrides it, so base code
        /// must not read them.
        /// </summary>
        protected virtual   DataGridView[]     SipEntityDataGrid    { get { throw new NotImplementedException(); } }
        protected virtual   TextBox[]          SystemManagerTextBox { get { throw new NotImplementedException(); } }
        protected virtual   TabControl         UserDataTabControl   { get { throw new NotImplementedException(); } }
        protected virtual   BaseDiagramDataset Dataset              { get { throw new NotImplementedException(); } }

        #endregion

        #region Constructors

        public UserDataForm(BaseDiagramConfig config, String configPath)
            : base()
        {
            mConfig = config;
            
            // InitializeComponent creates mOKButton and the other controls, so no member may touch
            // them before this call.
            InitializeComponent();
        }

        public UserDataForm(BaseDiagramConfig config, String[] locations, String configPath)
            : base()
        {
            mConfig = config;

            InitializeComponent();
        }

        // For VS designer ONLY
        protected UserDataForm()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        protected virtual void DisplayHelp()
        {
            throw new NotImplementedException();
        }

        //
        // Call this method (ProUserDataForm), if Cancel button is first, and OK Button is nested.
        //
        public void ChangeTextForOKButton()
        {
            // UserDataForm_Load resets this text to "&Continue...". A call made before the form is
            // first shown is overwritten, so call it after Load.
            mOKButton.Text = "&Save and Continue...";
        }

        protected virtual void mOKButton_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        //
        // Override in derived class
        //
        protected virtual void mButtonSelectAll_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        //
        // Override in derived class
        //
        protected virtual void mButtonDeselectAll_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Events

        private void UserDataForm_Load(object sender, EventArgs e)
        {
            mOKButton.Text  = "&Continue...";
        }

        private void mHelpButton_Click(object sender, EventArgs e)
        {
            // DisplayHelp runs on a new non-UI thread. The click returns at once, and an override
            // must not touch controls directly from there.
            Thread h = new Thread(DisplayHelp);
            h.Start();
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.ReportHub.Model;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.ReportHub
{
  /// <summary>
  /// This class presents the AACOMT/AAEXT report details form.
  /// This also manages the ok, cancel, and help buttons for the form.
  /// </summary>
  public partial class AcomtDetailsForm : Form
  {    
    /// <summary>
    /// This is the name of the report displayed in the text box
    /// </summary>
    public string ReportName
    {
      get { return m_textBoxName.Text; }
    }

    /// <summary>
    /// This is the attributes of the task defined
    /// within the text boxes and available lists.
    /// </summary>
    public Dictionary<string, string> Attributes
    {
      // Reading this property is not side-effect free: it writes the current domain and combo
      // selections into m_data first, so the returned dictionary reflects the dialog as it stands.
      get
      {
        m_data.SetAttribute("Domain", m_textBoxDomain.Text);
        m_data.SetAttribute("CmName", m_cbName.GetItemText(m_cbName.SelectedItem));
        m_data.SetAttribute("Handle", m_cbHandle.GetItemText(m_cbHandle.SelectedItem));

        return m_data.Attributes;
      }
    }
    
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Returning true marks F1 as handled, so no further key processing happens for it.
      if (keyData == Keys.F1)
      {
        // Help runs on its own thread so the modal dialog stays responsive while help is shown.
        Thread thread = new Thread(new ThreadStart(DisplayHelp));
        thread.Start();
        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    //----------------------------------------

    private DetailsData m_data;
    private Config mConfig;

    /// <summary>
    /// This presents the form.
    /// </summary>
    /// <param name="data">This contains the task information.</param>
    /// <param name="config">This provides access to the configuration.</param>
    public AcomtDetailsForm(DetailsData data, Config config)
    {
      m_data = data;
      mConfig = config;

      InitializeComponent();
    }

    /// <summary>
    /// This determines if the OK button should be enabled or not.
    /// The OK button is enabled if the email domain is valid.
    /// </summary>
    /// <returns>True/False</returns>
    private bool CanEnableOkButton()
    {
      return BaseConfig.VerifyEmailDomina(m_textBoxDomain.Text);
    }

    /// <summary>
    /// This enables the OK button if the email domain is valid.
    /// </summary>
    private void EnableOkButton()
    {
      m_buttonOk.Enabled = CanEnableOkButton();
    }

    /// <summary>
    /// This displays the help in a new thread.
    /// </summary>
    private void DisplayHelp()
    {
      // The topic is the main section and details topic joined by "/", e.g. "A" and "B" give
      // "A/B".
      WindowHelper.DisplayHelpFile(null,
        mConfig.HelpPath,
        HelpNavigator.Topic,
        mConfig.HelpMainSection + "/" + mConfig.HelpDetailsTopic,
        mConfig.ToolName);
    }

/******************************************************************
 * All below are events for the AcomtDetailsForm form.
 ******************************************************************/
    /// <summary>
    /// This is called when the form is loaded.  It
    /// has three main functions: initialize the report name text box
    /// with the report's name, initialize the controls within the
    /// form with previously saved values, enable/disable the OK button.
    /// </summary>
    private void AcomtDetailsForm_Load(object sender, EventArgs e)
    {
      m_textBoxName.Text = m_data.ReportName;

      // Setting the domain here raises TextChanged only if the text actually changes.
      m_textBoxDomain.Text = m_data.GetAttribute("Domain");
      String ccName = m_data.GetAttribute("CmName");
      // With no saved value, "Last, First" is selected; a saved value not in Items leaves the
      // selection unchanged.
      if (String.IsNullOrEmpty(ccName))
      {
        ccName = "Last, First";
      }
      foreach (var item in m_cbName.Items)
      {
        if (item.ToString() == ccName)
        {
          m_cbName.SelectedItem = item;
        }
      }
      String handle = m_data.GetAttribute("Handle");
      if (String.IsNullOrEmpty(handle))
      {
        // With no saved handle, "Extension" is selected.
        handle = "Extension";
      }
      if (!String.IsNullOrEmpty(handle))
      {
        foreach (var item in m_cbHandle.Items)
        {
          if (item.ToString() == handle)
          {
            m_cbHandle.SelectedItem = item;
          }
        }
      }

      // This is needed because an empty saved domain raises no TextChanged, so OK would otherwise
      // keep its designer state.
      EnableOkButton();
    }

    private void m_textBoxDomain_TextChanged(object sender, EventArgs e)
    {
      EnableOkButton();
    }

    /// <summary>
    /// this is called when the user clicks on the help button.
    /// </summary>
    private void m_buttonHelp_Click(object sender, EventArgs e)
    {
      Thread thread = new Thread(new ThreadStart(DisplayHelp));
      thread.Start();
    }
  }
}

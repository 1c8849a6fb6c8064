using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// This form gives the users an opportunity to select a core switch
	/// to merge source switches to.
	/// </summary>
	public class SelectCoreSwitchForm : Form
	{
    /// <summary>
    /// This will contain the switches that will be the source of the merger.
    /// </summary>
    private DataView m_switches;

    /// <summary>
    /// This will contain the id of the switch to be selected as core switch.
    /// </summary>
    private string m_coreSwitch;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		//********Windows form designer generated code*********
		#region Windows Generated Code

		private System.Windows.Forms.GroupBox m_groupBoxSelectCS;
		private System.Windows.Forms.Label m_labelSelectCS;
    private System.Windows.Forms.Label m_labelCoreSwitch;
    /// <summary>
    /// Back closes the dialog with DialogResult.Retry rather than Cancel.
    /// </summary>
    private System.Windows.Forms.Button m_buttonBack;
		private System.Windows.Forms.GroupBox m_groupBoxSwitches;
		private System.Windows.Forms.ComboBox m_comboBoxCoreSwitch;
		private System.Windows.Forms.Button m_buttonFinish;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.DataGrid m_dataGridSwitches;
		private System.Windows.Forms.DataGridTableStyle m_dataGridTableStyleSwitches;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
    private System.Windows.Forms.ToolTip m_coreSwitchToolTip;


    /// <summary>
    /// Create a new instance of the form
    /// </summary>
    /// <param name="switches"></param>
    public SelectCoreSwitchForm( DataView switches )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

      m_switches = switches;

      // Controls and m_switches must both exist before this call, hence the order. A null view
      // throws here.
      PopulateDataDisplays();
    }

    /// <summary>
    /// Gets the id of the core switch selected.
    /// </summary>
    public string CoreSwitch
    {
      // This stays null unless the dialog is closed with Finish.
      get { return m_coreSwitch; }
    }

    /// <summary>
    /// Called when user click the Finish button.
    /// Set the value of the core switch. Allow the
    /// CoreSwitch property to be used to get the core switch.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_buttonFinish_Click(object sender, System.EventArgs e)
    {
      // Finish has DialogResult.OK, so this runs before the dialog closes. CoreSwitch is therefore
      // set by the time ShowDialog returns. It holds the row's Switch value as text, or null if
      // nothing is selected.
      m_coreSwitch = m_comboBoxCoreSwitch.SelectedItem != null ? m_comboBoxCoreSwitch.SelectedItem.ToString() : null;
    }

    /// <summary>
    /// Populate with the list of switches that were sent by the object
    /// that called this form.
    /// </summary>
    private void PopulateDataDisplays()
    {
      // Clear all.
      m_comboBoxCoreSwitch.Items.Clear();

      // Add all the sources switches in the gridview.
      m_dataGridSwitches.DataSource = m_switches;

      // This reads the view's underlying table, not the view. The list therefore holds every table
      // row in table order, whatever filter or sort the view has.
      for (int i = 0, iCount = m_switches.Table.Rows.Count; i < iCount; i++)
      {
        // Add the name of the switches in the combo box for selection.
        m_comboBoxCoreSwitch.Items.Add(m_switches.Table.Rows[i]["Switch"]);
      }

      // Select the first switch in the combo box.
      if (m_comboBoxCoreSwitch.Items.Count > 0)
      {
        // This raises SelectedIndexChanged, so the tooltip handler also runs here.
        m_comboBoxCoreSwitch.SelectedIndex = 0;

        displayCoreSwitchToolTip();
      }
    }

    /// <summary>
    /// Check the length of the text in the combo box and measure
    /// if it's size exceded the length of the grid. 
    /// If true, display a tooltip where you can see the entire text.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_comboBoxCoreSwitch_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      displayCoreSwitchToolTip();
    }

    private void displayCoreSwitchToolTip()
    {
      // This needs a selected item. Both calls happen only after an item has been selected.
      string text = m_comboBoxCoreSwitch.SelectedItem.ToString();

      // The cast truncates the measured width, and the comparison is against the combo box's own
      // width (376), not the grid's. Only a longer name activates the tooltip.
      if ((int)this.m_comboBoxCoreSwitch.CreateGraphics().MeasureString(text, this.m_comboBoxCoreSwitch.Font).Width > this.m_comboBoxCoreSwitch.Size.Width)
      {
        m_coreSwitchToolTip.Active = true;
        m_coreSwitchToolTip.SetToolTip(this.m_comboBoxCoreSwitch, text);
      }
      else
      {
        // This only deactivates the tooltip. The earlier text stays set until a longer name
        // replaces it.
        m_coreSwitchToolTip.Active = false;
      }
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.m_groupBoxSelectCS = new System.Windows.Forms.GroupBox();
			this.m_labelCoreSwitch = new System.Windows.Forms.Label();
			this.m_labelSelectCS = new System.Windows.Forms.Label();
			this.m_comboBoxCoreSwitch = new System.Windows.Forms.ComboBox();
			this.m_groupBoxSwitches = new System.Windows.Forms.GroupBox();
			this.m_dataGridSwitches = new System.Windows.Forms.DataGrid();
			this.m_dataGridTableStyleSwitches = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonFinish = new System.Windows.Forms.Button();
			this.m_buttonBack = new System.Windows.Forms.Button();
      this.m_coreSwitchToolTip = new System.Windows.Forms.ToolTip();
      this.m_groupBoxSelectCS.SuspendLayout();
			this.m_groupBoxSwitches.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridSwitches)).BeginInit();
			this.SuspendLayout();
			// 
			// m_groupBoxSelectCS
			// 
			this.m_groupBoxSelectCS.Controls.AddRange(new System.Windows.Forms.Control[] {
																										 this.m_labelCoreSwitch,
																										 this.m_labelSelectCS,
																										 this.m_comboBoxCoreSwitch});
			this.m_groupBoxSelectCS.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxSelectCS.Location = new System.Drawing.Point(16, 16);
			this.m_groupBoxSelectCS.Name = "m_groupBoxSelectCS";
			this.m_groupBoxSelectCS.Size = new System.Drawing.Size(488, 112);
			this.m_groupBoxSelectCS.TabIndex = 0;
			this.m_groupBoxSelectCS.TabStop = false;
			this.m_groupBoxSelectCS.Text = "Select core switch";
			// 
			// m_labelCoreSwitch
			// 
			this.m_labelCoreSwitch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelCoreSwitch.Location = new System.Drawing.Point(16, 75);
			this.m_labelCoreSwitch.Name = "m_labelCoreSwitch";
			this.m_labelCoreSwitch.Size = new System.Drawing.Size(72, 23);
			this.m_labelCoreSwitch.TabIndex = 1;
			this.m_labelCoreSwitch.Text = "Core Switch:";
			// 
			// m_labelSelectCS
			// 
			this.m_labelSelectCS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelSelectCS.Location = new System.Drawing.Point(16, 24);
			this.m_labelSelectCS.Name = "m_labelSelectCS";
			this.m_labelSelectCS.Size = new System.Drawing.Size(456, 48);
			this.m_labelSelectCS.TabIndex = 0;
			this.m_labelSelectCS.Text = "Select the core switch. This switch will act as the primary switch and receive al" +
				"l merged translations from the other switches you have selected (unless specifie" +
				"d otherwise for specific forms).";
			// 
			// m_comboBoxCoreSwitch
			// 
			this.m_comboBoxCoreSwitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxCoreSwitch.Location = new System.Drawing.Point(96, 72);
			this.m_comboBoxCoreSwitch.Name = "m_comboBoxCoreSwitch";
			this.m_comboBoxCoreSwitch.Size = new System.Drawing.Size(376, 21);
			this.m_comboBoxCoreSwitch.TabIndex = 1;
      this.m_comboBoxCoreSwitch.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxCoreSwitch_SelectedIndexChanged);
			// 
			// m_groupBoxSwitches
			// 
			this.m_groupBoxSwitches.Controls.AddRange(new System.Windows.Forms.Control[] {
																										this.m_dataGridSwitches});
			this.m_groupBoxSwitches.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxSwitches.Location = new System.Drawing.Point(16, 144);
			this.m_groupBoxSwitches.Name = "m_groupBoxSwitches";
			this.m_groupBoxSwitches.Size = new System.Drawing.Size(488, 144);
			this.m_groupBoxSwitches.TabIndex = 1;
			this.m_groupBoxSwitches.TabStop = false;
			this.m_groupBoxSwitches.Text = "Switches selected for merge";
			// 
			// m_dataGridSwitches
			// 
			this.m_dataGridSwitches.BackgroundColor = System.Drawing.SystemColors.Window;
			this.m_dataGridSwitches.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.m_dataGridSwitches.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.m_dataGridSwitches.CaptionText = "Selected Source Switches";
			this.m_dataGridSwitches.DataMember = "";
			this.m_dataGridSwitches.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_dataGridSwitches.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_dataGridSwitches.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_dataGridSwitches.Location = new System.Drawing.Point(8, 24);
			this.m_dataGridSwitches.Name = "m_dataGridSwitches";
			this.m_dataGridSwitches.PreferredColumnWidth = 150;
			this.m_dataGridSwitches.ReadOnly = true;
			this.m_dataGridSwitches.Size = new System.Drawing.Size(464, 112);
			this.m_dataGridSwitches.TabIndex = 0;
			this.m_dataGridSwitches.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																											this.m_dataGridTableStyleSwitches});
			// 
			// m_dataGridTableStyleSwitches
			// 
			this.m_dataGridTableStyleSwitches.DataGrid = this.m_dataGridSwitches;
			this.m_dataGridTableStyleSwitches.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																														 this.dataGridTextBoxColumn1,
																														 this.dataGridTextBoxColumn2,
																														 this.dataGridTextBoxColumn3});
			this.m_dataGridTableStyleSwitches.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_dataGridTableStyleSwitches.MappingName = "";
			this.m_dataGridTableStyleSwitches.ReadOnly = true;
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "Switch Name";
			this.dataGridTextBoxColumn1.MappingName = "Switch";
			this.dataGridTextBoxColumn1.Width = 300;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "Config Name";
			this.dataGridTextBoxColumn2.MappingName = "Config";
			this.dataGridTextBoxColumn2.Width = 75;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Format = "";
			this.dataGridTextBoxColumn3.FormatInfo = null;
			this.dataGridTextBoxColumn3.HeaderText = "Platform";
			this.dataGridTextBoxColumn3.MappingName = "Platform";
			this.dataGridTextBoxColumn3.Width = 300;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(424, 304);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.m_buttonCancel.TabIndex = 2;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// m_buttonFinish
			// 
			this.m_buttonFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonFinish.Location = new System.Drawing.Point(320, 304);
			this.m_buttonFinish.Name = "m_buttonFinish";
			this.m_buttonFinish.Size = new System.Drawing.Size(75, 24);
			this.m_buttonFinish.TabIndex = 3;
			this.m_buttonFinish.Text = "Finish";
      this.m_buttonFinish.Click += new System.EventHandler(this.m_buttonFinish_Click);
			// 
			// m_buttonBack
			// 
			this.m_buttonBack.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.m_buttonBack.Location = new System.Drawing.Point(232, 304);
			this.m_buttonBack.Name = "m_buttonBack";
			this.m_buttonBack.Size = new System.Drawing.Size(75, 24);
			this.m_buttonBack.TabIndex = 4;
			this.m_buttonBack.Text = "< Back";
			// 
			// SelectCoreSwitchForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 342);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_buttonBack,
																		  this.m_buttonFinish,
																		  this.m_buttonCancel,
																		  this.m_groupBoxSwitches,
																		  this.m_groupBoxSelectCS});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "SelectCoreSwitchForm";
			this.Text = "Select Core Switch";
			this.m_groupBoxSelectCS.ResumeLayout(false);
			this.m_groupBoxSwitches.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridSwitches)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}

/*
 * Provides a base dialog for marking rows in a grid that a derived form supplies through DataGrid,
 * SelectionColumn and ItemName, each of which throws unless overridden. The select and deselect
 * buttons write a boolean into the bound DataRow of either the highlighted rows or every row, then
 * recount. On load, and after each checkbox edit committed through CurrentCellDirtyStateChanged,
 * SelectionChanged counts the checked rows, enables OK only when the count is above zero, and
 * shows the count. OK and Cancel close the dialog through their DialogResult values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.Common.CommonDiagramUI {
	/// <summary>
	/// Base class for the power and labeling selection windows.
	/// </summary>
	public class BaseSelectionForm : Form {
		/// <summary>
		/// Filled with the count and then the item name; for example, 3 and "switch" give "3
		/// switch(s) selected.".
		/// </summary>
		private const String NUM_SELECTED_FORMAT = "{0} {1}(s) selected.";

		/// <summary>
		/// Supplies the help path and topic names; only the public constructor sets it.
		/// </summary>
		private readonly BaseDiagramConfig mConfig;
		private IContainer components;
		private Button mHelpButton;
		private Button mCancelButton;
		private Button mOKButton;
		protected Label mLabelTitle;
		protected Button mButtonDeselectAll;
		protected Button mButtonSelectAll;
		protected Panel mPanelGrid;
		private GroupBox mSeparator;
		protected Button mButtonDeselectHighlighted;
		protected Button mButtonSelectHighlighted;
		protected Label mLabelNumSelected;

		#region Protected Methods
		/// <summary>
		/// Default constructor for initialization.
		/// </summary>
		protected BaseSelectionForm() {
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Constructor for the first run of this form, and initializer.
		/// </summary>
		public BaseSelectionForm(BaseDiagramConfig config) {
			this.mConfig = config;
			InitializeComponent();
		}

		#endregion

		#region Protected Properties
		/// <summary>
		/// Data grid for the form.
		/// </summary>
		protected virtual DataGridView DataGrid {
			get { throw new NotSupportedException("A derived form must provide the data grid."); }
		}

		/// <summary>
		/// The selection column, which determines what units will be processed.
		/// </summary>
		protected virtual DataGridViewColumn SelectionColumn {
			get { throw new NotSupportedException("A derived form must provide the selection column."); }
		}

		/// <summary>
		/// The abstract equivalent for denoting selected items.
		/// </summary>
		protected virtual String ItemName {
			get { throw new NotSupportedException("A derived form must provide the item name."); }
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Displays the selection window's help
		/// </summary>
		private void DisplayHelp() {
			WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic,
				mConfig.HelpMainSection + '/' + mConfig.HelpSelectionTopic, mConfig.ToolName);
		}

		/// <summary>
		/// Event to call for a selection change to enable/disable the ok button, and update the number selected.
		/// </summary>
		private void SelectionChanged() {
			int numSelected = 0;
			// A null selection column leaves the count at 0, which disables OK.
			if (SelectionColumn != null) {
				foreach (DataGridViewRow row in DataGrid.Rows) {
					// EditedFormattedValue reads the checkbox as it is displayed, including an
					// edit not yet committed to the data source.
					if ((bool)row.Cells[SelectionColumn.Name].EditedFormattedValue)
						numSelected++;
				}
			}
			mOKButton.Enabled = numSelected > 0;
			mLabelNumSelected.Text = String.Format(NUM_SELECTED_FORMAT, numSelected, ItemName);
		}

		/// <summary>
		/// Changes the selection state of the given row.
		/// </summary>
		/// <param name="row">The row that has its selection changed.</param>
		/// <param name="select">Whether or not the row should be selected.</param>
		private void ChangeSelection(DataGridViewRow row, bool select) {
			((System.Data.DataRowView)row.DataBoundItem).Row[SelectionColumn.DataPropertyName] = select;
		}

		/// <summary>
		/// Creates and lays out the form's controls.
		/// </summary>
		private void InitializeComponent() {
			this.mHelpButton = new Button();
			this.mCancelButton = new Button();
			this.mOKButton = new Button();
			this.mButtonDeselectHighlighted = new Button();
			this.mButtonSelectHighlighted = new Button();
			this.mButtonDeselectAll = new Button();
			this.mButtonSelectAll = new Button();
			this.mLabelTitle = new Label();
			this.mPanelGrid = new Panel();
			this.mSeparator = new GroupBox();
			this.mLabelNumSelected = new Label();
			Panel mPanelBase = new Panel();
			Panel mPanelOKButton = new Panel();
			Panel mPanelSelectionBase = new Panel();
			Panel mPanelSelectButtons = new Panel();
			mPanelBase.SuspendLayout();
			mPanelOKButton.SuspendLayout();
			mPanelSelectionBase.SuspendLayout();
			mPanelSelectButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// mPanelBase
			// 
			mPanelBase.Controls.Add(mPanelOKButton);
			mPanelBase.Dock = DockStyle.Bottom;
			mPanelBase.Location = new Point(0, 381);
			mPanelBase.Name = "mPanelBase";
			mPanelBase.Size = new Size(457, 50);
			mPanelBase.TabIndex = 4;
			// 
			// mPanelOKButton
			// 
			mPanelOKButton.Controls.Add(this.mHelpButton);
			mPanelOKButton.Controls.Add(this.mCancelButton);
			mPanelOKButton.Controls.Add(this.mOKButton);
			mPanelOKButton.Dock = DockStyle.Right;
			mPanelOKButton.Location = new Point(195, 0);
			mPanelOKButton.Name = "mPanelOKButton";
			mPanelOKButton.Size = new Size(262, 50);
			mPanelOKButton.TabIndex = 0;
			// 
			// mHelpButton
			// 
			this.mHelpButton.Location = new Point(177, 15);
			this.mHelpButton.Name = "mHelpButton";
			this.mHelpButton.Size = new Size(74, 23);
			this.mHelpButton.TabIndex = 2;
			this.mHelpButton.Text = "&Help";
			this.mHelpButton.UseVisualStyleBackColor = true;
			this.mHelpButton.Click += new EventHandler(this.mHelpButton_Click);
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = DialogResult.Cancel;
			this.mCancelButton.Location = new Point(97, 15);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new Size(74, 23);
			this.mCancelButton.TabIndex = 1;
			this.mCancelButton.Text = "&Cancel";
			this.mCancelButton.UseVisualStyleBackColor = true;
			// 
			// mOKButton
			// 
			this.mOKButton.DialogResult = DialogResult.OK;
			this.mOKButton.Location = new Point(17, 15);
			this.mOKButton.Name = "mOKButton";
			this.mOKButton.Size = new Size(74, 23);
			this.mOKButton.TabIndex = 0;
			this.mOKButton.Text = "&OK";
			this.mOKButton.UseVisualStyleBackColor = true;
			// 
			// mPanelSelectionBase
			// 
			mPanelSelectionBase.Controls.Add(mPanelSelectButtons);
			mPanelSelectionBase.Dock = DockStyle.Bottom;
			mPanelSelectionBase.Location = new Point(0, 326);
			mPanelSelectionBase.Name = "mPanelSelectionBase";
			mPanelSelectionBase.Size = new Size(457, 45);
			mPanelSelectionBase.TabIndex = 2;
			// 
			// mPanelSelectButtons
			// 
			mPanelSelectButtons.Controls.Add(this.mButtonDeselectHighlighted);
			mPanelSelectButtons.Controls.Add(this.mButtonSelectHighlighted);
			mPanelSelectButtons.Controls.Add(this.mButtonDeselectAll);
			mPanelSelectButtons.Controls.Add(this.mButtonSelectAll);
			mPanelSelectButtons.Dock = DockStyle.Right;
			mPanelSelectButtons.Location = new Point(32, 0);
			mPanelSelectButtons.Name = "mPanelSelectButtons";
			mPanelSelectButtons.Size = new Size(425, 45);
			mPanelSelectButtons.TabIndex = 0;
			// 
			// mButtonDeselectHighlighted
			// 
			this.mButtonDeselectHighlighted.Location = new Point(132, 12);
			this.mButtonDeselectHighlighted.Name = "mButtonDeselectHighlighted";
			this.mButtonDeselectHighlighted.Size = new Size(122, 23);
			this.mButtonDeselectHighlighted.TabIndex = 1;
			this.mButtonDeselectHighlighted.Text = "&Deselect Highlighted";
			this.mButtonDeselectHighlighted.UseVisualStyleBackColor = true;
			this.mButtonDeselectHighlighted.Click += new EventHandler(this.mButtonSelectUnselectHighlighted_Click);
			// 
			// mButtonSelectHighlighted
			// 
			this.mButtonSelectHighlighted.Location = new Point(4, 12);
			this.mButtonSelectHighlighted.Name = "mButtonSelectHighlighted";
			this.mButtonSelectHighlighted.Size = new Size(122, 23);
			this.mButtonSelectHighlighted.TabIndex = 0;
			this.mButtonSelectHighlighted.Text = "&Select Highlighted";
			this.mButtonSelectHighlighted.UseVisualStyleBackColor = true;
			this.mButtonSelectHighlighted.Click += new EventHandler(this.mButtonSelectUnselectHighlighted_Click);
			// 
			// mButtonDeselectAll
			// 
			this.mButtonDeselectAll.Location = new Point(340, 12);
			this.mButtonDeselectAll.Name = "mButtonDeselectAll";
			this.mButtonDeselectAll.Size = new Size(74, 23);
			this.mButtonDeselectAll.TabIndex = 3;
			this.mButtonDeselectAll.Text = "D&eselect All";
			this.mButtonDeselectAll.UseVisualStyleBackColor = true;
			this.mButtonDeselectAll.Click += new EventHandler(this.mButtonSelectUnselectAll_Click);
			// 
			// mButtonSelectAll
			// 
			this.mButtonSelectAll.Location = new Point(260, 12);
			this.mButtonSelectAll.Name = "mButtonSelectAll";
			this.mButtonSelectAll.Size = new Size(74, 23);
			this.mButtonSelectAll.TabIndex = 2;
			this.mButtonSelectAll.Text = "Select &All";
			this.mButtonSelectAll.UseVisualStyleBackColor = true;
			this.mButtonSelectAll.Click += new EventHandler(this.mButtonSelectUnselectAll_Click);
			// 
			// mLabelTitle
			// 
			this.mLabelTitle.Dock = DockStyle.Top;
			this.mLabelTitle.Location = new Point(0, 0);
			this.mLabelTitle.Name = "mLabelTitle";
			this.mLabelTitle.Padding = new Padding(5);
			this.mLabelTitle.Size = new Size(457, 40);
			this.mLabelTitle.TabIndex = 0;
			this.mLabelTitle.Text = "<enter title label here>";
			this.mLabelTitle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// mPanelGrid
			// 
			this.mPanelGrid.Dock = DockStyle.Fill;
			this.mPanelGrid.Location = new Point(0, 40);
			this.mPanelGrid.Name = "mPanelGrid";
			this.mPanelGrid.Padding = new Padding(5, 0, 5, 0);
			this.mPanelGrid.Size = new Size(457, 258);
			this.mPanelGrid.TabIndex = 1;
			// 
			// mSeparator
			// 
			this.mSeparator.Dock = DockStyle.Bottom;
			this.mSeparator.Location = new Point(0, 371);
			this.mSeparator.Name = "mSeparator";
			this.mSeparator.Size = new Size(457, 10);
			this.mSeparator.TabIndex = 3;
			this.mSeparator.TabStop = false;
			// 
			// mLabelNumSelected
			// 
			this.mLabelNumSelected.Dock = DockStyle.Bottom;
			this.mLabelNumSelected.Location = new Point(0, 298);
			this.mLabelNumSelected.Name = "mLabelNumSelected";
			this.mLabelNumSelected.Padding = new Padding(5);
			this.mLabelNumSelected.Size = new Size(457, 28);
			this.mLabelNumSelected.TabIndex = 5;
			this.mLabelNumSelected.Text = "<display the number of selected items here>";
			this.mLabelNumSelected.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// BaseSelectionForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(457, 431);
			this.Controls.Add(this.mPanelGrid);
			this.Controls.Add(this.mLabelNumSelected);
			this.Controls.Add(mPanelSelectionBase);
			this.Controls.Add(this.mLabelTitle);
			this.Controls.Add(this.mSeparator);
			this.Controls.Add(mPanelBase);
			this.MinimumSize = new Size(465, 360);
			this.Name = "BaseSelectionForm";
			this.Text = "<add title here>";
			this.Load += new EventHandler(this.BaseSelectionForm_Load);
			mPanelBase.ResumeLayout(false);
			mPanelOKButton.ResumeLayout(false);
			mPanelSelectionBase.ResumeLayout(false);
			mPanelSelectButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Control Event Handler (Private)

		private void BaseSelectionForm_Load(object sender, EventArgs e) {
			// Skipped in the designer so that the overridable grid members are not read there.
			if (!DesignMode) {
				SelectionChanged();
				// Subscribed at load, after the derived form has built its grid, so every later
				// checkbox click triggers a recount.
				DataGrid.CurrentCellDirtyStateChanged += DataGrid_CurrentCellDirtyStateChanged;
			}
		}

		private void mHelpButton_Click(object sender, EventArgs e) {
			new Thread(DisplayHelp).Start();
		}

		private void mButtonSelectUnselectHighlighted_Click(object sender, EventArgs e) {
			// Both highlight buttons share this handler, and the sender decides between select and
			// deselect.
			bool select = (sender == mButtonSelectHighlighted);
			foreach (DataGridViewRow row in DataGrid.SelectedRows)
				ChangeSelection(row, select);
			SelectionChanged();
		}

		private void mButtonSelectUnselectAll_Click(object sender, EventArgs e) {
			// Select All and Deselect All share this handler, and the sender decides the value
			// written to every row.
			bool select = (sender == mButtonSelectAll);
			foreach (DataGridViewRow row in DataGrid.Rows)
				ChangeSelection(row, select);
			SelectionChanged();
		}

		private void DataGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
			if (DataGrid.IsCurrentCellDirty){
				// Committing the edit at once makes a checkbox click count immediately instead of
				// waiting for the cell to lose focus.
				DataGrid.EndEdit();
			}
			SelectionChanged();
		}
		#endregion
	}
}

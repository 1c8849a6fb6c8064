/*
 * Shows a list of tables in a grid whose first column holds each row's check value, and lets the
 * user check or uncheck all rows or only the selected ones. Clicking Remove ends the form with
 * DialogResult.OK. The rows are bound by AddTables. EnableButtons recomputes which buttons are
 * usable after each committed check change or selection change. The dirty-state handler commits
 * checkbox edits at once so that recomputation happens on the click itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using Galdevia.ProVision.SuperTool.Model;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.SuperTool
{
	public partial class TableSelectionForm : Form
	{
		AppConfig m_appConfig;

		public TableSelectionForm(AppConfig appConfig)
		{
			m_appConfig = appConfig;
      InitializeComponent();
		}

    /// <summary>
    /// Every handler below reads or writes Cells[0], so the table's first column must hold values
    /// Convert.ToBoolean accepts. Bind the rows before the form loads, since the Load handler
    /// counts them.
    /// </summary>
    public void AddTables(DataTable dt)
    {
      m_bindingSourceTables.DataSource = dt;
      m_dataGridViewTable.AutoGenerateColumns = true;
      m_dataGridViewTable.DataSource = m_bindingSourceTables;
    }

    #region Control Event Handlers

    /// <summary>
    /// This handler only looks at the row count. With rows present, the check buttons keep their
    /// designer state until EnableButtons first runs.
    /// </summary>
    private void TableSelectionForm_Load( object sender, EventArgs e )
    {
      //  Disable buttons as needed
      if( m_dataGridViewTable.RowCount > 0 )
      {
        m_buttonRemove.Enabled = true;
      }
      else
      {
        m_buttonRemove.Enabled = false;
        m_buttonCheckAll.Enabled = false;
        m_buttonCheckSelected.Enabled = false;
        m_buttonUncheckAll.Enabled = false;
        m_buttonUncheckSelected.Enabled = false;
      }
    }

    private void m_buttonCheckAll_Click( object sender, EventArgs e )
    {
      foreach( DataGridViewRow row in m_dataGridViewTable.Rows )
      {
        row.Cells[ 0 ].Value = true;
      }
    }

    private void m_buttonCheckSelected_Click( object sender, EventArgs e )
    {
      foreach( DataGridViewRow row in m_dataGridViewTable.Rows )
      {
        if( row.Selected )
        {
          row.Cells[ 0 ].Value = true;
        }
      }
    }

    private void m_buttonUncheckSelected_Click( object sender, EventArgs e )
    {
      foreach( DataGridViewRow row in m_dataGridViewTable.Rows )
      {
        if( row.Selected )
        {
          row.Cells[ 0 ].Value = false;
        }
      }
    }

		private void m_buttonUncheckAll_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in m_dataGridViewTable.Rows)
			{
				row.Cells[0].Value = false;
			}
		}

    private void m_dataGridViewTables_CellValueChanged( object sender, DataGridViewCellEventArgs e )
    {
      EnableButtons();
    }

    private void m_dataGridViewTables_SelectionChanged( object sender, EventArgs e )
    {
      EnableButtons();
    }

    /// <summary>
    /// Without this commit, a clicked checkbox stays dirty until the cell loses focus, so the
    /// buttons would not update until then.
    /// </summary>
    private void m_dataGridViewTables_CurrentCellDirtyStateChanged( object sender, EventArgs e )
    {
      if( m_dataGridViewTable.IsCurrentCellDirty )
      {
        // This fires the cell value changed handler
        m_dataGridViewTable.CommitEdit( DataGridViewDataErrorContexts.Commit );
      }
    }

    private void m_buttonClose_Click( object sender, EventArgs e )
    {
      Close();
    }

    private void m_buttonHelp_Click( object sender, EventArgs e )
    {
      // Help is shown on its own thread, so this click handler returns without waiting for it.
      Thread thread = new Thread( DisplayHelp );
      thread.Start();
    }

    #endregion

    #region Private Methods

    private void DisplayHelp()
    {
      WindowHelper.DisplayHelpFile( null, m_appConfig.HelpPath, HelpNavigator.Topic,
        m_appConfig.HelpMainSection + "/" + m_appConfig.HelpProfileSelectTopic, m_appConfig.ToolName );
    }

    /// <summary>
    /// Example: three rows, one checked, none selected. Remove, Check All and Uncheck All are
    /// enabled, and both Selected buttons are disabled. With zero rows, allChecked stays true, so
    /// Check All is disabled.
    /// </summary>
    private void EnableButtons()
    {
      bool anyChecked = false;
      bool allChecked = true;
      foreach( DataGridViewRow row in m_dataGridViewTable.Rows )
      {
        // A null cell value converts to false, so it counts as unchecked.
        if( Convert.ToBoolean( row.Cells[ 0 ].Value ) )
        {
          anyChecked = true;
        }
        else
        {
          allChecked = false;
        }
      }

      bool anySelected = m_dataGridViewTable.SelectedRows.Count > 0;
      bool anySelectedChecked = false;
      bool allSelectedChecked = true;
      if( anySelected )
      {
        foreach( DataGridViewRow row in m_dataGridViewTable.SelectedRows )
        {
          if( Convert.ToBoolean( row.Cells[ 0 ].Value ) )
          {
            anySelectedChecked = true;
          }
          else
          {
            allSelectedChecked = false;
          }
        }
      }

      m_buttonRemove.Enabled = anyChecked;
      m_buttonCheckAll.Enabled = !allChecked;
      m_buttonUncheckAll.Enabled = anyChecked;
      m_buttonCheckSelected.Enabled = ( anySelected && !allSelectedChecked );
      m_buttonUncheckSelected.Enabled = anySelected && anySelectedChecked;
    }
    #endregion

    private void m_buttonRemove_Click( object sender, EventArgs e )
    {
      // On a form shown with ShowDialog, setting DialogResult closes it and hands OK back to the
      // caller.
      DialogResult = DialogResult.OK;
    }
	}
}

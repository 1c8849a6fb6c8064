/*
 * Runs the viewer as a small progress window. Main checks licensing, logs the version, reads four
 * command-line values and starts the form. The constructor registers the form as
 * Controller.Instance.Display and passes the table settings before the controls are built. Load
 * hands control to the controller, and the Cancel button only sets Controller.Instance.Cancel.
 * Most IDisplay methods re-invoke themselves on the form's thread when called from another thread,
 * so the controller can call them from any thread.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PVNValidation;

namespace Galdevia.ProVision.PVNExcelViewer
{
	public class MainForm : System.Windows.Forms.Form, IDisplay
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Label m_labelOperation;
		private System.Windows.Forms.Label m_labelWarning;
		private const string APP_NAME = "ProVision Excel Viewer";

		public MainForm(string strFileName, bool bHasKey, bool bHasGrid, bool bHasGenerated)
		{
			Controller.Instance.Display=this;
			Controller.Instance.SetTable(strFileName, bHasKey, bHasGrid, bHasGenerated);
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only when disposing is true. In that case the form also blocks
			// on the controller's cleanup before base disposal.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// make sure we clean up the excel app
				Controller.Instance.WaitForCleanup();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// ControlBox is false, so the window has no close box and the Cancel button is the only
		/// on-form way to ask for a stop.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_labelOperation = new System.Windows.Forms.Label();
			this.m_labelWarning = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_progressBar
			// 
			this.m_progressBar.Location = new System.Drawing.Point(0, 40);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(512, 23);
			this.m_progressBar.TabIndex = 3;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Location = new System.Drawing.Point(219, 144);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.TabIndex = 4;
			this.m_buttonCancel.Text = "&Cancel";
			this.m_buttonCancel.Click += new System.EventHandler(this.Cancel_Clicked);
			// 
			// m_labelOperation
			// 
			this.m_labelOperation.Location = new System.Drawing.Point(80, 8);
			this.m_labelOperation.Name = "m_labelOperation";
			this.m_labelOperation.Size = new System.Drawing.Size(352, 23);
			this.m_labelOperation.TabIndex = 5;
			this.m_labelOperation.Text = "...";
			this.m_labelOperation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// m_labelWarning
			// 
			this.m_labelWarning.Location = new System.Drawing.Point(8, 72);
			this.m_labelWarning.Name = "m_labelWarning";
			this.m_labelWarning.Size = new System.Drawing.Size(496, 63);
			this.m_labelWarning.TabIndex = 6;
			this.m_labelWarning.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// MainForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(512, 176);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_labelWarning,
																		  this.m_labelOperation,
																		  this.m_buttonCancel,
																		  this.m_progressBar});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = APP_NAME;
			this.Load += new System.EventHandler(this.Form_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// STAThread gives the UI thread the single-threaded apartment that Windows Forms and COM
		/// calls need.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			//setup licensing
			LicenseClass PVNLicense = new LicenseClass();
			// The general license check comes first, then the feature check. Either failure shows
			// a message and exits before anything is logged or opened.
			if (!PVNLicense.Valid)
			{
				System.Windows.Forms.MessageBox.Show("ProVision Excel Viewer requires a current ProVision license!", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			else if(!PVNLicense.IsLicensed("Excel Viewer"))
			{
				System.Windows.Forms.MessageBox.Show("You are not licensed to run ProVision Excel Viewer!", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			//log it
			Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

			PVNLicense.Log("ExcelViewer", ver.ToString());

			// get the command line arguments
			string[] args = System.Environment.GetCommandLineArgs();
			// GetCommandLineArgs puts the program path at index 0, so 5 means exactly four user
			// values: the file name, then three flags.
			if (args.Length != 5)
			{
				System.Windows.Forms.MessageBox.Show("Cannot run application.\nToo many or not enough command line arguments", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			// collect the flags
			bool bHasKey = (0==string.Compare(args[2],"hasKey",true));
			// Each flag is true only if its word matches, ignoring case. For example, the values
			// hasKey, none and HASGENERATED give true, false and true.
			bool bHasGrid = (0==string.Compare(args[3],"hasGrid",true));
			bool bHasGenerated = (0==string.Compare(args[4],"hasGenerated",true));

			// create/display the form
			System.Windows.Forms.Application.Run(new MainForm(args[1], bHasKey, bHasGrid, bHasGenerated));
		}

		// the Form_Load event
		private void Form_Load(Object sender, EventArgs e) 
		{
			Controller.Instance.Load();
		}

		private void Cancel_Clicked(Object sender, EventArgs e) 
		{
			// Clicking stops nothing directly. It only sets the flag, and the controller decides
			// when to act on it.
			Controller.Instance.Cancel=true;
		}

		private delegate void RunInitCallback(int iStepCnt, string strText);
		/// <summary>
		/// Invoke is synchronous, so a caller on another thread waits until the bar and label are
		/// reset.
		/// </summary>
		public void InitDisplay(int iStepCnt, string strText) 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunInitCallback d = new RunInitCallback(this.InitDisplay);
				this.Invoke(d, new object[]{iStepCnt, strText});
			}
			else
			{
				m_progressBar.Visible=true;
				// when we're using a progress bar
				m_progressBar.Minimum=1;
				// With Minimum and Value both at 1, filling the bar takes iStepCnt - 1 steps. For
				// example, 100 needs 99 Step calls, and PerformStep never goes past Maximum.
				m_progressBar.Maximum=iStepCnt;
				m_progressBar.Value=1;
				m_progressBar.Step=1;
				m_labelOperation.Text=strText;
			}
		}

		private delegate void RunCallback();
		/// <summary>
		/// The bar's InvokeRequired is checked here instead of the form's, and both live on the
		/// same thread.
		/// </summary>
		public void Step() 
		{
			// see if we need to marshal to the correct thread
			if(m_progressBar.InvokeRequired)
			{
				RunCallback d = new RunCallback(this.Step);
				this.Invoke(d);
			}
			else
			{
				m_progressBar.PerformStep();
			}
		}

		private delegate void RunCallbackWithStr(string value);
		/// <summary>
		/// The message box is owned by this form, so it stays in front of the window.
		/// </summary>
		public void Error(string sMsg) 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunCallbackWithStr d = new RunCallbackWithStr(this.Error);
				this.Invoke(d, new object[]{sMsg});
			}
			else
			{
				System.Windows.Forms.MessageBox.Show( this, sMsg, APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private delegate void RunCallbackWith2Str(string argv1, string argv2);
		public void Error(string title, string message) 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunCallbackWith2Str d = new RunCallbackWith2Str(this.Error);
				this.Invoke(d, new object[]{title, message});
			}
			else
			{
				System.Windows.Forms.MessageBox.Show( this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		public void Warning(string sMsg) 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunCallbackWithStr d = new RunCallbackWithStr(this.Warning);
				this.Invoke(d, new object[]{sMsg});
			}
			else
			{
				System.Windows.Forms.MessageBox.Show( this, sMsg, APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Unlike the other methods here, this one does not marshal and shows the box on the
		/// calling thread. sProblem appears twice, the second time in lower case. For example,
		/// "Duplicate" with key "A1" reads "Duplicate key 'A1'" and "all records with duplicate
		/// keys".
		/// </summary>
		public System.Windows.Forms.DialogResult ContinueSaveDialog(string sProblem, string sKey) 
		{
			return System.Windows.Forms.MessageBox.Show(	this, 
															String.Format("{0} key '{1}'\n\nDo you want to save without this record?\nDo you want to get prompted again?\n\nSelect 'Yes' to save without this record.\nSelect 'No' to save without all records with {2} keys.\nSelect 'Cancel' to cancel the operation.\n", sProblem, sKey, sProblem.ToLower()), 
															APP_NAME, 
															MessageBoxButtons.YesNoCancel, 
															MessageBoxIcon.Stop);
		}

		public void HideForm() 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunCallback d = new RunCallback(this.HideForm);
				this.Invoke(d);
			}
			else
			{
				this.Hide();
			}
		}

		/// <summary>
		/// Showing the form also resets the progress to 100 steps with an empty label.
		/// </summary>
		public void ShowForm() 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunCallback d = new RunCallback(this.ShowForm);
				this.Invoke(d);
			}
			else
			{
				this.Show();
				this.Activate();
				this.BringToFront();
				this.InitDisplay(100, ""); // initialize
			}
		}

		private delegate DialogResult RunCloseCallback();
		/// <summary>
		/// The DialogResult from the UI thread comes back through Invoke's object result, hence the
		/// cast. Before asking, the form shows the Cancel button and sets the loss warning.
		/// </summary>
		public DialogResult OnClose() 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunCloseCallback d = new RunCloseCallback(this.OnClose);
				return (DialogResult)this.Invoke(d);
			}
			else
			{
				// make sure cancel button is visible
				m_buttonCancel.Show();
				// set up the warning label
				m_labelWarning.Text="Canceling operation will cause\nloss of any changes that you have made";
				return System.Windows.Forms.MessageBox.Show(this, "Do you want to save?", APP_NAME, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
		}

		/// <summary>
		/// Only makes the Cancel button visible again.
		/// </summary>
		public void OnSaveExcel() 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunCallback d = new RunCallback(this.OnSaveExcel);
				this.Invoke(d);
			}
			else
			{
				// make sure cancel button is visible
				m_buttonCancel.Show();
			}
		}

		/// <summary>
		/// Hides both the Cancel button and the warning. From here on the form offers no way to
		/// cancel.
		/// </summary>
		public void OnSaveData() 
		{
			// see if we need to marshal to the correct thread
			if(this.InvokeRequired)
			{
				RunCallback d = new RunCallback(this.OnSaveData);
				this.Invoke(d);
			}
			else
			{
				// hide the cancel button
				m_buttonCancel.Hide();
				// hide the warning label
				m_labelWarning.Hide();
			}
		}
	}
}

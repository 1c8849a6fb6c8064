/*
 * Shows a non-modal progress window with a bar, an animation and a Cancel button that calls every
 * registered NotifyCancelDelegate. Display, CloseBar and both PerformStep overloads can be called
 * from worker threads and move onto the form's thread with Invoke. PerformStep() advances the bar
 * by one. PerformStep(int) stores a target in m_position, which MoveStatusBarToPosition applies on
 * the form's thread. The animation starts in Display and stops when the bar is full or the window
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
	public class StatusBar : Form
    {
        System.Collections.ArrayList m_callBacks = new System.Collections.ArrayList();
        /// <summary>
        /// Carries the target from PerformStep(int) to MoveStatusBarToPosition, because the
        /// RunCallback delegate takes no arguments.
        /// </summary>
        int m_position = 0;

        public StatusBar(string title, int nTotalSteps)
		{
			this.InitializeComponent();
			this.Text = title;
            // With Step 1, nTotalSteps calls fill the bar; for example, 4 steps give 25% per call.
            this.m_processBar.Maximum = nTotalSteps;
            this.m_processBar.Value = 0;
            this.m_processBar.Step = 1;
		}

        public void PerformStep()
		{
			if (m_processBar.InvokeRequired)
			{
				RunCallback callback = new RunCallback(PerformStep);
				this.Invoke(callback, new object[]{});
				return;
			}
			this.m_processBar.PerformStep();
            // ProgressBar.PerformStep stops at Maximum, so further calls leave the bar full.
            if (m_processBar.Value == m_processBar.Maximum)
            {
				this.m_animationControl.StopAnimation();
            }
        }
        /// <summary>
        /// Called off the form's thread, it returns without changing the bar, so workers should
        /// call PerformStep(int) instead.
        /// </summary>
        public void MoveStatusBarToPosition()
        {
            if (m_processBar.InvokeRequired)
            {
                return;
            }
            // Value throws ArgumentOutOfRangeException outside Minimum..Maximum, for example 11
            // when the total is 10.
            m_processBar.Value = m_position;
            if (m_processBar.Value == m_processBar.Maximum)
            {
				this.m_animationControl.StopAnimation();
            }
        }
        public void PerformStep(int pos)
        {
            m_position = pos;
            if (m_processBar.InvokeRequired)
            {
                RunCallback callback = new RunCallback(MoveStatusBarToPosition);
                this.Invoke(callback, new object[] { });
            }
            else
            {
                MoveStatusBarToPosition();
            }
        }
        public void Display()
        {
			if (InvokeRequired)
			{
				RunCallback callback = new RunCallback(Display);
				this.Invoke(callback, new object[] { });
				return;
			}
			this.m_animationControl.StartAnimation();
                // Show does not block, so Display returns at once; Refresh paints the window
                // straight away.
                this.Show();
                this.Refresh();
        }
        public void CloseBar()
        {
			if (InvokeRequired)
			{
				RunCallback callback = new RunCallback(CloseBar);
				this.Invoke(callback, new object[] { });
				return;
			}
			this.m_animationControl.StopAnimation();
			this.Close();
        }
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            // Count is read on each pass, so a callback registered during the loop also runs.
            for (int i = 0; i < m_callBacks.Count; i++)
            {
                NotifyCancelDelegate notify = (NotifyCancelDelegate)m_callBacks[i];
                notify();
            }
        }

        public void Register(NotifyCancelDelegate notify)
        {
			m_callBacks.Add(notify);
        }
        public void Deregister(NotifyCancelDelegate notify)
        {
            for (int i = 0; i < m_callBacks.Count; i++)
            {
                if (notify == (NotifyCancelDelegate)m_callBacks[i])
                {
                    m_callBacks.RemoveAt(i);
                    // Stepping i back rechecks the slot that moved down, so every copy of a
                    // duplicate registration is removed.
                    i--;
                }
            }
		}

			/// <summary> 
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			#region Windows Form Designer generated code
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
		{
			this.m_processBar = new System.Windows.Forms.ProgressBar();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_animationControl = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_processBar
			// 
			this.m_processBar.Location = new System.Drawing.Point(11, 104);
			this.m_processBar.Margin = new System.Windows.Forms.Padding(4);
			this.m_processBar.Name = "m_processBar";
			this.m_processBar.Size = new System.Drawing.Size(475, 29);
			this.m_processBar.TabIndex = 0;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.AutoSize = true;
			this.m_buttonCancel.Location = new System.Drawing.Point(203, 140);
			this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(4);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(94, 29);
			this.m_buttonCancel.TabIndex = 1;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
			// 
			// m_animationControl
			// 
			this.m_animationControl.Bitmap = global::Galdevia.ProVision.Messaging.Common.MessagingUI.Properties.Resources.Cogs;
			this.m_animationControl.FramesCount = 6;
			this.m_animationControl.Location = new System.Drawing.Point(186, 2);
			this.m_animationControl.Margin = new System.Windows.Forms.Padding(5);
			this.m_animationControl.Name = "m_animationControl";
			this.m_animationControl.Size = new System.Drawing.Size(128, 79);
			this.m_animationControl.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 73);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(382, 17);
			this.label1.TabIndex = 3;
			this.label1.Text = "The server is connected. The operation is well in progress…";
			// 
			// StatusBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(499, 181);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_animationControl);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_processBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StatusBar";
			this.Text = "Process Status";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        delegate void RunCallback();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar m_processBar;

        private System.Windows.Forms.Button m_buttonCancel;

        private Galdevia.ProVision.Common.CommonUI.AnimationControl m_animationControl;
        private System.Windows.Forms.Label label1;
        #endregion
    }
}

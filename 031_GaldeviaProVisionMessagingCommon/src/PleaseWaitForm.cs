/*
 * Shows a modal wait dialog with a running animation and a message, and a Cancel button that calls
 * every registered NotifyKillDelegate. DisplayForm and CloseForm may be called from any thread,
 * and each re-invokes itself on the form's thread when needed. The two share m_closed under a lock
 * on m_callBacks. So a CloseForm that arrives before DisplayForm has created the handle marks the
 * form closed, and DisplayForm then skips showing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
	public class PleaseWaitForm : Form
    {
        /// <summary>
        /// Holds the callbacks run on Cancel, and is also the lock object shared by DisplayForm and
        /// CloseForm.
        /// </summary>
        System.Collections.ArrayList m_callBacks = new System.Collections.ArrayList();
        bool m_closed = false;
        
		public PleaseWaitForm(string title, string message)
		{
			this.InitializeComponent();
			this.Text = title;
			// The designer label text holds a {0} placeholder, so the message "saving" gives
			// "Please wait - saving".
			this.m_labelMessage.Text = String.Format(m_labelMessage.Text, message);
		}

        public void DisplayForm()
        {
			if (InvokeRequired)
			{
				RunCallback callback = new RunCallback(DisplayForm);
				this.Invoke(callback, new object[] { });
				return;
			}
			lock (m_callBacks)
			{
				// A process that ends at once is closed before the form is shown: it is not shown.
				// Once the handle exists, CloseForm reaches this thread through Invoke.
				if (m_closed)
					return;
				// Created inside the lock, so a later CloseForm finds IsHandleCreated true and
				// closes through Invoke instead of returning early.
				this.CreateHandle();
			}
			this.m_animationControl.StartAnimation();
            // Blocks this thread until CloseForm calls Close.
            this.ShowDialog();
        }
        public void CloseForm()
        {
			lock (m_callBacks)
			{
				// Set before the handle check, so a DisplayForm that has not run yet sees it and
				// returns.
				m_closed = true;
				if (!IsHandleCreated)
					return;
			}
			if (InvokeRequired)
			{
				RunCallback callback = new RunCallback(CloseForm);
				this.Invoke(callback, new object[] { });
				return;
			}
			this.m_animationControl.StopAnimation();
			this.Close();
        }
        /// <summary>
        /// Runs the callbacks in registration order; the dialog stays open until CloseForm is
        /// called.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            int n = m_callBacks.Count;
            for (int i = 0; i < n; i++)
            {
                NotifyKillDelegate notify = (NotifyKillDelegate)m_callBacks[i];
                notify();
            }
        }
        public void Register(NotifyKillDelegate notify)
        {
			m_callBacks.Add(notify);
        }
        public void Deregister(NotifyKillDelegate notify)
        {
            int n = m_callBacks.Count;
            for (int i = 0; i < n; i++)
            {
                if (notify == (NotifyKillDelegate)m_callBacks[i])
                {
                    m_callBacks.RemoveAt(i);
                    // Stepping i and n back after RemoveAt rechecks the slot that moved down, so
                    // every copy of a twice-registered delegate is removed.
                    i--;
                    n--;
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
            this.m_labelMessage = new System.Windows.Forms.Label();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_animationControl = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
            this.SuspendLayout();
            // 
            // m_labelMessage
            // 
            this.m_labelMessage.AutoSize = true;
            this.m_labelMessage.Location = new System.Drawing.Point(44, 85);
            this.m_labelMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelMessage.Name = "m_labelMessage";
            this.m_labelMessage.Size = new System.Drawing.Size(110, 17);
            this.m_labelMessage.TabIndex = 4;
            this.m_labelMessage.Text = "Please wait - {0}";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AutoSize = true;
            this.m_buttonCancel.Location = new System.Drawing.Point(201, 116);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(94, 29);
            this.m_buttonCancel.TabIndex = 5;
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
            this.m_animationControl.TabIndex = 3;
            // 
            // PleaseWaitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(499, 160);
            this.ControlBox = false;
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_labelMessage);
            this.Controls.Add(this.m_animationControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PleaseWaitForm";
            this.Text = "PleaseWaitForm";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        delegate void RunCallback();
        private System.ComponentModel.IContainer components;

        private Galdevia.ProVision.Common.CommonUI.AnimationControl m_animationControl;

        private System.Windows.Forms.Label m_labelMessage;

        private System.Windows.Forms.Button m_buttonCancel;

		#endregion
	}
}

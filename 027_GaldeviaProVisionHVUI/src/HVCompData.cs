/*
 * Shows a compatibility-data window made of a form-filling tab control whose single "CM 1.0" tab
 * holds one empty panel that fills the tab.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galdevia.ProVision.HV.UI
{
    public class HVCompData : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabCompData;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;

        public HVCompData()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never creates components, so this null check is what keeps
            // disposal from throwing; the tab control and panel are released by base.Dispose
            // through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabCompData = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabCompData.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCompData
            // 
            this.tabCompData.Controls.Add(this.tabPage1);
            this.tabCompData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCompData.Location = new System.Drawing.Point(0, 0);
            this.tabCompData.Name = "tabCompData";
            this.tabCompData.SelectedIndex = 0;
            this.tabCompData.Size = new System.Drawing.Size(695, 371);
            this.tabCompData.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(687, 345);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "CM 1.0";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(681, 339);
            this.panel1.TabIndex = 0;
            // 
            // HVCompData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(695, 371);
            this.Controls.Add(this.tabCompData);
            this.Name = "HVCompData";
            this.Text = "Compatibility Data";
            this.tabCompData.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * Supplies the hardware-viewer variant of the shared main form. Factory overrides give the base
 * class an HVReportForm over a new HVDiagramDataset and an HVDrawingProgressForm for a config
 * path. A Locations group of two radio buttons sits inside the inherited options group. The
 * constructor loads DrawAllLocations from the HVConfig singleton into the radios, and saving
 * copies the choice back after the base save.
 */
using System;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.HV.Data;

namespace Galdevia.ProVision.HV.UI
{
    public class HVMainForm: BaseMainForm
    {
        private uint m_msgID;

        private System.ComponentModel.IContainer components;
        private GroupBox mGroupLocations;
        private RadioButton mRadioDrawSelectedLocations;
        private RadioButton mRadioDrawAllLocations;

        public HVMainForm(string[] args, uint msgId) : base(args, msgId, HVConfig.Instance)
        {
            InitializeComponent();

            m_msgID = msgId;

            // Set after InitializeComponent so the stored setting replaces the designer default of
            // All checked.
            mRadioDrawAllLocations.Checked = HVConfig.Instance.DrawAllLocations;
            mRadioDrawSelectedLocations.Checked = ! HVConfig.Instance.DrawAllLocations;

            // The null test runs before Equals; when IfEV is "y", height is fixed at 280 and width
            // kept between 400 and 420.
            if( (IfEV != null) && (IfEV.Equals( "y" )) )
            {
                this.MinimumSize = new System.Drawing.Size( 400, 280 );
                this.MaximumSize = new System.Drawing.Size( 420, 280 );
            }
        }

        protected override BaseConfigResultsForm NewConfigResultsForm()
        {
            return new HVReportForm( new HVDiagramDataset() );
        }

        protected override BaseDrawingProgressForm NewDrawingProgressForm(string configPath)
        {
            return new HVDrawingProgressForm( configPath );
        }

        protected override void OnSaveConfig()
        {
            base.OnSaveConfig();
            
            // Only the All button is read, since the two share one group and Selected is its
            // complement.
            HVConfig.Instance.DrawAllLocations = mRadioDrawAllLocations.Checked;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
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
            this.mGroupLocations = new System.Windows.Forms.GroupBox();
            this.mRadioDrawSelectedLocations = new System.Windows.Forms.RadioButton();
            this.mRadioDrawAllLocations = new System.Windows.Forms.RadioButton();
            this.mGroupOptions.SuspendLayout();
            this.mGroupLocations.SuspendLayout();
            this.SuspendLayout();
            //
            // mGroupOptions
            //
            this.mGroupOptions.Controls.Add( this.mGroupLocations );
            this.mGroupOptions.Location = new System.Drawing.Point(5, 301);
            this.mGroupOptions.Size = new System.Drawing.Size(397, 145);
            this.mGroupOptions.Controls.SetChildIndex( this.mGroupLocations, 0 );
            //
            // mGroupLocations
            //
            this.mGroupLocations.Controls.Add( this.mRadioDrawSelectedLocations );
            this.mGroupLocations.Controls.Add( this.mRadioDrawAllLocations );
            this.mGroupLocations.Location = new System.Drawing.Point(5, 66);
            this.mGroupLocations.Name = "mGroupLocations";
            this.mGroupLocations.Size = new System.Drawing.Size(385, 70);
            this.mGroupLocations.TabIndex = 4;
            this.mGroupLocations.TabStop = false;
            this.mGroupLocations.Text = "Locations";
            //
            // mRadioDrawSelectedLocations
            //
            this.mRadioDrawSelectedLocations.AutoSize = true;
            this.mRadioDrawSelectedLocations.Location = new System.Drawing.Point(17, 42);
            this.mRadioDrawSelectedLocations.Name = "mRadioDrawSelectedLocations";
            this.mRadioDrawSelectedLocations.Size = new System.Drawing.Size(168, 17);
            this.mRadioDrawSelectedLocations.TabIndex = 1;
            this.mRadioDrawSelectedLocations.Text = "Draw Selected Locations Only";
            this.mRadioDrawSelectedLocations.UseVisualStyleBackColor = true;
            //
            // mRadioDrawAllLocations
            //
            this.mRadioDrawAllLocations.AutoSize = true;
            this.mRadioDrawAllLocations.Checked = true;
            this.mRadioDrawAllLocations.Location = new System.Drawing.Point(17, 19);
            this.mRadioDrawAllLocations.Name = "mRadioDrawAllLocations";
            this.mRadioDrawAllLocations.Size = new System.Drawing.Size(113, 17);
            this.mRadioDrawAllLocations.TabIndex = 0;
            this.mRadioDrawAllLocations.TabStop = true;
            this.mRadioDrawAllLocations.Text = "Draw All Locations";
            this.mRadioDrawAllLocations.UseVisualStyleBackColor = true;
            //
            // HVMainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.ClientSize = new System.Drawing.Size( 407, 501 );
            this.MinimumSize = new System.Drawing.Size(400, 255);
            this.Name = "HVMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Hardware Viewer";
            this.mGroupOptions.ResumeLayout(false);
            this.mGroupOptions.PerformLayout();
            this.mGroupLocations.ResumeLayout(false);
            this.mGroupLocations.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Builds a small Windows Forms dialog that asks for a CM server type, a main site location, or
 * both, depending on what the HVDiagramDataset reports as required. The constructor asks the
 * dataset for each option list, and only when a list is non-empty does it fill and reveal the
 * matching combo box and label. HasData records whether either box was revealed. Clicking OK
 * copies the choices from the visible boxes into fields read through SelectedServerValue and
 * SelectedLocationValue, then closes with DialogResult.OK. The Cancel button closes with
 * DialogResult.Cancel through its own DialogResult setting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.HV.Data
{
    public class MediaServerSelect : Form
    {
        private string selectedServervalue;
        private string selectedLocation;
        /// <summary>
        /// Set to true when at least one list was shown, so callers can tell whether the dialog has
        /// anything to ask.
        /// </summary>
        private bool hasData;
        private HVDiagramDataset mhvDiagramDataset;

        private System.ComponentModel.IContainer components;
        private ComboBox selectionbox;
        private Label mLabelSelectCMType;
        private Button Ok_serverselect;
        private Label mLabelSelectLocations;
        private ComboBox locationSelectionBox;
        private Button serverSelect_Cancel;

        /// <summary>
        /// With no dataset, both boxes stay hidden, so clicking OK leaves ok false and the form
        /// never closes through OK.
        /// </summary>
        public MediaServerSelect()
        {
            mhvDiagramDataset = null;

            InitializeComponent();
        }

        public MediaServerSelect(HVDiagramDataset hvdiagramDataset)
        {
            mhvDiagramDataset = hvdiagramDataset;
            hasData = false;
            // This must run before the Set calls below, because they add items to controls that
            // InitializeComponent creates.
            InitializeComponent();
            if (hvdiagramDataset.IsMediaServerSelectionRequired())
            {
                var serverlist = GetMediaServerList();
                if (serverlist != null && serverlist.Length > 0) 
                {
                    SetSelectionServerValues(serverlist);
                    hasData = true;
                }
            }
            if (hvdiagramDataset.IsMainSiteLocationSelectionRequired()) 
            {
                var locationslist = GetLocationsList();
                if (locationslist != null && locationslist.Length > 0) 
                {
                    SetLocationsValues(locationslist);
                    hasData = true;
                }
            }
        }

        public bool HasData
        {
            get 
            {
                return hasData;
            }
        }

        public string SelectedServerValue
        {
            get
            {
                return selectedServervalue;
            }
        }

        public string SelectedLocationValue
        {
            get
            {
                return selectedLocation;
            }
        }

        /// <summary>
        /// Adds every element and reveals the server box and its label; an empty array still
        /// reveals them.
        /// </summary>
        public void SetSelectionServerValues(string[] values)
        {
            for (int i = 0; i <= values.GetUpperBound(0); i++)
            {
                selectionbox.Items.Add(values[i]);
            }
            selectionbox.Visible = true;
            mLabelSelectCMType.Visible = true;
        }

        /// <summary>
        /// A blank first entry lets the user leave the location empty. The loop stops before the
        /// last element, which is the slot GetLocationsList leaves unfilled. An entry starting "1
        /// :" is preselected, so "1 : Main" matches while "11 : Branch" does not.
        /// </summary>
        public void SetLocationsValues(string[] values)
        {
            locationSelectionBox.Items.Add(string.Empty);
            for (int i = 0; i < values.GetUpperBound(0); i++)
            {
                locationSelectionBox.Items.Add(values[i]);
                if (values[i].StartsWith("1 :"))
                {
                    locationSelectionBox.SelectedItem = values[i];
                }
            }
            locationSelectionBox.Visible = true;
            mLabelSelectLocations.Visible = true;
        }

        private void Ok_serverselect_Click(object sender, EventArgs e)
        {
            bool ok = false;
            // The location may be the blank entry or null and still counts as a valid choice.
            if (locationSelectionBox.Visible)
            {
                this.selectedLocation = (string)locationSelectionBox.SelectedItem; //Location Number : Location Name
                ok = true;
            }
            if (selectionbox.Visible) 
            {
                // A missing server choice sets ok back to false even if a location was taken, so
                // the dialog stays open.
                if ((string)this.selectionbox.SelectedItem == null)
                {
                    MessageBox.Show("Please select the CM Server Type"); //Do not translate the message
                    ok = false;
                }
                else 
                {
                    this.selectedServervalue = (string)this.selectionbox.SelectedItem;
                    ok = true;
                }
            }
            
            // If neither box is visible, ok stays false and OK does nothing.
            if (ok)
            {
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
        }

        private void MediaServerSelect_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns null when the dataset has no platform row, or when the platform code matches no
        /// case; the constructor then keeps the server box hidden.
        /// </summary>
        private string[] GetMediaServerList()
        {
            // Used when the dataset has no display capacity row; only platform 28 reads it.
            string memoryModel = "Large";

            CMTables.SystemParametersCustomerOptionsRow systemParameters = mhvDiagramDataset.GetSystemPlatform();
            if (systemParameters == null)
                return null;

            int platform = systemParameters.Platform;

            CMTables.DisplayCapacityRow displayCap = mhvDiagramDataset.GetDisplayCapacity();
            if (displayCap != null)
            {
                memoryModel = displayCap.MemoryModel;
            }

            string[] serverlist = null;
            switch (platform)
            {
                case 4: // "csi":
                case 5:// "ds1":
                    serverlist = new string[] { "D1", "IP600", "S8100" }; 
                    break;
                case 6:
                case 8:
                    serverlist = new string[] { "S8700", "S8710", "S8720", "S8730" };
                    break;
                case 12:
                    serverlist = new string[] { "S8500A", "S8500B", "S8500C", "S8510" };
                    break;
                case 25:
                    serverlist = new string[] { "S8500B", "S8500C", "S8510", "S8800 Simplex" };
                    break;
                case 28:
                    // For platform 28, a "Small" memory model in any letter case gives the
                    // two-entry list, and any other value gives the long list.
                    if (memoryModel.Equals("Small", StringComparison.OrdinalIgnoreCase))
                    {
                        serverlist = new string[] { "S8300D" , "S8300E" };
                    }
                    else
                    {
                        serverlist = new string[] { "S8800 Simplex", "S8800 Duplex", "S8510", "R610 Simplex", "R610 Duplex", "R620 Simplex", "R620 Duplex", "R630 Simplex",
                            "R630 Duplex", "R640 Simplex", "R640 Duplex", "DL360 G7 Simplex", "DL360 G7 Duplex", "DL360 G8 Simplex", "DL360 G8 Duplex", "DL360 G9 Simplex", "DL360 G9 Duplex" };
                    }
                    break;
                default:
                    break;
            }
            return serverlist;
        }

        private string[] GetLocationsList()
        {
            string[] locationsList = null;
            List<int> locationNumList;
            // The configuration flag decides whether every switch location is offered or only the
            // locations already selected.
            if (HVConfig.Instance.DrawAllLocations)
            {
                locationNumList = mhvDiagramDataset.GetSwitchLocations();
            }
            else
            {
                locationNumList = mhvDiagramDataset.SelectedLocations;
            }
         
            if (locationNumList != null && locationNumList.Count > 0)
            {
                // For example, three locations give a four-slot array with the last slot left
                // null, which SetLocationsValues skips.
                locationsList = new string[locationNumList.Count + 1]; //add an empty string

                string locationDesc;
                int cnt = 0;
                foreach (int num in locationNumList)
                {
                    string name = mhvDiagramDataset.GetLocationName(num);
                    // Each entry is formatted as "number : name", such as "3 : Warehouse";
                    // SetLocationsValues relies on this format for preselection.
                    locationDesc = num.ToString() + " : " + name;
                    locationsList[cnt] = locationDesc;
                    cnt++;
                }
            }
            return locationsList;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base call releases the form's
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both combo boxes and labels start hidden until the constructor fills them. Because
        /// AcceptButton is the OK button, pressing Enter runs the same click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.selectionbox = new ComboBox();
            this.mLabelSelectCMType = new Label();
            this.Ok_serverselect = new Button();
            this.mLabelSelectLocations = new Label();
            this.locationSelectionBox = new ComboBox();
            this.serverSelect_Cancel = new Button();
            this.SuspendLayout();
            // 
            // selectionbox
            // 
            this.selectionbox.FormattingEnabled = true;
            this.selectionbox.Location = new Point(207, 85);
            this.selectionbox.Name = "selectionbox";
            this.selectionbox.Size = new Size(165, 21);
            this.selectionbox.TabIndex = 0;
            this.selectionbox.Visible = false;
            // 
            // mLabelSelectCMType
            // 
            this.mLabelSelectCMType.AutoSize = true;
            this.mLabelSelectCMType.Location = new Point(24, 88);
            this.mLabelSelectCMType.Name = "mLabelSelectCMType";
            this.mLabelSelectCMType.Size = new Size(135, 13);
            this.mLabelSelectCMType.TabIndex = 1;
            this.mLabelSelectCMType.Text = "Select the CM Server Type";
            this.mLabelSelectCMType.Visible = false;
            // 
            // Ok_serverselect
            // 
            this.Ok_serverselect.Location = new Point(119, 142);
            this.Ok_serverselect.Name = "Ok_serverselect";
            this.Ok_serverselect.Size = new Size(75, 23);
            this.Ok_serverselect.TabIndex = 2;
            this.Ok_serverselect.Text = "OK";
            this.Ok_serverselect.UseVisualStyleBackColor = true;
            this.Ok_serverselect.Click += new EventHandler(this.Ok_serverselect_Click);
            // 
            // mLabelSelectLocations
            // 
            this.mLabelSelectLocations.AutoSize = true;
            this.mLabelSelectLocations.Location = new Point(24, 41);
            this.mLabelSelectLocations.Name = "mLabelSelectLocations";
            this.mLabelSelectLocations.Size = new Size(128, 13);
            this.mLabelSelectLocations.TabIndex = 3;
            this.mLabelSelectLocations.Text = "Select Main Site Location";
            this.mLabelSelectLocations.Visible = false;
            // 
            // locationSelectionBox
            // 
            this.locationSelectionBox.FormattingEnabled = true;
            this.locationSelectionBox.Location = new Point(207, 38);
            this.locationSelectionBox.Name = "locationSelectionBox";
            this.locationSelectionBox.Size = new Size(165, 21);
            this.locationSelectionBox.TabIndex = 4;
            this.locationSelectionBox.Visible = false;
            // 
            // serverSelect_Cancel
            // 
            this.serverSelect_Cancel.DialogResult = DialogResult.Cancel;
            this.serverSelect_Cancel.Location = new Point(212, 142);
            this.serverSelect_Cancel.Name = "serverSelect_Cancel";
            this.serverSelect_Cancel.Size = new Size(75, 23);
            this.serverSelect_Cancel.TabIndex = 5;
            this.serverSelect_Cancel.Text = "Cancel";
            this.serverSelect_Cancel.UseVisualStyleBackColor = true;
            // 
            // MediaServerSelect
            // 
            this.AcceptButton = this.Ok_serverselect;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(401, 196);
            this.Controls.Add(this.serverSelect_Cancel);
            this.Controls.Add(this.locationSelectionBox);
            this.Controls.Add(this.mLabelSelectLocations);
            this.Controls.Add(this.Ok_serverselect);
            this.Controls.Add(this.mLabelSelectCMType);
            this.Controls.Add(this.selectionbox);
            this.MinimizeBox = false;
            this.Name = "MediaServerSelect";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Selection Form";
            this.Load += new EventHandler(this.MediaServerSelect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Galdevia.ProVision.MMT.MMTData;

    /// <summary>
    /// Summary description for Win32TimeZoneComboBox.
    /// </summary>
    public class Win32TimeZoneComboBox : ComboBox
    {
        private string m_localTimeZone = null;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Win32TimeZoneComboBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // DropDownList means Text can only take an item's value; setting any other text leaves
            // the selection unchanged.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            Items.Clear();
            foreach (String timezone in MMTConfig.LoadTimeZone())
            {
                Items.Add(timezone);
            }
            m_localTimeZone = MMTConfig.GetLocalTimeZoneDisplayName();
            SelectDefault();
        }

        /// <summary>
        /// Hidden from the designer so it cannot serialize items over those loaded in the
        /// constructor.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ComboBox.ObjectCollection Items
        {
            get
            {
                return base.Items;
            }
        }

        /// <summary>
        /// Selects the local time zone's display name, if that name is in the loaded list.
        /// </summary>
        public void SelectDefault()
        {
            this.Text = m_localTimeZone;
        }

        /// <summary>
        /// Picks the first item that contains substring, case-sensitively; returns false and leaves
        /// the selection unchanged when none does.
        /// </summary>
        public bool SelectTimeZoneBySubstring(string substring)
        {
            foreach (string itemText in Items)
            {
                if (itemText.Contains(substring))
                {
                    this.Text = itemText;
                    return true;
                }
            }
            return false;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Win32TimeZoneComboBox
            // 
            this.Name = "Win32TimeZoneComboBox";
            this.Size = new System.Drawing.Size(299, 43);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

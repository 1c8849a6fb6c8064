using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.AACCMT.Data;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Microsoft.Office.Interop.Excel;

namespace Galdevia.ProVision.AACCMT.UI
{
    public partial class CreateTable : ProcessingDialog
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Parameterless constructor used by the Windows Forms designer.
        /// </summary>
        public CreateTable()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}

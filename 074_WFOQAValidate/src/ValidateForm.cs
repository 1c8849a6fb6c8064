using System;
using System.Windows.Forms;
using WFO_QA_Validate.Properties;
using System.Diagnostics;
using System.IO;
using Galdevia.ProVision.Common.CommonUI;

namespace WFO_QA_Validate
{
    public partial class ValidateForm : System.Windows.Forms.Form
    {
        // Function to check whether the file is open or not
        protected virtual bool IsFileinUse(FileInfo file)
        {
            FileStream stream = null;
            try
            {
                // FileShare.None fails with IOException while any other process holds the file
                // open. Other exceptions, such as UnauthorizedAccessException, are not caught and
                // reach the caller.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                // The stream is only a probe and is closed at once, so the file is free again for
                // the processing form.
                if (stream != null)
                    stream.Close();
            }
            return false;
        }

        const string strErrFileName = "Please enter a valid file";
        const string strErrCustomer = "Please enter a customer name";
        const string strErrDesc = "Please enter some description about the customer";

        public ValidateForm()
        {
            InitializeComponent();
        }

        // Opens the dialog window to select a file
        private void OnBrowseQAFile(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Open WFO QA File";
            // The first filter entry is selected by default.
            dialog.Filter = "Excel Macro-Enabled|*.xlsm|Excel x|*.xlsx|Excel |*.xls";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                tb_FileSelected.Text = dialog.FileName;
            }
        }

        // This Event-Handler is used to
        //    1. Show Customer details form if the file is a valid WFO QA file
        //    2. Create errors report if there are errors in the File.
        private void OnGetFileVerified(object sender, EventArgs e)
        {
            // Checks the installation of Excel in the User's machine
            if (!MyExcel.ExcelStarts())
            {
                WindowHelper.DisplayError("Excel is not installed on your machine." +
                                "Please install it and try again!");
                return;
            }

            // Only an empty name is rejected; whitespace passes. The description is optional.
            if (!(tb_CustomerName.Text != ""))
            {
                WindowHelper.DisplayError(strErrCustomer);
                tb_CustomerName.Focus();
                return;
            }
            if (!(tb_FileSelected.Text != ""))
            {
                WindowHelper.DisplayError(strErrFileName);
                tb_FileSelected.Focus();
                return;
            }

            // Setting fields of an uninitialised local compiles only because CustomerDetails is a
            // value type. Every field must be assigned before it is passed on.
            CustomerDetails stCustomerDetails;
            stCustomerDetails.Name = tb_CustomerName.Text;
            stCustomerDetails.Desc = tb_CustDesc.Text;
            stCustomerDetails.Filename = tb_FileSelected.Text;

            if (File.Exists(tb_FileSelected.Text))
            {
                FileInfo file = new FileInfo(tb_FileSelected.Text);
                if (!IsFileinUse(file))
                {
                    // No work is done in this page. 
                    // Only the values are passed. Starting point is ProcessingForm
                    ProcessingForm processingForm = new ProcessingForm(stCustomerDetails);
                    // ShowDialog blocks until the processing form closes, so the inputs are
                    // cleared only after validation and any report are done.
                    processingForm.ShowDialog();
                    // To clear text-boxes
                    this.tb_CustomerName.Text = "";
                    this.tb_CustDesc.Text = "";
                    this.tb_FileSelected.Text = "";
                }
                else
                {
                    WindowHelper.DisplayError("'" + tb_FileSelected.Text + "'" + " is in use");
                }
            }
            else
            {
                WindowHelper.DisplayError("File does not Exist");
                tb_FileSelected.Text = "";
            }
        }

        //Closing the form
        private void OnCancel(object sender, EventArgs e)
        {
            this.Close();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://kb.example/kb/index?page=content&id=APS100446&actp=LIST");
        }
    }
}

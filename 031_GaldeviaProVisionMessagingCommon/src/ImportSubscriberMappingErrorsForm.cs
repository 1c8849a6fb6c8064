using System.Drawing;
using System.Windows.Forms;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    /// <summary>
    /// Lists the errors found in a subscriber file, one a line, once the whole file has been
    /// checked (the senders' subscriber file validation).
    /// </summary>
    public class ImportSubscriberMappingErrorsForm : Form
    {
        private ListBox m_listBoxErrors;

        public ImportSubscriberMappingErrorsForm()
        {
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            m_listBoxErrors = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            Controls.Add(m_listBoxErrors);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
            ClientSize = new Size(460, 260);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Subscriber File Errors";
        }

        public void AddErrorItem(string error)
        {
            m_listBoxErrors.Items.Add(error);
        }

        public bool ContainsErrors()
        {
            return m_listBoxErrors.Items.Count > 0;
        }
    }
}

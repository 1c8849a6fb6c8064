using System;
using System.Windows.Forms;
using System.Drawing;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// Summary description for PromptedTextBox.
	/// </summary>
	public class PromptedTextBox : TextBox
	{
		private System.ComponentModel.IContainer components;
		public PromptedTextBox()
		{
			InitializeComponent();
			// Captured once at construction; ForeColor changes made later are overwritten when the
			// prompt hides.
			m_originalForeColor = ForeColor;
			GotFocus+= new EventHandler(PromptedTextBox_GotFocus);
			LostFocus += new EventHandler(PromptedTextBox_LostFocus);
			ReadOnlyChanged += new EventHandler(PromptedTextBox_ReadOnlyChanged);
		}

		//accepts a string prompt that will be displayed in the textbox when it isn't focused. 
		//the prompt is updated afterwards...
		public string Prompt
		{
			get { return m_prompt; }
			set 
			{ 
				m_prompt = value;
				TryShowPrompt();
			}
		}

		//the prompt color
		public Color PromptColor
		{
			get { return m_promptColor; }
			set { m_promptColor = value; }
		}

		//overriding the Text property and always returning the real value
		public override string Text
		{
			// While the prompt is shown, callers see an empty string, never the prompt text.
			get { return (m_isShowingPrompt ? string.Empty : base.Text); }
			set 
			{ 
				// Setting a non-empty value clears prompt mode first so the colour returns to
				// normal; setting empty while the prompt shows leaves the mode flag set.
				if (m_isShowingPrompt && value != string.Empty && value != null)
					TryHidePrompt();
				base.Text = value;
			}
		}

		#region Definitions
		private string m_prompt = string.Empty;
		private bool m_isShowingPrompt = false;
		private Color m_promptColor =  Color.Gray;
		private Color m_originalForeColor;
		#endregion Definitions
		#region Event Handlers
		private void PromptedTextBox_LostFocus(object sender, System.EventArgs e)
		{
			TryShowPrompt();
		}
		private void PromptedTextBox_GotFocus(object sender, System.EventArgs e)
		{
			TryHidePrompt();
		}

		private void PromptedTextBox_ReadOnlyChanged(object sender, System.EventArgs e)
		{
			// A read-only box never shows the prompt.
			if (this.ReadOnly)
				TryHidePrompt();
			else
				TryShowPrompt();
		}
		#endregion Event Handlers
		#region Internal Methods
		protected void TryShowPrompt()
		{

			// The prompt appears only when unfocused, a prompt is set and the real text is empty.
			if (!Focused && m_prompt != string.Empty)
			{
				if (Text == string.Empty || Text == null)
				{
					ForeColor = m_promptColor;
					// base.Text is used so the overridden setter does not clear prompt mode.
					base.Text = m_prompt;
					m_isShowingPrompt = true;
				}
			}
		}

		protected void TryHidePrompt()
		{
			if (m_isShowingPrompt)
			{
				// The flag is cleared before writing base.Text so Text reads the real value
				// afterwards.
				m_isShowingPrompt = false;
				ForeColor = m_originalForeColor;
				base.Text = string.Empty;
			}
		}
		#endregion Internal Methods
		#region Dispose Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion Component Designer generated code
		#endregion Dispose Methods
	}
}

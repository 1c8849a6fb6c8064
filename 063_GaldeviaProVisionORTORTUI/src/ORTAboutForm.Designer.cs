namespace Galdevia.ProVision.ORT.ORTUI
{
	partial class ORTAboutForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ORTAboutForm));
			((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
			this.SuspendLayout();
			// 
			// m_labelTMT
			// 
			this.m_labelTMT.Text = "Renumbering Tool {0}.{1}";
			// 
			// m_pictureTMT
			// 
			this.m_pictureTMT.Image = global::Galdevia.ProVision.ORT.ORTUI.Properties.Resources.ort_icon;
			this.m_pictureTMT.Size = new System.Drawing.Size(56, 55);
			this.m_pictureTMT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// ORTAboutForm
			// 
			this.ClientSize = new System.Drawing.Size(474, 224);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ORTAboutForm";
			this.Text = "About Renumbering Tool";
			((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}

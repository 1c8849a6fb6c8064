using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// User control to support a graphical animation which could be used when 
	/// a time-consuming operation is going on
	/// </summary>
	public class AnimationControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Array of frames comprising the animation
		/// </summary>
		private Bitmap m_bitmap;

		/// <summary>
		/// Number of frames in the animation
		/// </summary>
		private int m_nFrames;

		/// <summary>
		/// Next frame to display.  Set to -1 if the animation is supposed to stop
		/// </summary>
		private int m_nextFrame;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Windows Timer control used for the animation
		/// </summary>
		private System.Windows.Forms.Timer m_animationTimer;

		/// <summary>
		/// Constructor
		/// </summary>
		public AnimationControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// initialize member variables
			m_nextFrame = -1;
		}

		/// <summary>
		/// Start the animation
		/// </summary>
		public void StartAnimation()
		{
			// Rewinds to the first frame before enabling, so the first tick draws frame 0 even
			// after a stop.
			m_nextFrame = 0;
			m_animationTimer.Enabled = true;
		}

		/// <summary>
		/// Stop the animation
		/// </summary>
		public void StopAnimation()
		{
			// The -1 sentinel also makes any tick already queued turn the timer off instead of
			// drawing.
			m_nextFrame = -1;
			m_animationTimer.Enabled = false;
		}

		/// <summary>
		/// Accessor to set the bitmap
		/// </summary>
		public Bitmap Bitmap
		{
			get
			{
				return m_bitmap;
			}

			set
			{
				m_bitmap = value;
			}
		}

		/// <summary>
		/// Accessor to set the number of frames
		/// </summary>
		public int FramesCount
		{
			get
			{
				return m_nFrames;
			}

			// Must be positive before StartAnimation; zero makes the frame width division and the
			// modulo throw.
			set
			{
				m_nFrames = value;
			}
		}

		/// <summary>
		/// Draw the next frame.
		/// </summary>
		private void DrawFrame()
		{
			// Advances with wrap-around: with 4 frames the order is 0, 1, 2, 3, 0.
			Draw(m_nextFrame);
			m_nextFrame ++;
			m_nextFrame %= m_nFrames;
		}

		/// <summary>
		/// Draw the given frame
		/// </summary>
		/// <param name="iframe">frame to draw</param>
		private void Draw(int iframe)
		{
			// Frames sit side by side in one strip of equal widths. A 130-pixel strip of 4 frames
			// gives 32-pixel frames, frame 2 starts at x = 64, and the last 2 columns are never
			// shown.
			int nFrameWidth = m_bitmap.Width / m_nFrames;
			int nFrameHeight = m_bitmap.Height;

			int nSourceLeft = iframe * nFrameWidth;

			// write to the screen
			Rectangle srcRect = new Rectangle(nSourceLeft, 0, nFrameWidth, nFrameHeight);
			using (Graphics g = this.CreateGraphics())
				g.DrawImage(m_bitmap, 0, 0, srcRect, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Implements the handler for the m_animationTimer_Tick event.
		/// </summary>
		/// <param name="sender">object invoking the event</param>
		/// <param name="e">event arguments</param>
		private void m_animationTimer_Tick(object sender, System.EventArgs e)
		{
			if(m_nextFrame != -1)
			{
				DrawFrame();
			}
			else
			{
				m_animationTimer.Enabled = false;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// A repaint always shows frame 0, even mid-animation, until the next tick draws over it.
		/// </summary>
		private void AnimationControl_Paint(object sender, PaintEventArgs e)
		{
			// draw the animation if possible
			if(m_bitmap != null && m_nFrames > 0)
				Draw(0);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_animationTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// m_animationTimer
			// 
			this.m_animationTimer.Tick += new System.EventHandler(this.m_animationTimer_Tick);
			// 
			// AnimationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AnimationControl";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.AnimationControl_Paint);
			this.ResumeLayout(false);

		}
		#endregion
	} //end class AnimationControl
} //end namespace

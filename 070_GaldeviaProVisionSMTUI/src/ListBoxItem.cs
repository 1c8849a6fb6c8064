using System.Drawing;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Allows an image to be stored with text in each Listbox item
	/// </summary>
	public class ListBoxItem
	{
		/// <summary>
		/// The text is fixed at construction and has no setter; only the image can be swapped
		/// later.
		/// </summary>
		private string m_text;
		private Image m_image;


		public ListBoxItem(Image myImage, string myText)
		{
			m_text = myText;
			m_image = myImage;
		}

		/// <summary>
		/// using set/get methods instesad of public varibales to allow status icons to be changed
		/// </summary>
		/// 
		public Image MyImage
		{
			get{return m_image;}
			// Replacing the image does not redraw the list; the owning list box must repaint to
			// show it.
			set{m_image = value;}
		}

		public string MyText
		{
			get{return m_text;}
		}
	}
}

using System;

namespace Galdevia.ProVision.Common.CommonModel
{
	/// <summary>
	/// Event data for a user input request raised by a step.
	/// </summary>
	public class UserInputEventArgs : EventArgs
	{
		string m_inputName;
		BaseStep m_step;

		/// <summary>
		/// Identifies which input is being requested and which step asked for it.
		/// </summary>
		public UserInputEventArgs(string inputName, BaseStep step)
		{
			m_inputName = inputName;
			m_step = step;
		}

		public string InputName
		{
			get {return m_inputName;}
		}

		public BaseStep Step
		{
			get {return m_step;}
		}
	}
}

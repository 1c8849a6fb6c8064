/*
 * Lists what a display must offer: error and warning messages, a save prompt, show and hide, close
 * and save hooks, and step-based progress.
 */
using System.Windows.Forms;

namespace Galdevia.ProVision.PVNExcelViewer
{
	public interface IDisplay
	{
		void Error(string sMsg);
		void Error(string title, string message);
		void Warning(string sMsg);
		System.Windows.Forms.DialogResult ContinueSaveDialog(string sProblem, string sKey);
		void HideForm();
		void ShowForm();
		DialogResult OnClose();
		void OnSaveExcel();
		void OnSaveData();
		void InitDisplay(int iStepCnt, string strText);
		void Step();
	}
}

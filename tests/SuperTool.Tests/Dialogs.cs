using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ProVision.Tests
{
	// Answers the modal dialogs a job opens, the way a user does, while the job runs on this thread:
	// a message box is closed (its text is kept), or given the button reply picks for its text, any other
	// dialog is handed to answer.
	public static class Dialogs
	{
		public static List<string> Run(Action job, Action<Form> answer = null, Func<string, DialogResult> reply = null)
		{
			List<string> messages = new List<string>();
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					if (dialog.GetType().Name == "MessageBoxForm")
					{
						string text = (string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
						messages.Add(text);
						if (reply == null)
							dialog.Close();
						else
							dialog.DialogResult = reply(text);
					}
					else if (answer != null)
					{
						answer(dialog);
					}
				}
			};
			timer.Start();
			try
			{
				job();
			}
			finally
			{
				timer.Dispose();
			}
			return messages;
		}

		// Answers a file dialog (Mono's) with a file name.
		public static void ChooseFile(Form dialog, string fileName)
		{
			Control combo = All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
			combo.Text = fileName;
			All(dialog).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
		}

		// A form's own field (a control), looked up from its class down to its bases.
		public static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(name);
		}

		// Calls a form's own method, an event handler with the owner and no event data.
		public static object Call(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null)
					return method.Invoke(owner, method.GetParameters().Length == 0 ? null : new object[] { owner, EventArgs.Empty });
			}
			throw new MissingMethodException(name);
		}

		// A workbook the Excel stand-in saved, in its plain text: "[Sheet] name", then its rows, cells separated by tabs.
		public static Dictionary<string, List<string[]>> Workbook(string file)
		{
			Dictionary<string, List<string[]>> book = new Dictionary<string, List<string[]>>();
			List<string[]> rows = null;
			foreach (string line in System.IO.File.ReadAllLines(file))
			{
				if (line.StartsWith("[Sheet] "))
					book.Add(line.Substring(8), rows = new List<string[]>());
				else
					rows.Add(line.Split('\t'));
			}
			return book;
		}

		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in All(child))
					yield return grandChild;
			}
		}
	}
}

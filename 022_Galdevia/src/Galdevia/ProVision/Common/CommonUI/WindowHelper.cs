using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonData;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.Common.CommonUI
{
	/// <summary>
	/// Window utilities the ProVision tools share: message boxes, the tree of ProVision projects
	/// (BaseConfig.PVProjectsPath\project.prj\device.swi\config.cfg), file and help viewing and the
	/// single-instance helpers. Tools derive their own helpers from it.
	/// </summary>
	public class WindowHelper
	{
		// Image indices of the project tree: closed and open project, device and configuration.
		public const int PROJECT_IMAGE = 0;
		public const int SWITCH_IMAGE = 2;
		public const int CONFIG_IMAGE = 4;
		// The MIMETO report selects a project's site files; their nodes take this image.
		public const int MIMETO_DEVICE_IMAGE = 26;

		private const string DEFAULT_DEVICE_EXTENSION = ".swi";
		private const string PROJECT_EXTENSION = ".prj";
		private const string CONFIG_EXTENSION = ".cfg";
		private const string SMGR_EXTENSION = ".smi";

		#region Message boxes

		public static void DisplayError(string message)
		{
			MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void DisplayError(string format, params object[] args)
		{
			DisplayError(string.Format(format, args));
		}

		public static void DisplayInfo(string message)
		{
			MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void DisplayWarning(string message)
		{
			MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void DisplayWarning(string format, params object[] args)
		{
			DisplayWarning(string.Format(format, args));
		}

		public static DialogResult DisplayConfirmation(string message)
		{
			return MessageBox.Show(message, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static DialogResult DisplayConfirmation(string format, params object[] args)
		{
			return DisplayConfirmation(string.Format(format, args));
		}

		#endregion

		#region Files and help

		/// <summary>
		/// Opens the file with the program the desktop uses for it. Where there is none, the user
		/// is told where the file is.
		/// </summary>
		public static void OpenFileInDefaultEditor(string fileName)
		{
			try
			{
				Process.Start(fileName);
			}
			catch (Exception ex)
			{
				DisplayError("Cannot open '{0}'!\n{1}", fileName, ex.Message);
			}
		}

		/// <summary>
		/// Shows the help file. There is no help viewer with topics here, so the file is opened
		/// whole; topic and navigator are not used.
		/// </summary>
		public static void DisplayHelpFile(Control owner, string helpPath, HelpNavigator navigator, object topic, string caption)
		{
			if (helpPath == null || !File.Exists(helpPath))
			{
				DisplayError("The {0} help file '{1}' cannot be found!", caption, helpPath);
				return;
			}
			OpenFileInDefaultEditor(helpPath);
		}

		#endregion

		#region Single instance

		/// <summary>
		/// True when another running copy holds the mutex.
		/// </summary>
		public static bool AppExists(string name, Mutex mutex)
		{
			try
			{
				return !mutex.WaitOne(0, false);
			}
			catch (AbandonedMutexException)
			{
				return false;
			}
		}

		/// <summary>
		/// A message number for the name, in the range of registered window messages.
		/// </summary>
		public static uint RegisterWindowMessage(string name)
		{
			uint hash = 0;
			foreach (char c in name)
			{
				hash = hash * 31 + c;
			}
			return 0xC000 + hash % 0x4000;
		}

		/// <summary>
		/// Window messages do not reach other programs here, so the running copy cannot be asked
		/// to come forward: false.
		/// </summary>
		public static bool BroadcastMessage(uint message)
		{
			return false;
		}

		public static void ActivateWind(Form form)
		{
			if (form.WindowState == FormWindowState.Minimized)
			{
				form.WindowState = FormWindowState.Normal;
			}
			form.Activate();
		}

		#endregion

		#region ProVision project tree

		public static void PopulateTreeView(TreeView tree)
		{
			PopulateTreeView(tree, new string[] { DEFAULT_DEVICE_EXTENSION });
		}

		/// <summary>
		/// Fills the tree with the ProVision projects, their devices of the given kinds and the
		/// devices' configurations. Nodes show the names; each Tag holds the path relative to the
		/// projects folder, e.g. "Lab.prj\Sw1.swi\Cfg1.cfg".
		/// </summary>
		public static void PopulateTreeView(TreeView tree, params string[] deviceExtensions)
		{
			FillTree(tree, deviceExtensions, SWITCH_IMAGE, true);
		}

		/// <summary>
		/// Fills the tree and selects the configuration at configPath (relative to the projects
		/// folder); with validateConfigPath only where that folder exists, else a configuration
		/// not there yet (one an archive holds) is shown too.
		/// </summary>
		public static void PopulateTreeView(TreeView tree, string configPath, bool validateConfigPath)
		{
			PopulateTreeView(tree);
			if (string.IsNullOrEmpty(configPath))
			{
				return;
			}
			if (validateConfigPath && !Directory.Exists(Path.Combine(BaseConfig.PVProjectsPath, configPath)))
			{
				return;
			}
			TreeNode node = FindNode(tree.Nodes, configPath);
			if (node == null && !validateConfigPath)
			{
				node = AddNodes(tree.Nodes, null, configPath.Split('\\'), 0);
			}
			if (node != null)
			{
				tree.SelectedNode = node;
				node.EnsureVisible();
			}
		}

		/// <summary>
		/// Projects and the site files of each (&lt;project&gt;_&lt;time&gt; with one of the given
		/// extensions, in the project's folder, as the Cloud Configuration Parser writes them);
		/// only the files can be chosen. A file node's Tag is its path under the projects folder.
		/// </summary>
		public static void PopulateMIMETOTreeView(TreeView tree, string[] fileExtensions)
		{
			FillTree(tree, new string[0], SWITCH_IMAGE, false);
			foreach (TreeNode projectNode in tree.Nodes)
			{
				foreach (string extension in fileExtensions)
				{
					string[] files = Directory.GetFiles(Path.Combine(BaseConfig.PVProjectsPath, (string)projectNode.Tag), projectNode.Text + "_*" + extension);
					Array.Sort(files, StringComparer.OrdinalIgnoreCase);
					foreach (string file in files)
					{
						TreeNode fileNode = new TreeNode(Path.GetFileName(file), MIMETO_DEVICE_IMAGE, MIMETO_DEVICE_IMAGE);
						fileNode.Tag = projectNode.Tag + "\\" + Path.GetFileName(file);
						projectNode.Nodes.Add(fileNode);
					}
				}
			}
		}

		/// <summary>
		/// The ProVision projects only.
		/// </summary>
		public static void PopulateCCPTreeView(TreeView tree)
		{
			FillTree(tree, new string[0], SWITCH_IMAGE, false);
		}

		private static void FillTree(TreeView tree, string[] deviceExtensions, int deviceImage, bool withConfigs)
		{
			tree.BeginUpdate();
			tree.Nodes.Clear();
			string root = BaseConfig.PVProjectsPath;
			foreach (string project in SortedDirectories(root, "*" + PROJECT_EXTENSION))
			{
				TreeNode projectNode = NewNode(project, Path.GetFileName(project), PROJECT_IMAGE);
				tree.Nodes.Add(projectNode);
				foreach (string extension in deviceExtensions)
				{
					foreach (string device in SortedDirectories(project, "*" + extension))
					{
						TreeNode deviceNode = NewNode(device, projectNode.Tag + "\\" + Path.GetFileName(device), deviceImage);
						projectNode.Nodes.Add(deviceNode);
						if (!withConfigs)
						{
							continue;
						}
						foreach (string config in SortedDirectories(device, "*" + CONFIG_EXTENSION))
						{
							deviceNode.Nodes.Add(NewNode(config, deviceNode.Tag + "\\" + Path.GetFileName(config), CONFIG_IMAGE));
						}
					}
				}
			}
			tree.EndUpdate();
		}

		private static string[] SortedDirectories(string path, string pattern)
		{
			if (!Directory.Exists(path))
			{
				return new string[0];
			}
			string[] directories = Directory.GetDirectories(path, pattern);
			Array.Sort(directories, StringComparer.OrdinalIgnoreCase);
			return directories;
		}

		private static TreeNode NewNode(string folder, string relativePath, int image)
		{
			TreeNode node = new TreeNode(Path.GetFileNameWithoutExtension(folder), image, image + 1);
			node.Tag = relativePath;
			return node;
		}

		/// <summary>
		/// Makes the missing nodes of a project\device\configuration path; gives the configuration's.
		/// </summary>
		private static TreeNode AddNodes(TreeNodeCollection nodes, string parentPath, string[] names, int level)
		{
			string path = parentPath == null ? names[level] : parentPath + "\\" + names[level];
			TreeNode node = FindNode(nodes, path);
			if (node == null)
			{
				node = NewNode(names[level], path, level == 0 ? PROJECT_IMAGE : level == 1 ? SWITCH_IMAGE : CONFIG_IMAGE);
				nodes.Add(node);
			}
			return level == names.Length - 1 ? node : AddNodes(node.Nodes, path, names, level + 1);
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, string relativePath)
		{
			foreach (TreeNode node in nodes)
			{
				if (string.Equals((string)node.Tag, relativePath, StringComparison.OrdinalIgnoreCase))
				{
					return node;
				}
				TreeNode found = FindNode(node.Nodes, relativePath);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Selects the configuration given by project, device and configuration names.
		/// </summary>
		public static void SelectTreeNode(TreeView tree, string project, string switchName, string config)
		{
			foreach (TreeNode projectNode in tree.Nodes)
			{
				if (projectNode.Text != project)
				{
					continue;
				}
				foreach (TreeNode switchNode in projectNode.Nodes)
				{
					if (switchNode.Text != switchName)
					{
						continue;
					}
					foreach (TreeNode configNode in switchNode.Nodes)
					{
						if (configNode.Text == config)
						{
							tree.SelectedNode = configNode;
							configNode.EnsureVisible();
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Path of the selected configuration relative to the projects folder; null when no
		/// configuration is selected. A new configuration, named in a tree not read from the
		/// projects folder, gets the path its project, device and own names give.
		/// </summary>
		public static string GetConfig(TreeView tree)
		{
			TreeNode node = tree.SelectedNode;
			if (node == null || node.ImageIndex != CONFIG_IMAGE)
			{
				return null;
			}
			return node.Tag != null ? (string)node.Tag : node.Parent.Parent.Text + PROJECT_EXTENSION + "\\" + node.Parent.Text + DEFAULT_DEVICE_EXTENSION + "\\" + node.Text + CONFIG_EXTENSION;
		}

		/// <summary>
		/// As GetConfig, for a configuration under a device of any kind; empty when none is
		/// selected.
		/// </summary>
		public static string GetConfigAny(TreeView tree)
		{
			return GetConfig(tree) ?? string.Empty;
		}

		/// <summary>
		/// Path of the project of the selected node, relative to the projects folder.
		/// </summary>
		public static string GetProject(TreeView tree)
		{
			TreeNode node = tree.SelectedNode;
			if (node == null)
			{
				return null;
			}
			while (node.Parent != null)
			{
				node = node.Parent;
			}
			return (string)node.Tag;
		}

		/// <summary>
		/// The selected node's path under the projects folder (its Tag), or its text where it has
		/// none.
		/// </summary>
		public static string GetText(TreeView tree)
		{
			return tree.SelectedNode == null ? null : (string)tree.SelectedNode.Tag ?? tree.SelectedNode.Text;
		}

		/// <summary>
		/// The configurations of the selected project: those of SMGR devices (.smi) go to
		/// smgrConfigList, the others are returned.
		/// </summary>
		public static ArrayList GetAllConfigs(TreeView tree, out ArrayList smgrConfigList)
		{
			ArrayList configList = new ArrayList();
			smgrConfigList = new ArrayList();
			TreeNode node = tree.SelectedNode;
			while (node != null && node.Parent != null)
			{
				node = node.Parent;
			}
			if (node == null)
			{
				return configList;
			}
			foreach (TreeNode deviceNode in node.Nodes)
			{
				foreach (TreeNode configNode in deviceNode.Nodes)
				{
					string path = (string)configNode.Tag;
					if (path.IndexOf(SMGR_EXTENSION, StringComparison.OrdinalIgnoreCase) >= 0)
					{
						smgrConfigList.Add(path);
					}
					else
					{
						configList.Add(path);
					}
				}
			}
			return configList;
		}

		/// <summary>
		/// A project name must be given and must be usable as a file name; otherwise the user is
		/// told why and false is returned.
		/// </summary>
		public static bool ValidateProjectName(string name)
		{
			if (name == null || name.Trim().Length == 0)
			{
				DisplayError("Please enter a project name.");
				return false;
			}
			if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
			{
				DisplayError("The project name '{0}' cannot contain any of the characters \\ / : * ? \" < > |", name);
				return false;
			}
			return true;
		}

		#endregion

		#region Lists and grids

		/// <summary>
		/// Lists the names (without extension) of the files with the extension in the folder.
		/// </summary>
		public static void PopulateListView(ListView list, string path, string extension)
		{
			list.Items.Clear();
			foreach (string name in FileNames(path, extension))
			{
				list.Items.Add(name);
			}
		}

		public static void PopulateComboBox(ComboBox combo, string path, string extension)
		{
			combo.Items.Clear();
			foreach (string name in FileNames(path, extension))
			{
				combo.Items.Add(name);
			}
		}

		private static string[] FileNames(string path, string extension)
		{
			if (!Directory.Exists(path))
			{
				return new string[0];
			}
			string[] files = Directory.GetFiles(path, "*" + extension);
			for (int i = 0; i < files.Length; i++)
			{
				files[i] = Path.GetFileNameWithoutExtension(files[i]);
			}
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			return files;
		}

		/// <summary>
		/// The grid's vertical scroll bar (DataGrid keeps it in a protected property).
		/// </summary>
		public static VScrollBar GetVScrollBar(DataGrid grid)
		{
			return typeof(DataGrid).GetProperty("VertScrollBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid, null) as VScrollBar;
		}

		/// <summary>
		/// Copies the rows of the view, in the grid's columns, to the clipboard as tab separated
		/// text with a header line.
		/// </summary>
		public static void DataGridCopy(DataGrid grid, GridColumnStylesCollection columns, DataView view)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < columns.Count; i++)
			{
				text.Append(i > 0 ? "\t" : "").Append(columns[i].HeaderText);
			}
			text.AppendLine();
			foreach (DataRowView row in view)
			{
				for (int i = 0; i < columns.Count; i++)
				{
					text.Append(i > 0 ? "\t" : "").Append(row[columns[i].MappingName]);
				}
				text.AppendLine();
			}
			Clipboard.SetDataObject(text.ToString(), true);
		}

		public static void DataGridViewCopy(DataGridView grid)
		{
			DataObject content = grid.GetClipboardContent();
			if (content != null)
			{
				Clipboard.SetDataObject(content, true);
			}
		}

		/// <summary>
		/// Pastes tab separated clipboard text into the grid from the current cell on.
		/// </summary>
		public static void DataGridViewPaste(DataGridView grid)
		{
			if (grid.CurrentCell == null || !Clipboard.ContainsText())
			{
				return;
			}
			string[] lines = Clipboard.GetText().TrimEnd('\r', '\n').Split('\n');
			for (int r = 0; r < lines.Length && grid.CurrentCell.RowIndex + r < grid.RowCount; r++)
			{
				string[] values = lines[r].TrimEnd('\r').Split('\t');
				for (int c = 0; c < values.Length && grid.CurrentCell.ColumnIndex + c < grid.ColumnCount; c++)
				{
					DataGridViewCell cell = grid[grid.CurrentCell.ColumnIndex + c, grid.CurrentCell.RowIndex + r];
					if (!cell.ReadOnly)
					{
						cell.Value = values[c];
					}
				}
			}
		}

		#endregion
	}
}

// Stand-in for the device and switch objects of the ProVision table engine (COM library PVN: IDevice, Device,
// DeviceClass, Switch, SwitchClass). A ProVision node (project, switch, config folder) keeps its properties in
// "<folder>\<folder name>.hid", lines of key=value; its "Type" key is the device's software type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace PVN
{
	public interface IDevice
	{
		void OpenDevice(string path);
		void CloseDevice();
		string type { get; }
		void Update(string nickname, string deviceName);
	}

	[ComImport, Guid("8A3D5F21-4C6B-4E97-B1D0-7E2F9C4A6B38"), CoClass(typeof(DeviceClass))]
	public interface Device : IDevice
	{
	}

	public class DeviceClass : Device
	{
		private string m_type = string.Empty;

		public void OpenDevice(string path)
		{
			m_type = HidFile.GetField(HidFile.PathOf(path), "Type");
		}

		public void CloseDevice()
		{
			m_type = string.Empty;
		}

		public string type
		{
			get { return m_type; }
		}

		// Connectivity information is refreshed from a live device; there is none here, so nothing changes.
		public void Update(string nickname, string deviceName)
		{
		}
	}

	[ComImport, Guid("3C9E1B74-5D2A-4F8C-A6E3-1B4D7F0C9E52"), CoClass(typeof(SwitchClass))]
	public interface Switch
	{
		string GetType(string hidPath);
		void SetType(string hidPath, string type);
		void GetDeviceType(string path, ref int deviceType);
	}

	public class SwitchClass : Switch
	{
		public string GetType(string hidPath)
		{
			return HidFile.GetField(hidPath, "Type");
		}

		public void SetType(string hidPath, string type)
		{
			HidFile.SetField(hidPath, "Type", type);
		}

		// No numeric device type is kept in the node files, so deviceType is left as the caller set it.
		public void GetDeviceType(string path, ref int deviceType)
		{
		}
	}

	internal static class HidFile
	{
		public static string PathOf(string folder)
		{
			folder = folder.TrimEnd('\\', '/');
			return Path.Combine(folder, folder.Substring(folder.LastIndexOfAny(new char[] { '\\', '/' }) + 1) + ".hid");
		}

		// A missing file throws; a missing key gives "".
		public static string GetField(string hidPath, string key)
		{
			foreach (string line in File.ReadAllLines(hidPath))
			{
				string[] tokens = line.Split(new char[] { '=' }, 2);
				if (tokens.Length > 1 && tokens[0] == key)
					return tokens[1];
			}
			return string.Empty;
		}

		public static void SetField(string hidPath, string key, string value)
		{
			List<string> lines = new List<string>();
			if (File.Exists(hidPath))
				lines.AddRange(File.ReadAllLines(hidPath));
			int i = lines.FindIndex(line => line.StartsWith(key + "="));
			if (i < 0)
				lines.Add(key + "=" + value);
			else
				lines[i] = key + "=" + value;
			File.WriteAllLines(hidPath, lines.ToArray());
		}
	}
}

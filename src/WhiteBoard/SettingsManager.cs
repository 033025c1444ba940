/*
 * Keeps the main window's bounds and maximized flag in a small binary file under the user's
 * application data folder. The constructor builds the folder and file paths once and sets disabled
 * if that fails. load fills settings from the file and save writes it back in the same field
 * order, so load must run first to create settings.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace WhiteBoard
{
	/// <summary>
	/// Summary description for SettingsManager.
	/// </summary>
	public class SettingsManager
	{
		
		public Settings settings;
		public string fileName = "whiteboard.bin";
		public string appFolder = "RalvoZaWhiteBoard";
		public string dirPath = "";
		public string filePath = "";
		public bool disabled = false;

		public SettingsManager()
		{
			try
			{
				//Path for settings data file: ~/Application Data/RalvoZaWhiteBoard/whiteboard.bin
				string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				dirPath = Path.Combine(appDataPath,appFolder);
				filePath = Path.Combine(dirPath,fileName);
			}
			catch(Exception)
			{
				//Disable save and load.
				disabled = true;
			}
		}

		public void save()
		{			
			try
			{
				if (!Directory.Exists(dirPath))
				{
					Directory.CreateDirectory(dirPath);
				}
				// FileMode.Create truncates any earlier file, so a shorter write leaves no stale
				// trailing bytes.
				using (Stream stream = new FileStream(filePath,FileMode.Create,FileAccess.Write, FileShare.None))
				{
					BinaryWriter writer = new BinaryWriter(stream);
					// The layout is four Int32 values (X, Y, Width, Height) followed by one
					// Boolean byte, 17 bytes in all; load reads them in exactly this order.
					writer.Write(settings.bounds.X);
					writer.Write(settings.bounds.Y);
					writer.Write(settings.bounds.Width);
					writer.Write(settings.bounds.Height);
					writer.Write(settings.maximized);
					writer.Flush();
				}
			}			
			catch(Exception ex)
			{
				// Write errors are shown to the user, whereas load silently ignores its errors.
				MessageBox.Show(ex.ToString());
			}
		}

		public bool load()
		{
			bool result = false;
			try
			{
				// settings is replaced even when no file exists, so callers get an empty rectangle
				// and false rather than null; result becomes true only after every field has been
				// read.
				settings = new Settings();
				if (File.Exists(filePath))
				{
					using (Stream stream = new FileStream(filePath,FileMode.Open,FileAccess.Read, FileShare.Read))
					{
						BinaryReader reader = new BinaryReader(stream);
						int x = reader.ReadInt32();
						int y = reader.ReadInt32();
						int width = reader.ReadInt32();
						int height = reader.ReadInt32();
						settings.bounds = new Rectangle(x,y,width,height);
						settings.maximized = reader.ReadBoolean();
					}
					result = true;
				}
			}			
			catch(Exception)
			{//Ignore errors
			}
			return result;
		}

		[Serializable()]
		public class Settings
		{
			public Rectangle bounds;
			public bool maximized;
		}
	}
}

/*
 * Drives the whiteboard program end to end in a live message loop: each test builds a MainForm,
 * shows it, then clicks tools, drags on the board frame and presses keys by invoking the protected
 * Control handlers through reflection, and checks the surface bitmap, window state and files.
 * Private fields of the form and its controls are reached by name through Get, so renaming such a
 * field breaks these tests only at run time. SetUp deletes the board picture and settings file
 * before each test, and TearDown disposes every started form and closes its board file stream, so
 * each test begins with no saved state. Pump waits for window changes that arrive late.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

[assembly: Apartment(ApartmentState.STA)]

namespace WhiteBoard.Tests
{
	/// <summary>
	/// One test for each job in JOBS.md, through MainForm and its controls as the program joins
	/// them. Needs an X display with a window manager and HOME in a temporary folder.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Field names of the four marker rests and the eraser on the Board; J01 and J04 expect
		/// every one of them visible when no tool is held.
		/// </summary>
		private static string[] Tools = { "pictureRestRed", "pictureRestGreen", "pictureRestBlue", "pictureRestBlack", "pictureEraser" };
		/// <summary>
		/// Every form started through Start or Refused, so TearDown can dispose them and release
		/// their board file even when a test fails midway.
		/// </summary>
		private List<MainForm> forms = new List<MainForm>();
		/// <summary>
		/// Resolved when the fixture object is built, so HOME must already point at the temporary
		/// folder by then.
		/// </summary>
		private string boardFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "whiteboard.png");
		/// <summary>
		/// Taken from a fresh SettingsManager so the tests delete and check the same path the
		/// program writes.
		/// </summary>
		private string settingsFile = new SettingsManager().filePath;

		[SetUp]
		public void StartClean()
		{
			// Guards the real home folder: without it the deletes below would wipe the user's own
			// board and settings.
			Assert.That(Environment.GetEnvironmentVariable("HOME"), Does.StartWith(Path.GetTempPath()), "HOME must point at a temporary folder");
			// Removing both files gives each test a first-run start, which J01 relies on for the
			// centred 600 by 400 window and a white board.
			foreach (string file in new string[] { this.boardFile, this.settingsFile })
				if (File.Exists(file))
					File.Delete(file);
		}

		[TearDown]
		public void CloseForms()
		{
			// Each form is disposed if a test left it open, then its board file stream is closed
			// so the next test's MainForm is not refused as in J13.
			foreach (MainForm form in this.forms)
			{
				if (!form.IsDisposed)
					form.Dispose();
				EndProgram(form);
			}
			this.forms.Clear();
		}

		[Test]
		public void J01_StartOpensTheCentredBoardAndMakesAWhiteBoardFile()
		{
			MainForm form = Start();
			Rectangle screen = Screen.PrimaryScreen.WorkingArea;
			// Expected top-left of a 600 by 400 window centred in the working area; for example a
			// 1920 by 1040 area at 0,0 gives 660,320.
			Point centre = new Point(screen.Left + (screen.Width - 600) / 2, screen.Top + (screen.Height - 400) / 2);
			// Pumped because the window manager may place the window after Show has returned.
			Assert.IsTrue(Pump(() => form.Location == centre), "centred at " + form.Location);
			Assert.AreEqual(new Size(600, 400), form.Size);
			Assert.AreEqual(FormBorderStyle.None, form.FormBorderStyle);
			Assert.AreEqual("WhiteBoard", form.Text);
			Board board = Get<Board>(form, "board");
			ControlBoxButtons buttons = Get<ControlBoxButtons>(form, "controlBoxButtons1");
			foreach (string name in new string[] { "pictureFrameTop", "pictureFrameBottom", "pictureFrameLeft", "pictureFrameRight", "pictureCornerNW", "pictureCornerNE", "pictureCornerSW", "pictureCornerSE", "titleBar", "cornerResizer1" })
				Assert.IsTrue(Get<Control>(form, name).Visible, name);
			foreach (string name in new string[] { "buttonHelp", "buttonMin", "buttonMax", "buttonClose" })
				Assert.IsTrue(Get<Control>(buttons, name).Visible, name);
			foreach (string name in Tools)
				Assert.IsTrue(Get<Control>(board, name).Visible, name);
			// Same object, not an equal copy: the frame displays the surface bitmap itself.
			Assert.AreSame(Image(form), Get<PictureBox>(board, "frame").Image);
			// FileShare.ReadWrite because the running form still holds the board file open, which
			// J13 depends on.
			using (FileStream stream = new FileStream(this.boardFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (Bitmap file = new Bitmap(stream))
			{
				// The saved picture has the primary screen's size, not the 600 by 400 window's.
				Assert.AreEqual(Screen.PrimaryScreen.Bounds.Size, file.Size);
				Assert.AreEqual(Color.White.ToArgb(), file.GetPixel(300, 200).ToArgb());
			}
		}

		[Test]
		public void J02_PickedMarkerDrawsA4PixelLineInItsColour()
		{
			MainForm form = Start();
			Board board = Get<Board>(form, "board");
			Pick(form, "pictureRestRed");
			Assert.IsFalse(Get<Control>(board, "pictureRestRed").Visible);
			Assert.AreNotEqual(Cursors.Default, board.Cursor);
			Drag(form, new Point(20, 50), new Point(120, 50));
			// Rows 49 and 51 coloured but 46 and 54 white around the y=50 stroke bound the pen
			// width to about 4 pixels.
			Assert.AreEqual(Color.Red.ToArgb(), Image(form).GetPixel(70, 49).ToArgb());
			Assert.AreEqual(Color.Red.ToArgb(), Image(form).GetPixel(70, 51).ToArgb());
			Assert.AreEqual(Color.White.ToArgb(), Image(form).GetPixel(70, 46).ToArgb());
			Assert.AreEqual(Color.White.ToArgb(), Image(form).GetPixel(70, 54).ToArgb());
		}

		[Test]
		public void J03_EraserTurnsStrokesUnderTheDragWhite()
		{
			MainForm form = Start();
			Pick(form, "pictureRestBlue");
			Drag(form, new Point(20, 50), new Point(120, 50));
			Pick(form, "pictureEraser");
			// A vertical wipe across the blue line at x=70; x=110, away from it, must stay blue.
			Drag(form, new Point(70, 40), new Point(70, 60));
			Assert.AreEqual(Color.White.ToArgb(), Image(form).GetPixel(70, 50).ToArgb());
			Assert.AreEqual(Color.Blue.ToArgb(), Image(form).GetPixel(110, 50).ToArgb());
		}

		[Test]
		public void J04_ClickOnThePickedToolsSlotPutsItBack()
		{
			MainForm form = Start();
			Board board = Get<Board>(form, "board");
			Pick(form, "pictureRestGreen");
			// The empty slot takes the picked tool's bounds and sits at child index 0, in front,
			// so it is what receives the click.
			Control slot = Get<Control>(board, "pictureMarkerRest");
			Assert.AreEqual(Get<Control>(board, "pictureRestGreen").Bounds, slot.Bounds);
			Assert.AreEqual(0, board.Controls.GetChildIndex(slot));
			Raise(slot, "OnClick", EventArgs.Empty);
			foreach (string name in Tools)
				Assert.IsTrue(Get<Control>(board, name).Visible, name);
			// Once the tool is back the cursor is Arrow and the drag below must leave the board
			// white, as nothing is held.
			Assert.AreEqual(Cursors.Arrow, board.Cursor);
			Drag(form, new Point(20, 50), new Point(120, 50));
			Assert.AreEqual(Color.White.ToArgb(), Image(form).GetPixel(70, 50).ToArgb());
		}

		[Test]
		public void J05_TypedTextAppearsInPenColourWithEnterAndBackspace()
		{
			MainForm form = Start();
			Board board = Get<Board>(form, "board");
			Pick(form, "pictureRestRed");
			// A one-point drag is a click on the board at 100,100, which sets where the text
			// starts.
			Drag(form, new Point(100, 100));
			Type(board, "Hi");
			// Boxes beside the click point: the first line from y=100 and, 25 pixels lower, where
			// Enter's new line must fall.
			Rectangle firstLine = new Rectangle(104, 100, 60, 20);
			Rectangle secondLine = new Rectangle(104, 125, 60, 20);
			int first = Count(Image(form), firstLine, Color.Red);
			// More than 10 red pixels proves glyphs were drawn without tying the test to one font.
			Assert.Greater(first, 10);
			Raise(board, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Type(board, "W");
			Assert.Greater(Count(Image(form), secondLine, Color.Red), 10);
			Raise(board, "OnKeyDown", new KeyEventArgs(Keys.Back));
			// Backspace must take W away by redrawing, leaving no red on the second line while the
			// first line's count is unchanged.
			Assert.AreEqual(0, Count(Image(form), secondLine, Color.Red));
			Assert.AreEqual(first, Count(Image(form), firstLine, Color.Red));
			// A new click starts a new text, so Backspace has nothing to remove.
			Drag(form, new Point(300, 300));
			Raise(board, "OnKeyDown", new KeyEventArgs(Keys.Back));
			Assert.AreEqual(first, Count(Image(form), firstLine, Color.Red));
		}

		[Test]
		public void J06_CleanInTheHelpMenuWhitensTheBoard()
		{
			MainForm form = Start();
			Pick(form, "pictureRestBlack");
			Drag(form, new Point(20, 50), new Point(520, 300));
			// PerformClick runs the menu item's Click handlers without opening the menu.
			Get<MenuItem>(form, "menuClean").PerformClick();
			// The whole 600 by 400 area is scanned, since the stroke ran diagonally from 20,50 to
			// 520,300.
			Assert.AreEqual(0, Count(Image(form), new Rectangle(0, 0, 600, 400), Color.Black));
		}

		[Test]
		public void J07_HelpOpensAHelpWindowThatIsNotModal()
		{
			MainForm form = Start();
			Get<MenuItem>(form, "menuItemHelp").PerformClick();
			HelpBox help = null;
			// Find searches Application.OpenForms; the help window may appear only after messages
			// are pumped.
			Assert.IsTrue(Pump(() => (help = Find<HelpBox>()) != null && help.Visible));
			// The outer size, border included, around HelpBox's 452 by 418 client area.
			Assert.AreEqual(new Size(460, 445), help.Size);
			// Not modal, so the test must close it itself.
			Assert.IsFalse(help.Modal);
			string text = Get<Control>(help, "textHelp").Text;
			foreach (string word in new string[] { "marker", "eraser", "slot", "Enter", "Backspace", "Clean", "resize" })
				Assert.That(text, Does.Contain(word));
			help.Close();
		}

		[Test]
		public void J08_AboutNamesTheProgramAndItsVersionAndCloses()
		{
			MainForm form = Start();
			string shown = null;
			bool modal = false;
			// ShowDialog keeps the PerformClick below from returning until the box closes, so a
			// WinForms timer, ticking inside the dialog's own message loop, reads and closes it.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				AboutBox about = Find<AboutBox>();
				// The tick may come before the box is open; it then waits for the next 100 ms
				// tick.
				if (about == null)
					return;
				timer.Stop();
				modal = about.Modal;
				shown = Get<Control>(about, "labelName").Text + " " + Get<Control>(about, "labelVersion").Text;
				// Clicking OK ends the dialog, which lets the PerformClick call below return.
				Get<Button>(about, "buttonOK").PerformClick();
			};
			timer.Start();
			Get<MenuItem>(form, "menuItemAbout").PerformClick();
			timer.Dispose();
			Assert.IsTrue(modal);
			// The label text must carry the same version as MainForm's assembly reports.
			Assert.AreEqual("WhiteBoard Version " + typeof(MainForm).Assembly.GetName().Version, shown);
			// A closed dialog must no longer be among Application.OpenForms.
			Assert.IsNull(Find<AboutBox>());
		}

		[Test]
		public void J09_WindowButtonsMinimizeMaximizeRestoreAndClose()
		{
			MainForm form = Start();
			ControlBoxButtons buttons = Get<ControlBoxButtons>(form, "controlBoxButtons1");
			Click(buttons, "buttonMin");
			Assert.IsTrue(Pump(() => form.WindowState == FormWindowState.Minimized), "minimize");
			form.WindowState = FormWindowState.Normal;
			Assert.IsTrue(Pump(() => form.WindowState == FormWindowState.Normal));
			Click(buttons, "buttonMax");
			Assert.IsTrue(Pump(() => form.WindowState == FormWindowState.Maximized), "maximize");
			Click(buttons, "buttonMax");
			Assert.IsTrue(Pump(() => form.WindowState == FormWindowState.Normal), "restore");
			// A title double-click toggles like the maximize button: maximize, then restore.
			Raise(Get<Control>(form, "titleBar"), "OnDoubleClick", EventArgs.Empty);
			Assert.IsTrue(Pump(() => form.WindowState == FormWindowState.Maximized), "maximize by the title");
			Raise(Get<Control>(form, "titleBar"), "OnDoubleClick", EventArgs.Empty);
			Assert.IsTrue(Pump(() => form.WindowState == FormWindowState.Normal), "restore by the title");
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			// Stopped first so the tick does not click again while the form is closing.
			timer.Tick += delegate { timer.Stop(); Click(buttons, "buttonClose"); };
			timer.Start();
			// The program's message loop ends once the close button has closed the form.
			Application.Run(form);
			timer.Dispose();
			// Closing by the button disposes the form and writes the settings file.
			Assert.IsTrue(form.IsDisposed);
			Assert.IsTrue(File.Exists(this.settingsFile));
		}

		[Test]
		public void J10_DraggingTheTitleBarMovesTheWindow()
		{
			MainForm form = Start();
			Control title = Get<Control>(form, "titleBar");
			Point start = form.Location;
			// The title bar gets both a real cursor position and matching event coordinates, so
			// the move can follow either.
			Cursor.Position = new Point(form.Left + title.Left + 10, form.Top + title.Top + 5);
			Raise(title, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
			// Moving the cursor 200 left and 100 up must move the window by the same offset.
			Cursor.Position = new Point(Cursor.Position.X - 200, Cursor.Position.Y - 100);
			Raise(title, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, -190, -95, 0));
			Raise(title, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, -190, -95, 0));
			Assert.IsTrue(Pump(() => form.Location == new Point(start.X - 200, start.Y - 100)), "moved to " + form.Location);
		}

		[Test]
		public void J11_DraggingTheGripResizesEachAxisDownToTheMinimum()
		{
			MainForm form = Start();
			Control grip = Get<Control>(form, "cornerResizer1");
			// Starting 5 pixels inside the bottom-right corner, a move of 100 right and 50 down
			// must grow 600 by 400 to 700 by 450.
			Cursor.Position = new Point(form.Right - 5, form.Bottom - 5);
			Raise(grip, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 15, 15, 0));
			Cursor.Position = new Point(form.Right + 95, form.Bottom + 45);
			Raise(grip, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 115, 65, 0));
			Assert.IsTrue(Pump(() => form.Size == new Size(700, 450)), "grown to " + form.Size);
			// Below the minimum width: only the height follows.
			Cursor.Position = new Point(form.Left + 300, form.Bottom - 225);
			Raise(grip, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, -385, -205, 0));
			Raise(grip, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, -385, -205, 0));
			Assert.IsTrue(Pump(() => form.Size == new Size(700, 230)), "resized to " + form.Size);
		}

		[Test]
		public void J12_PictureAndBoundsAreKeptBetweenRuns()
		{
			MainForm form = Start();
			Pick(form, "pictureRestRed");
			Drag(form, new Point(20, 50), new Point(120, 50));
			// Bounds unlike the centred default, so the second start must have read them back.
			Rectangle bounds = new Rectangle(100, 120, 700, 450);
			form.Bounds = bounds;
			Assert.IsTrue(Pump(() => form.Bounds == bounds));
			// Close releases the first form's board file so the second MainForm can open it.
			Close(form);
			MainForm again = Start();
			// The red stroke at y=50 was saved and loaded again.
			Assert.AreEqual(Color.Red.ToArgb(), Image(again).GetPixel(70, 50).ToArgb());
			Assert.IsTrue(Pump(() => again.Bounds == bounds), "bounds " + again.Bounds);
			// A cleaned board makes a shorter file, with nothing of the longer one left after it.
			Get<MenuItem>(again, "menuClean").PerformClick();
			using (MemoryStream png = new MemoryStream())
			{
				// Encoded in memory before Close so its length can be compared with the file
				// written at close.
				Image(again).Save(png, System.Drawing.Imaging.ImageFormat.Png);
				Close(again);
				Assert.AreEqual(png.Length, new FileInfo(this.boardFile).Length);
			}
		}

		[Test]
		public void J12_MaximizedWindowComesBackMaximizedOverItsNormalBounds()
		{
			MainForm form = Start();
			Rectangle bounds = new Rectangle(100, 120, 700, 450);
			form.Bounds = bounds;
			Assert.IsTrue(Pump(() => form.Bounds == bounds));
			Click(Get<ControlBoxButtons>(form, "controlBoxButtons1"), "buttonMax");
			Assert.IsTrue(Pump(() => form.WindowState == FormWindowState.Maximized));
			Close(form);
			MainForm again = Start();
			Assert.IsTrue(Pump(() => again.WindowState == FormWindowState.Maximized), "maximized");
			again.WindowState = FormWindowState.Normal;
			// Restoring must give the bounds saved before maximizing, not the maximized ones.
			Assert.IsTrue(Pump(() => again.Bounds == bounds), "restored to " + again.Bounds);
		}

		[Test]
		public void J13_BoardFileInUseShowsTheMessageAndClosesTheWindow()
		{
			// The first form holds the board file, so a second MainForm must be refused.
			Start();
			Assert.AreEqual("File already in use", Refused(new MainForm()));
			// A missing board file that can't be made in its folder is refused the same way.
			MainForm third = new MainForm();
			// Puts the board file under the assembly's file path, a folder that cannot exist, so
			// the file can be neither opened nor made.
			Get<Surface>(Get<Board>(third, "board"), "surface").filePath = Path.Combine(typeof(MainForm).Assembly.Location, "whiteboard.png");
			Assert.AreEqual("File already in use", Refused(third));
		}

		[Test]
		public void J14_NoMaximizeKeepsTheMovedCloseButtonClickable()
		{
			MainForm form = Start();
			ControlBoxButtons buttons = Get<ControlBoxButtons>(form, "controlBoxButtons1");
			// Hides the maximize button and moves the close button; the checks below require it to
			// stay inside the control and be the child hit at its centre.
			buttons.noMaximize();
			Control close = Get<Control>(buttons, "buttonClose");
			Assert.IsFalse(Get<Control>(buttons, "buttonMax").Visible);
			Assert.IsTrue(close.Visible);
			Assert.IsTrue(buttons.ClientRectangle.Contains(close.Bounds), "close button at " + close.Bounds + " in " + buttons.ClientRectangle);
			// GetChildAtPoint proves no other child covers the close button.
			Assert.AreSame(close, buttons.GetChildAtPoint(new Point(close.Left + close.Width / 2, close.Top + close.Height / 2)));
			Raise(close, "OnClick", EventArgs.Empty);
			Assert.IsTrue(form.IsDisposed);
		}

		private MainForm Start()
		{
			MainForm form = new MainForm();
			this.forms.Add(form);
			form.Show();
			// Pumping 300 ms with a condition that never holds gives the window manager time to
			// map and place the window.
			Pump(() => false, 300);
			return form;
		}

		/// <summary>
		/// The close button, then what the end of the program does: its board file is let go.
		/// </summary>
		private void Close(MainForm form)
		{
			Click(Get<ControlBoxButtons>(form, "controlBoxButtons1"), "buttonClose");
			Assert.IsTrue(form.IsDisposed);
			EndProgram(form);
		}

		private static void EndProgram(MainForm form)
		{
			// Reached through the board and surface fields; closing it lets a later MainForm in
			// the same process open the board file.
			FileStream stream = Get<FileStream>(Get<Surface>(Get<Board>(form, "board"), "surface"), "stream");
			if (stream != null)
				stream.Close();
		}

		/// <summary>
		/// Shows the form and returns the caption of the message box that it raises before it closes.
		/// </summary>
		private string Refused(MainForm form)
		{
			string caption = null;
			// The refusal box is found as a modal open form; its Text, the caption, is recorded
			// before it is closed.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
					if (open.Modal)
					{
						timer.Stop();
						caption = open.Text;
						open.Close();
						return;
					}
			};
			timer.Start();
			this.forms.Add(form);
			form.Show();
			// Waits up to 5 s for the form to close itself after the message.
			Pump(() => form.IsDisposed);
			timer.Dispose();
			Assert.IsTrue(form.IsDisposed);
			return caption;
		}

		private static void Pick(MainForm form, string tool)
		{
			Click(Get<Board>(form, "board"), tool);
		}

		private static void Click(object owner, string control)
		{
			Raise(Get<Control>(owner, control), "OnClick", EventArgs.Empty);
		}

		private static void Drag(MainForm form, params Point[] points)
		{
			// Mouse events go to the board's frame picture box, in its coordinates.
			Control frame = Get<Control>(Get<Board>(form, "board"), "frame");
			Raise(frame, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, points[0].X, points[0].Y, 0));
			// Every point, the first included, gets a move; a single point gives down, one move
			// and up at the same place.
			foreach (Point point in points)
				Raise(frame, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, point.X, point.Y, 0));
			Point last = points[points.Length - 1];
			Raise(frame, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, last.X, last.Y, 0));
		}

		private static void Type(Board board, string text)
		{
			foreach (char c in text)
				Raise(board, "OnKeyPress", new KeyPressEventArgs(c));
		}

		private static Bitmap Image(MainForm form)
		{
			return Get<Surface>(Get<Board>(form, "board"), "surface").image;
		}

		private static int Count(Bitmap image, Rectangle area, Color color)
		{
			int count = 0;
			// Right and Bottom are exclusive, so a 60 by 20 box checks exactly 1200 pixels.
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (image.GetPixel(x, y).ToArgb() == color.ToArgb())
						count++;
			return count;
		}

		private static T Find<T>() where T : Form
		{
			foreach (Form open in Application.OpenForms)
				if (open is T)
					return (T)open;
			return null;
		}

		/// <summary>
		/// Runs the message loop until done() holds or the time is up; X window state changes
		/// arrive asynchronously.
		/// </summary>
		private static bool Pump(Func<bool> done, int milliseconds = 5000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			// The condition is tested before each pump and once more at the end, so a state
			// reached during the last sleep still counts.
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return done();
		}

		private static T Get<T>(object owner, string field)
		{
			// Instance fields only, looked up on the owner's runtime type; a wrong name makes
			// GetField return null and GetValue throw.
			return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
		}

		private static void Raise(Control control, string handler, EventArgs e)
		{
			// Calls the protected On method declared on Control, which raises the event to the
			// program's handlers without real input; overrides in the control's own class still
			// run, since Invoke dispatches virtually.
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}
	}
}

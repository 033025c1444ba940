/*
 * Runs a borderless whiteboard window that draws its own frame from picture boxes and its own
 * title bar, with a Board control filling the middle. Dragging the title label moves the form, and
 * double-clicking it toggles maximize. Custom control-box buttons close, minimize or maximize the
 * window, or open a context menu with Clean, Help and About. On Load the saved window bounds are
 * restored through SettingsManager, and disposing the form saves the board and then the bounds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WhiteBoard
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titleBar;
		private System.Windows.Forms.PictureBox pictureCornerSE;
		private System.Windows.Forms.PictureBox pictureCornerSW;
		private System.Windows.Forms.PictureBox pictureFrameBottom;
		private System.Windows.Forms.PictureBox pictureCornerNE;
		private System.Windows.Forms.PictureBox pictureCornerNW;
		private System.Windows.Forms.PictureBox pictureFrameRight;
		private System.Windows.Forms.PictureBox pictureFrameLeft;
		private System.Windows.Forms.PictureBox pictureFrameTop;
		private Board board;
		private System.Windows.Forms.ContextMenu helpMenu;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private ControlBoxButtons controlBoxButtons1;
		private CornerResizer cornerResizer1;
		/// <summary>
		/// Offset of the grabbed point from the form's top-left corner, in form coordinates; with
		/// no border, the client origin is the form origin.
		/// </summary>
		private Point titleBarStartPosition;
		private MenuItem menuItemSeparator;
		private MenuItem menuClean;
		private SettingsManager settingsManager;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True only between a MouseDown and a MouseUp on the title bar, so mouse moves without a
		/// pressed button don't move the form.
		/// </summary>
		private bool titleBarSelected = false;
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Saving happens only on explicit disposal, and the board is saved before the
				// bounds.
				board.save();
				saveBounds();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.titleBar = new System.Windows.Forms.Label();
			this.pictureCornerSE = new System.Windows.Forms.PictureBox();
			this.pictureCornerSW = new System.Windows.Forms.PictureBox();
			this.pictureFrameBottom = new System.Windows.Forms.PictureBox();
			this.pictureCornerNE = new System.Windows.Forms.PictureBox();
			this.pictureCornerNW = new System.Windows.Forms.PictureBox();
			this.pictureFrameRight = new System.Windows.Forms.PictureBox();
			this.pictureFrameLeft = new System.Windows.Forms.PictureBox();
			this.pictureFrameTop = new System.Windows.Forms.PictureBox();
			this.board = new WhiteBoard.Board();
			this.controlBoxButtons1 = new WhiteBoard.ControlBoxButtons();
			this.helpMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.cornerResizer1 = new WhiteBoard.CornerResizer();
			this.menuClean = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// titleBar
			// 
			this.titleBar.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.titleBar.BackColor = System.Drawing.Color.WhiteSmoke;
			this.titleBar.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleBar.ForeColor = System.Drawing.Color.DimGray;
			this.titleBar.Location = new System.Drawing.Point(120, 2);
			this.titleBar.Name = "titleBar";
			this.titleBar.Size = new System.Drawing.Size(360, 16);
			this.titleBar.TabIndex = 40;
			this.titleBar.Text = "WhiteBoard";
			this.titleBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.titleBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.titleBar_MouseUp);
			this.titleBar.DoubleClick += new System.EventHandler(this.titleBar_DoubleClick);
			this.titleBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.titleBar_MouseMove);
			this.titleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.titleBar_MouseDown);
			// 
			// pictureCornerSE
			// 
			this.pictureCornerSE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureCornerSE.BackColor = System.Drawing.Color.Transparent;
			this.pictureCornerSE.Image = ((System.Drawing.Image)(resources.GetObject("pictureCornerSE.Image")));
			this.pictureCornerSE.Location = new System.Drawing.Point(580, 380);
			this.pictureCornerSE.Name = "pictureCornerSE";
			this.pictureCornerSE.Size = new System.Drawing.Size(20, 20);
			this.pictureCornerSE.TabIndex = 39;
			this.pictureCornerSE.TabStop = false;
			// 
			// pictureCornerSW
			// 
			this.pictureCornerSW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureCornerSW.BackColor = System.Drawing.Color.Transparent;
			this.pictureCornerSW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureCornerSW.BackgroundImage")));
			this.pictureCornerSW.Location = new System.Drawing.Point(0, 380);
			this.pictureCornerSW.Name = "pictureCornerSW";
			this.pictureCornerSW.Size = new System.Drawing.Size(20, 20);
			this.pictureCornerSW.TabIndex = 38;
			this.pictureCornerSW.TabStop = false;
			// 
			// pictureFrameBottom
			// 
			this.pictureFrameBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.pictureFrameBottom.BackColor = System.Drawing.Color.Transparent;
			this.pictureFrameBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureFrameBottom.BackgroundImage")));
			this.pictureFrameBottom.Location = new System.Drawing.Point(0, 380);
			this.pictureFrameBottom.Name = "pictureFrameBottom";
			this.pictureFrameBottom.Size = new System.Drawing.Size(600, 20);
			this.pictureFrameBottom.TabIndex = 34;
			this.pictureFrameBottom.TabStop = false;
			// 
			// pictureCornerNE
			// 
			this.pictureCornerNE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureCornerNE.BackColor = System.Drawing.Color.Transparent;
			this.pictureCornerNE.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureCornerNE.BackgroundImage")));
			this.pictureCornerNE.Location = new System.Drawing.Point(580, 0);
			this.pictureCornerNE.Name = "pictureCornerNE";
			this.pictureCornerNE.Size = new System.Drawing.Size(20, 20);
			this.pictureCornerNE.TabIndex = 37;
			this.pictureCornerNE.TabStop = false;
			// 
			// pictureCornerNW
			// 
			this.pictureCornerNW.BackColor = System.Drawing.Color.Transparent;
			this.pictureCornerNW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureCornerNW.BackgroundImage")));
			this.pictureCornerNW.Name = "pictureCornerNW";
			this.pictureCornerNW.Size = new System.Drawing.Size(20, 20);
			this.pictureCornerNW.TabIndex = 36;
			this.pictureCornerNW.TabStop = false;
			// 
			// pictureFrameRight
			// 
			this.pictureFrameRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Right));
			this.pictureFrameRight.BackColor = System.Drawing.Color.Transparent;
			this.pictureFrameRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureFrameRight.BackgroundImage")));
			this.pictureFrameRight.Location = new System.Drawing.Point(594, 0);
			this.pictureFrameRight.Name = "pictureFrameRight";
			this.pictureFrameRight.Size = new System.Drawing.Size(6, 400);
			this.pictureFrameRight.TabIndex = 33;
			this.pictureFrameRight.TabStop = false;
			// 
			// pictureFrameLeft
			// 
			this.pictureFrameLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Bottom));
			this.pictureFrameLeft.BackColor = System.Drawing.Color.Transparent;
			this.pictureFrameLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureFrameLeft.BackgroundImage")));
			this.pictureFrameLeft.Name = "pictureFrameLeft";
			this.pictureFrameLeft.Size = new System.Drawing.Size(6, 400);
			this.pictureFrameLeft.TabIndex = 32;
			this.pictureFrameLeft.TabStop = false;
			// 
			// pictureFrameTop
			// 
			this.pictureFrameTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.pictureFrameTop.BackColor = System.Drawing.Color.Transparent;
			this.pictureFrameTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureFrameTop.BackgroundImage")));
			this.pictureFrameTop.Name = "pictureFrameTop";
			this.pictureFrameTop.Size = new System.Drawing.Size(600, 20);
			this.pictureFrameTop.TabIndex = 35;
			this.pictureFrameTop.TabStop = false;
			// 
			// board
			// 
			this.board.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.board.BackColor = System.Drawing.Color.White;
			this.board.Location = new System.Drawing.Point(6, 20);
			this.board.Name = "board";
			this.board.Size = new System.Drawing.Size(588, 360);
			this.board.TabIndex = 41;
			// 
			// controlBoxButtons1
			// 
			this.controlBoxButtons1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.controlBoxButtons1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(232)), ((System.Byte)(232)));
			this.controlBoxButtons1.Location = new System.Drawing.Point(508, 2);
			this.controlBoxButtons1.Name = "controlBoxButtons1";
			this.controlBoxButtons1.Size = new System.Drawing.Size(72, 15);
			this.controlBoxButtons1.TabIndex = 42;
			this.controlBoxButtons1.OnCloseButtonClick += new WhiteBoard.ControlBoxButtons.ButtonClickHandler(this.controlBoxButtons1_OnCloseButtonClick);
			this.controlBoxButtons1.OnMinButtonClick += new WhiteBoard.ControlBoxButtons.ButtonClickHandler(this.controlBoxButtons1_OnMinButtonClick);
			this.controlBoxButtons1.OnMaxButtonClick += new WhiteBoard.ControlBoxButtons.ButtonClickHandler(this.controlBoxButtons1_OnMaxButtonClick);
			this.controlBoxButtons1.OnHelpButtonClick += new WhiteBoard.ControlBoxButtons.ButtonClickHandler(this.controlBoxButtons1_OnHelpButtonClick);
			// 
			// helpMenu
			// 
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuClean,
																					 this.menuItemSeparator,
																					 this.menuItemHelp,
																					 this.menuItemAbout});
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 2;
			this.menuItemHelp.Text = "Help";
			this.menuItemHelp.Click += new System.EventHandler(this.menuItemHelp_Click);
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 3;
			this.menuItemAbout.Text = "About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// cornerResizer1
			// 
			this.cornerResizer1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cornerResizer1.Location = new System.Drawing.Point(580, 380);
			this.cornerResizer1.Name = "cornerResizer1";
			this.cornerResizer1.Size = new System.Drawing.Size(20, 20);
			this.cornerResizer1.TabIndex = 43;
			// 
			// menuClean
			// 
			this.menuClean.Index = 0;
			this.menuClean.Text = "Clean";
			this.menuClean.Click += new System.EventHandler(this.menuClean_Click);
			// 
			// menuItemSeparator
			// 
			this.menuItemSeparator.Index = 1;
			this.menuItemSeparator.Text = "-";
			// 
			// MainForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.cornerResizer1);
			this.Controls.Add(this.controlBoxButtons1);
			this.Controls.Add(this.board);
			this.Controls.Add(this.titleBar);
			this.Controls.Add(this.pictureCornerSE);
			this.Controls.Add(this.pictureCornerSW);
			this.Controls.Add(this.pictureFrameBottom);
			this.Controls.Add(this.pictureCornerNE);
			this.Controls.Add(this.pictureCornerNW);
			this.Controls.Add(this.pictureFrameRight);
			this.Controls.Add(this.pictureFrameLeft);
			this.Controls.Add(this.pictureFrameTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WhiteBoard";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void controlBoxButtons1_OnCloseButtonClick()
		{
			// Disposing the form runs Dispose(true), which saves the board and the bounds.
			this.Dispose();
		}

		private void controlBoxButtons1_OnMaxButtonClick()
		{
			// Toggles only between Normal and Maximized; a minimized window is left as it is.
			// Focus returns to the board either way.
			if (this.WindowState == FormWindowState.Normal)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else if (this.WindowState == FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
			}
			board.Focus();
		}

		private void controlBoxButtons1_OnMinButtonClick()
		{
			this.WindowState = FormWindowState.Minimized;
			board.Focus();
		}

		private void controlBoxButtons1_OnHelpButtonClick()
		{
			// The point is relative to the button strip, not the form.
			helpMenu.Show(controlBoxButtons1,new Point(20,controlBoxButtons1.Top));
		}

		private void menuItemHelp_Click(object sender, EventArgs e)
		{
			HelpBox hb = new HelpBox();
			hb.StartPosition = FormStartPosition.CenterScreen;
			hb.Size = new Size(460,445);
			hb.Show();
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			AboutBox about = new AboutBox();
			about.StartPosition = FormStartPosition.CenterParent;
			about.ShowDialog(this.Parent);
			about.Dispose();
		}

		private void titleBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			titleBarSelected = true;
			// e.X is relative to the label, so adding its Left gives the cursor's x on the form: a
			// click at e.X 50 on the label at Left 120 stores 170.
			titleBarStartPosition.X = titleBar.Left + e.X;
			titleBarStartPosition.Y = titleBar.Top + e.Y;
		}

		private void titleBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (titleBarSelected==true)
			{
				// Subtracting the stored offset from the screen cursor keeps the grabbed point
				// under the cursor: a cursor at screen x 500 with offset 170 puts the form's Left
				// at 330.
				int newXPosition = Cursor.Position.X - titleBarStartPosition.X;
				int newYPosition = Cursor.Position.Y - titleBarStartPosition.Y;
				this.Location = new Point(newXPosition,newYPosition);
			}
		}

		private void titleBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			titleBarSelected = false;
		}

		private void titleBar_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.WindowState == FormWindowState.Normal)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else if (this.WindowState == FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
			}
			board.Focus();
		}

		private void loadBounds()
		{
			settingsManager = new SettingsManager();
			if (settingsManager.load())
			{
				Rectangle r = settingsManager.settings.bounds;
				// Saved bounds are accepted if, shrunk by 30 pixels on each side, they lie inside
				// the primary screen; for example (-10, 0, 800, 600) becomes (20, 30, 740, 540),
				// so a window hanging up to 30 pixels off-screen is still restored.
				r.Inflate(-30,-30);
				if (Screen.PrimaryScreen.Bounds.Contains(r))
				{
					// Mono centres a CenterScreen form after Load, which would move it off these bounds.
					this.StartPosition = FormStartPosition.Manual;
					this.Bounds = settingsManager.settings.bounds;
				}
				// The maximized flag is applied even when the saved bounds were rejected.
				if (settingsManager.settings.maximized)
				{
					this.WindowState = FormWindowState.Maximized;
				}
			}
		}

		private void saveBounds()
		{
			// settingsManager exists only after Load has run, and a disabled manager could not
			// build its file path.
			if (settingsManager!=null && settingsManager.disabled==false)
			{
				// The flag must be read before the state is forced to Normal below, otherwise it
				// would always record false.
				if (this.WindowState == FormWindowState.Maximized)
				{						
					// Restore first to get the new corner positions (Windows mumbo jumbo); Then save the non-maximized Bounds.
					// When you restore a form, it inserts the last size into Bounds, so that's why I'm
					// restoring it first. http://www.codeproject.com/csharp/windowplacement.asp

					settingsManager.settings.maximized = true;
				}
				else
				{
					settingsManager.settings.maximized = false;
				}
				this.WindowState = FormWindowState.Normal;
				// Mono restores the window after this call returns, so Bounds may still be the
				// maximized ones; RestoreBounds holds the non-maximized bounds.
				settingsManager.settings.bounds = this.RestoreBounds; 
				settingsManager.save();
			}
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			loadBounds();
			// Replaces the designer's point-sized font with a 15-pixel one, so the title text size
			// does not follow screen DPI.
			titleBar.Font = new Font("Arial",15,FontStyle.Bold,GraphicsUnit.Pixel);
		}

		private void menuClean_Click(object sender, System.EventArgs e)
		{
			board.clean();
		}

	}
}

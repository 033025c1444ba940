using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace WhiteBoard
{
	/// <summary>
	/// Strip of four 16x14 picture buttons (help, button1, button2, close) that draw a hover or
	/// press outline and raise an event per button when clicked.
	/// </summary>
	public class ControlBoxButtons : UserControl
	{
		#region Button Click event object
			public delegate void ButtonClickHandler();
			[method: MethodImpl(MethodImplOptions.Synchronized)]
			public event ButtonClickHandler OnMinButtonClick;
			[method: MethodImpl(MethodImplOptions.Synchronized)]
			public event ButtonClickHandler OnMaxButtonClick;
			[method: MethodImpl(MethodImplOptions.Synchronized)]
			public event ButtonClickHandler OnCloseButtonClick;
			[method: MethodImpl(MethodImplOptions.Synchronized)]
			public event ButtonClickHandler OnHelpButtonClick;
		#endregion

	
		#region UI stuff
			private PictureBox button1;
			private PictureBox button2;
			private PictureBox buttonClose;
			private PictureBox buttonHelp;
		#endregion

		private System.ComponentModel.Container components = null;

		public ControlBoxButtons()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlBoxButtons));
			this.button1 = new System.Windows.Forms.PictureBox();
			this.button2 = new System.Windows.Forms.PictureBox();
			this.buttonClose = new System.Windows.Forms.PictureBox();
			this.buttonHelp = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();		
			// 
			// button1
			// 
			this.button1.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("button1.BackgroundImage")));
			this.button1.Location = new System.Drawing.Point(20, 1);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(16, 14);
			this.button1.TabIndex = 0;
			this.button1.TabStop = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.button1.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.button1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.button1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.button_MouseMove);
			this.button1.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// button2
			// 
			this.button2.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("button2.BackgroundImage")));
			this.button2.Location = new System.Drawing.Point(36, 1);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(16, 14);
			this.button2.TabIndex = 1;
			this.button2.TabStop = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			this.button2.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.button2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.button2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.button_MouseMove);
			this.button2.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.button2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonClose
			// 
			this.buttonClose.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonClose.BackgroundImage")));
			this.buttonClose.Location = new System.Drawing.Point(54, 1);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(16, 14);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.TabStop = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.buttonClose.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.buttonClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.button_MouseMove);
			this.buttonClose.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.buttonClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonHelp
			// 
			this.buttonHelp.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonHelp.BackgroundImage")));
			this.buttonHelp.Location = new System.Drawing.Point(2, 1);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(16, 14);
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.TabStop = false;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			this.buttonHelp.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.buttonHelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonHelp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.button_MouseMove);
			this.buttonHelp.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.buttonHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// ControlBoxButtons
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.buttonHelp,
					this.buttonClose,
					this.button2,
					this.button1});
			this.Name = "ControlBoxButtons";
			this.Size = new System.Drawing.Size(72, 14);
			this.ResumeLayout(false);
		}
		#endregion

	
		// Disables the maximize button
		public void noMaximize()
		{
			// Hide the maximize button
			button2.Visible = false;
			// Move teh close button there
			buttonClose.Left = button1.Right + 2;
			this.Width = buttonClose.Right + 2;
		}

		/// <summary>
		/// Draws a black outline on a copy of the background and shows it as Image, so the original
		/// background is untouched and clearing Image restores it.
		/// </summary>
		private void overButton(PictureBox picBox)
		{
			Image backImage = new Bitmap(picBox.BackgroundImage);
			
			Graphics g = Graphics.FromImage(backImage);

			Pen p = new Pen(Color.Black, 1);
			// 15x13 is the last pixel inside a 16x14 button, so the rectangle traces the border
			// exactly.
			g.DrawRectangle (p, 0, 0, 15, 13);
			p.Dispose();
			g.Dispose();

			Image oldImage = picBox.Image;
			picBox.Image = backImage;
			if (oldImage != null)
				oldImage.Dispose();
		}

		private void selectingButton(PictureBox picBox)
		{
			Image backImage = new Bitmap(picBox.BackgroundImage);
			
			Graphics g = Graphics.FromImage(backImage);

			Pen p = new Pen(Color.White, 1);
			g.DrawRectangle (p, 0, 0, 15, 13);
			p.Dispose();
			g.Dispose();

			Image oldImage = picBox.Image;
			picBox.Image = backImage;
			if (oldImage != null)
				oldImage.Dispose();
		}

		private void setNormalButton(PictureBox picBox)
		{
			picBox.Image = null;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Raises the event with no null check, so a click with no subscriber throws; every
			// event must be subscribed before the buttons are used.
			OnMinButtonClick();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			OnMaxButtonClick();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			OnCloseButtonClick();
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			OnHelpButtonClick();
		}

		private void button_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				selectingButton((PictureBox)sender);
		}

		private void button_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Matches the button size; while the left button is held, moves still arrive after the
			// cursor leaves, so this test drops the highlight outside.
			Rectangle rect = new Rectangle(0,0,16,14);

			if (rect.Contains(e.X, e.Y))
			{
				if (e.Button == MouseButtons.Left)
					selectingButton((PictureBox)sender);
				else
					overButton((PictureBox)sender);
			}
			else
				setNormalButton((PictureBox)sender);
		}
		
		private void button_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			setNormalButton((PictureBox)sender);
		}

		private void button_MouseEnter(object sender, System.EventArgs e)
		{
			// Resets the cursor in case a neighbouring resize grip left a sizing cursor showing.
			this.Cursor = Cursors.Default;
			overButton((PictureBox)sender);
		}

		private void button_MouseLeave(object sender, System.EventArgs e)
		{
			setNormalButton((PictureBox)sender);
		}
	}
}

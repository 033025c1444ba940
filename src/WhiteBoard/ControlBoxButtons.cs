/*
 * Builds a 72x14 strip of four resource-backed picture buttons and routes each button's mouse
 * events through shared handlers that place an outlined copy of its background image into the
 * Image property. Hovering draws a black outline, a left-button press draws a white one, and
 * leaving or releasing clears the overlay so the bare background shows again. A click on each box
 * raises one of four parameterless events. noMaximize may be called after construction to hide the
 * maximize button and shrink the strip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WhiteBoard
{
	/// <summary>
	/// Strip of four 16x14 picture buttons (help, minimize, maximize, close) that draw a hover or
	/// press outline and raise an event per button when clicked.
	/// </summary>
	public class ControlBoxButtons : UserControl
	{
		#region Button Click event object
			/// <summary>
			/// Handlers receive no sender, so subscribers tell the buttons apart only by which
			/// event fired.
			/// </summary>
			public delegate void ButtonClickHandler();
			public event ButtonClickHandler OnMinButtonClick;
			public event ButtonClickHandler OnMaxButtonClick;
			public event ButtonClickHandler OnCloseButtonClick;
			public event ButtonClickHandler OnHelpButtonClick;
		#endregion

	
		#region UI stuff
			private PictureBox buttonMin;
			private PictureBox buttonMax;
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
			this.buttonMin = new System.Windows.Forms.PictureBox();
			this.buttonMax = new System.Windows.Forms.PictureBox();
			this.buttonClose = new System.Windows.Forms.PictureBox();
			this.buttonHelp = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();		
			// 
			// buttonMin
			// 
			this.buttonMin.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMin.BackgroundImage")));
			this.buttonMin.Location = new System.Drawing.Point(20, 1);
			this.buttonMin.Name = "buttonMin";
			this.buttonMin.Size = new System.Drawing.Size(16, 14);
			this.buttonMin.TabIndex = 0;
			this.buttonMin.TabStop = false;
			this.buttonMin.Click += new System.EventHandler(this.buttonMin_Click);
			this.buttonMin.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.buttonMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonMin.MouseMove += new System.Windows.Forms.MouseEventHandler(this.button_MouseMove);
			this.buttonMin.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.buttonMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonMax
			// 
			this.buttonMax.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("buttonMax.BackgroundImage")));
			this.buttonMax.Location = new System.Drawing.Point(36, 1);
			this.buttonMax.Name = "buttonMax";
			this.buttonMax.Size = new System.Drawing.Size(16, 14);
			this.buttonMax.TabIndex = 1;
			this.buttonMax.TabStop = false;
			this.buttonMax.Click += new System.EventHandler(this.buttonMax_Click);
			this.buttonMax.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.buttonMax.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonMax.MouseMove += new System.Windows.Forms.MouseEventHandler(this.button_MouseMove);
			this.buttonMax.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.buttonMax.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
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
					this.buttonMax,
					this.buttonMin});
			this.Name = "ControlBoxButtons";
			this.Size = new System.Drawing.Size(72, 14);
			this.ResumeLayout(false);
		}
		#endregion

	
		// Disables the maximize button
		public void noMaximize()
		{
			// Hide the maximize button
			buttonMax.Visible = false;
			// Move teh close button there
			buttonClose.Left = buttonMin.Right + 2;
			// Example: min spans 20 to 36, so close moves to Left 38, Right 54, and the strip
			// becomes 56 wide.
			this.Width = buttonClose.Right + 2;
		}

		/// <summary>
		/// Each call allocates a fresh copy of the background, so the outline never accumulates on
		/// the stored image. The rectangle of 15x13 traces the outermost pixel ring of a 16x14 box.
		/// </summary>
		private void overButton(PictureBox picBox)
		{
			Image backImage = new Bitmap(picBox.BackgroundImage);
			
			Graphics g = Graphics.FromImage(backImage);

			Pen p = new Pen(Color.Black, 1);
			g.DrawRectangle (p, 0, 0, 15, 13);
			p.Dispose();
			g.Dispose();

			// The previous overlay is disposed only after the new one is assigned, so the box
			// never shows a disposed image.
			Image oldImage = picBox.Image;
			picBox.Image = backImage;
			if (oldImage != null)
				oldImage.Dispose();
		}

		/// <summary>
		/// Same as overButton but with a white outline, marking the pressed state.
		/// </summary>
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
			// With no Image set, only the BackgroundImage is drawn.
			picBox.Image = null;
		}

		private void buttonMin_Click(object sender, System.EventArgs e)
		{
			OnMinButtonClick();
		}

		private void buttonMax_Click(object sender, System.EventArgs e)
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
			// Only the left button shows the pressed look.
			if (e.Button == MouseButtons.Left)
				selectingButton((PictureBox)sender);
		}

		private void button_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Coordinates are relative to the box, so this covers x 0 to 15 and y 0 to 13. A box
			// that was pressed keeps receiving moves outside itself and reverts to normal there.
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
			// Shows the default arrow over the buttons whatever cursor the control had before.
			this.Cursor = Cursors.Default;
			overButton((PictureBox)sender);
		}

		private void button_MouseLeave(object sender, System.EventArgs e)
		{
			setNormalButton((PictureBox)sender);
		}
	}
}

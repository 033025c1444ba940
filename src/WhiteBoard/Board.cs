/*
 * Turns mouse and keyboard input into drawing, erasing and text calls on a Surface, and shows each
 * image the Surface reports back in a picture box that fills the control. The constructor builds
 * the Surface and subscribes to its update event. On Load the surface is opened; if that fails, an
 * error box is shown and the hosting form is disposed. Clicking a colour or eraser image picks the
 * tool, and the mouse handlers share the mouseDown flag, so strokes follow the pointer only while
 * a button is held.
 */
namespace WhiteBoard
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for Board.
	/// </summary>
	public class Board : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The four Marker images stay hidden; selectItem uses their bitmaps only as cursors, while
		/// the Rest images and the eraser are the clickable tool images.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureMarkerRed;
		private System.Windows.Forms.PictureBox pictureMarkerBlue;
		private System.Windows.Forms.PictureBox pictureMarkerGreen;
		private System.Windows.Forms.PictureBox pictureMarkerBlack;
		private System.Windows.Forms.PictureBox pictureRestBlack;
		private System.Windows.Forms.PictureBox pictureRestBlue;
		private System.Windows.Forms.PictureBox pictureEraser;
		private System.Windows.Forms.PictureBox pictureRestGreen;
		private System.Windows.Forms.PictureBox pictureRestRed;
		private System.Windows.Forms.PictureBox frame;
		private System.Windows.Forms.PictureBox pictureMarkerRest;

		private Surface surface;
		private bool mouseDown = false;
		/// <summary>
		/// At most one of markerSelected and eraserSelected is true: selectItem sets one and clears
		/// the other, and pictureMarkerRest_Click clears both.
		/// </summary>
		private bool markerSelected = false;
		private bool eraserSelected = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Board()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			init();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Board));
			this.pictureMarkerRed = new System.Windows.Forms.PictureBox();
			this.pictureMarkerBlue = new System.Windows.Forms.PictureBox();
			this.pictureMarkerGreen = new System.Windows.Forms.PictureBox();
			this.pictureMarkerBlack = new System.Windows.Forms.PictureBox();
			this.pictureRestBlack = new System.Windows.Forms.PictureBox();
			this.pictureRestBlue = new System.Windows.Forms.PictureBox();
			this.pictureEraser = new System.Windows.Forms.PictureBox();
			this.pictureRestGreen = new System.Windows.Forms.PictureBox();
			this.pictureRestRed = new System.Windows.Forms.PictureBox();
			this.frame = new System.Windows.Forms.PictureBox();
			this.pictureMarkerRest = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureMarkerRed
			// 
			this.pictureMarkerRed.BackColor = System.Drawing.Color.Transparent;
			this.pictureMarkerRed.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureMarkerRed.Image")));
			this.pictureMarkerRed.Location = new System.Drawing.Point(168, 8);
			this.pictureMarkerRed.Name = "pictureMarkerRed";
			this.pictureMarkerRed.Size = new System.Drawing.Size(152, 152);
			this.pictureMarkerRed.TabIndex = 4;
			this.pictureMarkerRed.TabStop = false;
			this.pictureMarkerRed.Visible = false;
			// 
			// pictureMarkerBlue
			// 
			this.pictureMarkerBlue.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureMarkerBlue.Image")));
			this.pictureMarkerBlue.Location = new System.Drawing.Point(336, 8);
			this.pictureMarkerBlue.Name = "pictureMarkerBlue";
			this.pictureMarkerBlue.Size = new System.Drawing.Size(152, 152);
			this.pictureMarkerBlue.TabIndex = 5;
			this.pictureMarkerBlue.TabStop = false;
			this.pictureMarkerBlue.Visible = false;
			// 
			// pictureMarkerGreen
			// 
			this.pictureMarkerGreen.BackColor = System.Drawing.Color.Transparent;
			this.pictureMarkerGreen.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureMarkerGreen.Image")));
			this.pictureMarkerGreen.Location = new System.Drawing.Point(256, 8);
			this.pictureMarkerGreen.Name = "pictureMarkerGreen";
			this.pictureMarkerGreen.Size = new System.Drawing.Size(152, 152);
			this.pictureMarkerGreen.TabIndex = 6;
			this.pictureMarkerGreen.TabStop = false;
			this.pictureMarkerGreen.Visible = false;
			// 
			// pictureMarkerBlack
			// 
			this.pictureMarkerBlack.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureMarkerBlack.Image")));
			this.pictureMarkerBlack.Location = new System.Drawing.Point(416, 8);
			this.pictureMarkerBlack.Name = "pictureMarkerBlack";
			this.pictureMarkerBlack.Size = new System.Drawing.Size(152, 152);
			this.pictureMarkerBlack.TabIndex = 7;
			this.pictureMarkerBlack.TabStop = false;
			this.pictureMarkerBlack.Visible = false;
			// 
			// pictureRestBlack
			// 
			this.pictureRestBlack.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.pictureRestBlack.BackColor = System.Drawing.Color.Transparent;
			this.pictureRestBlack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureRestBlack.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureRestBlack.Image")));
			this.pictureRestBlack.Location = new System.Drawing.Point(440, 403);
			this.pictureRestBlack.Name = "pictureRestBlack";
			this.pictureRestBlack.Size = new System.Drawing.Size(104, 17);
			this.pictureRestBlack.TabIndex = 24;
			this.pictureRestBlack.TabStop = false;
			this.pictureRestBlack.Click += new System.EventHandler(this.pictureRestBlack_Click);
			// 
			// pictureRestBlue
			// 
			this.pictureRestBlue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureRestBlue.BackColor = System.Drawing.Color.Transparent;
			this.pictureRestBlue.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureRestBlue.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureRestBlue.Image")));
			this.pictureRestBlue.Location = new System.Drawing.Point(336, 403);
			this.pictureRestBlue.Name = "pictureRestBlue";
			this.pictureRestBlue.Size = new System.Drawing.Size(104, 17);
			this.pictureRestBlue.TabIndex = 23;
			this.pictureRestBlue.TabStop = false;
			this.pictureRestBlue.Click += new System.EventHandler(this.pictureRestBlue_Click);
			// 
			// pictureEraser
			// 
			this.pictureEraser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureEraser.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureEraser.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureEraser.Image")));
			this.pictureEraser.Location = new System.Drawing.Point(16, 374);
			this.pictureEraser.Name = "pictureEraser";
			this.pictureEraser.Size = new System.Drawing.Size(110, 55);
			this.pictureEraser.TabIndex = 22;
			this.pictureEraser.TabStop = false;
			this.pictureEraser.Click += new System.EventHandler(this.pictureEraser_Click);
			// 
			// pictureRestGreen
			// 
			this.pictureRestGreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureRestGreen.BackColor = System.Drawing.Color.Transparent;
			this.pictureRestGreen.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureRestGreen.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureRestGreen.Image")));
			this.pictureRestGreen.Location = new System.Drawing.Point(232, 403);
			this.pictureRestGreen.Name = "pictureRestGreen";
			this.pictureRestGreen.Size = new System.Drawing.Size(104, 17);
			this.pictureRestGreen.TabIndex = 21;
			this.pictureRestGreen.TabStop = false;
			this.pictureRestGreen.Click += new System.EventHandler(this.pictureRestGreen_Click);
			// 
			// pictureRestRed
			// 
			this.pictureRestRed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureRestRed.BackColor = System.Drawing.Color.Transparent;
			this.pictureRestRed.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureRestRed.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureRestRed.Image")));
			this.pictureRestRed.Location = new System.Drawing.Point(128, 403);
			this.pictureRestRed.Name = "pictureRestRed";
			this.pictureRestRed.Size = new System.Drawing.Size(104, 17);
			this.pictureRestRed.TabIndex = 20;
			this.pictureRestRed.TabStop = false;
			this.pictureRestRed.Click += new System.EventHandler(this.pictureRestRed_Click);
			// 
			// frame
			// 
			this.frame.Dock = System.Windows.Forms.DockStyle.Fill;
			this.frame.Name = "frame";
			this.frame.Size = new System.Drawing.Size(620, 420);
			this.frame.TabIndex = 25;
			this.frame.TabStop = false;
			this.frame.Resize += new System.EventHandler(this.Board_Resize);
			this.frame.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Board_MouseUp);
			this.frame.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Board_MouseMove);
			this.frame.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Board_MouseDown);
			// 
			// pictureMarkerRest
			// 
			this.pictureMarkerRest.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.pictureMarkerRest.BackColor = System.Drawing.Color.Transparent;
			this.pictureMarkerRest.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureMarkerRest.Location = new System.Drawing.Point(440, 403);
			this.pictureMarkerRest.Name = "pictureMarkerRest";
			this.pictureMarkerRest.Size = new System.Drawing.Size(104, 17);
			this.pictureMarkerRest.TabIndex = 26;
			this.pictureMarkerRest.TabStop = false;
			this.pictureMarkerRest.Click += new System.EventHandler(this.pictureMarkerRest_Click);
			// 
			// Board
			// 
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureRestBlack,
																		  this.pictureRestBlue,
																		  this.pictureEraser,
																		  this.pictureRestGreen,
																		  this.pictureRestRed,
																		  this.pictureMarkerRed,
																		  this.pictureMarkerGreen,
																		  this.pictureMarkerBlue,
																		  this.pictureMarkerBlack,
																		  this.frame,
																		  this.pictureMarkerRest});
			this.Name = "Board";
			this.Size = new System.Drawing.Size(620, 420);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Board_KeyPress);
			this.Resize += new System.EventHandler(this.Board_Resize);
			this.Load += new System.EventHandler(this.Board_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Board_MouseUp);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Board_KeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Board_KeyDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Board_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Board_MouseDown);
			this.ResumeLayout(false);
		}
		#endregion



		private void init(){

			// The Surface is sized to the primary screen's bounds, not to the control, and every
			// OnUpdate is routed to update so the new image lands in frame.
			this.surface = new Surface(Screen.PrimaryScreen.Bounds);
			this.surface.OnUpdate += new Surface.UpdateHandler(this.update);
		}

		private void Board_Load(object sender, System.EventArgs e)
		{	
			// Mono raises Load once more after the hosting form is disposed below.
			if (this.IsDisposed)
				return;
			if (! this.surface.open()){
				MessageBox.Show("The Whiteboard is already open or it is set as read-only.","File already in use",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.ParentForm.Dispose();
			}
		}

		public void save(){
			this.surface.save();
		}

		public void clean(){
			this.surface.clean();		
		}

		/// <summary>
		/// frame.Image is replaced by whatever image the Surface hands over.
		/// </summary>
		private void update(Image image){
			this.frame.Image = image;	
		}

		private void selectItem(Color color, Control selectedControl){
			showHideItems(selectedControl);
			// Color.Empty stands for the eraser. Any other colour sets marker mode and the surface
			// colour, but a colour outside the four listed keeps the previous cursor.
			if(color == Color.Empty){
				this.Cursor = new System.Windows.Forms.Cursor(((System.Drawing.Bitmap)(this.pictureEraser.Image)).GetHicon());
				this.eraserSelected = true;
				this.markerSelected = false; 
			}
			else{
				if(color == Color.Red)
					this.Cursor = new System.Windows.Forms.Cursor(((System.Drawing.Bitmap)(this.pictureMarkerRed.Image)).GetHicon());
				else
					if(color == Color.Green)
						this.Cursor = new System.Windows.Forms.Cursor(((System.Drawing.Bitmap)(this.pictureMarkerGreen.Image)).GetHicon());
					else
						if(color == Color.Blue)
							this.Cursor = new System.Windows.Forms.Cursor(((System.Drawing.Bitmap)(this.pictureMarkerBlue.Image)).GetHicon());
						else
							if(color == Color.Black)
								this.Cursor = new System.Windows.Forms.Cursor(((System.Drawing.Bitmap)(this.pictureMarkerBlack.Image)).GetHicon());

				// For example, Color.Blue sets the cursor from pictureMarkerBlue, calls
				// setColor(Blue) and leaves markerSelected true.
				this.surface.setColor(color);
				this.eraserSelected = false;
				this.markerSelected = true;
			}
		}

		/// <summary>
		/// Every tool image is shown again before the chosen one is hidden, so only one is missing
		/// at a time. pictureMarkerRest takes the chosen image's bounds and is brought to front so
		/// it receives clicks there; choosing red moves it to (128,403), size 104×17.
		/// </summary>
		private void showHideItems(Control selectedControl){
			this.pictureRestRed.Visible = true;
			this.pictureRestGreen.Visible = true;
			this.pictureRestBlue.Visible = true;
			this.pictureRestBlack.Visible = true;
			this.pictureEraser.Visible=true;
			selectedControl.Visible=false;
			this.pictureMarkerRest.Bounds=selectedControl.Bounds;
			this.pictureMarkerRest.BringToFront();
		}

		private void Board_Resize(object sender, System.EventArgs e)
		{
	
		}

		private void Board_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{	

			// Focus is taken so the key handlers below receive typing.
			this.Focus();
			// mouseDown is set for any button, so moving with the right button held also draws or
			// erases, though only a left press marks the first point.
			this.mouseDown = true;
			this.surface.connect(new Point(e.X,e.Y));
			
			if(e.Button == MouseButtons.Left)
				if (this.eraserSelected){
					surface.erase(new Point(e.X,e.Y));
				}
				else{
					if (this.markerSelected){
						surface.draw(new Point(e.X,e.Y));
				}
			}
		
		}

		private void Board_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.mouseDown){
				if (this.eraserSelected){
					surface.erase(new Point(e.X,e.Y));
				}
				else{
					if (this.markerSelected){
						surface.draw(new Point(e.X,e.Y));
					}
					else{
						// With no tool selected, moving just restores the default cursor.
						this.Cursor=Cursors.Default;
					}
				}
			}
			else{ 
				if(!this.eraserSelected &&  !this.markerSelected ){
					this.Cursor=Cursors.Default;
				}
			}
		}

		private void Board_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.mouseDown = false;
		}

		private void Board_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Control characters are skipped here because Enter and Backspace are handled in
			// Board_KeyDown, which keeps Enter from being written twice.
			if (!Char.IsControl(e.KeyChar))
				this.surface.drawText(e.KeyChar.ToString());
		}

		private void Board_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Enter){
				this.surface.drawText("\r\n");
			}
			else
				if (e.KeyCode == System.Windows.Forms.Keys.Back)
					this.surface.drawTextBackspace();
		}

		private void Board_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{

		}
		private void pictureEraser_Click(object sender, System.EventArgs e)
		{
			this.selectItem(Color.Empty, (Control)sender);
		}

		private void pictureRestRed_Click(object sender, System.EventArgs e)
		{
			this.selectItem(Color.Red, (Control)sender);
		}

		private void pictureRestGreen_Click(object sender, System.EventArgs e)
		{
			this.selectItem(Color.Green, (Control)sender);
		}

		private void pictureRestBlue_Click(object sender, System.EventArgs e)
		{
			this.selectItem(Color.Blue, (Control)sender);
		}

		private void pictureRestBlack_Click(object sender, System.EventArgs e)
		{
			this.selectItem(Color.Black, (Control)sender);	
		}

		private void pictureMarkerRest_Click(object sender, System.EventArgs e)
		{
			// Dropping the tool clears both flags and sends pictureMarkerRest behind the other
			// controls, then shows all tool images again, including the one that was hidden.
			this.Cursor = Cursors.Arrow;
			this.markerSelected = false;
			this.eraserSelected = false;
			this.pictureMarkerRest.SendToBack();
			this.pictureRestRed.Visible = true;
			this.pictureRestGreen.Visible = true;
			this.pictureRestBlue.Visible = true;
			this.pictureRestBlack.Visible = true;
			this.pictureEraser.Visible=true;
			
		}
	}
}

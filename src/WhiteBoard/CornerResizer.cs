/*
 * Lets a 20x20 grip resize the form that hosts it by dragging. Load caches the parent form, which
 * the mouse handlers need. A press records the cursor's offset from the form's bottom-right
 * corner. Each move while pressed sets the size that keeps this offset, per axis and only at or
 * above that axis's minimum. A release ends the drag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WhiteBoard
{
	/// <summary>
	/// Summary description for CornerResizer.
	/// </summary>
	public partial class CornerResizer : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureGrip;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Example: with minWidth 580, a computed width of 560 leaves the width as it is rather
		/// than clamping it to 580.
		/// </summary>
		public int minWidth = 580;
		public int minHeight = 220;
		
		private System.Windows.Forms.Form parentForm;
		private bool resize = false;
		private Point clickPoint;

		public CornerResizer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CornerResizer));
			this.pictureGrip = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureGrip
			// 
			this.pictureGrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureGrip.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureGrip.Image")));
			this.pictureGrip.Name = "pictureGrip";
			this.pictureGrip.Size = new System.Drawing.Size(20, 20);
			this.pictureGrip.TabIndex = 0;
			this.pictureGrip.TabStop = false;
			this.pictureGrip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CornerResizer_MouseUp);
			this.pictureGrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CornerResizer_MouseMove);
			this.pictureGrip.MouseLeave += new System.EventHandler(this.CornerResizer_MouseLeave);
			this.pictureGrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CornerResizer_MouseDown);
			// 
			// CornerResizer
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureGrip});
			this.Name = "CornerResizer";
			this.Size = new System.Drawing.Size(20, 20);
			this.Load += new System.EventHandler(this.CornerResizer_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CornerResizer_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CornerResizer_MouseMove);
			this.MouseLeave += new System.EventHandler(this.CornerResizer_MouseLeave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CornerResizer_MouseDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void CornerResizer_Load(object sender, System.EventArgs e)
		{
			parentForm = this.ParentForm;
		}

		private void CornerResizer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			resize = true;
			// The cursor's distance to the form's bottom-right corner, so the size is unchanged
			// at the press.
			clickPoint = new Point(parentForm.Right - Cursor.Position.X, parentForm.Bottom - Cursor.Position.Y);
		}

		private void CornerResizer_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The resize cursor is shown on any move over the grip, dragging or not.
			parentForm.Cursor = Cursors.SizeNWSE;
			if (resize)
			{
				// Example: Left 100, Right 700, cursor at 690 on press gives offset 10. If the
				// cursor moves to 750, width = 750 + 10 - 100 = 660.
				int width = Cursor.Position.X + clickPoint.X - parentForm.Left;
				int height = Cursor.Position.Y + clickPoint.Y - parentForm.Top;
				if (width >= minWidth)
					parentForm.Width = width;
				if (height >= minHeight)
					parentForm.Height = height;
			}
		}

		private void CornerResizer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			resize = false;
			parentForm.Cursor = Cursors.Default;
		}

		private void CornerResizer_MouseLeave(object sender, System.EventArgs e)
		{
			// Leaving only restores the cursor. The drag flag stays set until MouseUp.
			parentForm.Cursor = Cursors.Default;
		}
	}
}

/*
 * Shows a resizable window whose only content is a read-only, vertically scrolling text box that
 * fills the client area with fixed usage text; the form keeps no state of its own.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WhiteBoard
{
	/// <summary>
	/// Window that tells how to use the board.
	/// </summary>
	public class HelpBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// Docked to fill, so it follows the window's size; TabStop is off so focus does not land
		/// in it.
		/// </summary>
		private System.Windows.Forms.TextBox textHelp;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HelpBox()
		{
			//
			// Required for Windows Form Designer support
			//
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
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textHelp = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textHelp
			// 
			this.textHelp.BackColor = System.Drawing.Color.White;
			this.textHelp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textHelp.Multiline = true;
			this.textHelp.Name = "textHelp";
			this.textHelp.ReadOnly = true;
			this.textHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textHelp.Size = new System.Drawing.Size(452, 418);
			this.textHelp.TabIndex = 0;
			this.textHelp.TabStop = false;
			this.textHelp.Text = "Drawing\r\n" +
				"Click a marker in the tray at the bottom of the board to pick it up, then hold the left " +
				"mouse button and drag on the board to draw in its colour.\r\n\r\n" +
				"Erasing\r\n" +
				"Click the eraser, then drag over what you want to wipe off.\r\n\r\n" +
				"Putting a tool back\r\n" +
				"Click the empty slot of the picked tool. All tools are back in the tray and a drag " +
				"draws nothing.\r\n\r\n" +
				"Text\r\n" +
				"Click on the board and type. The text is written in the colour of the last marker. " +
				"Enter starts a new line, Backspace removes the last character.\r\n\r\n" +
				"Cleaning the board\r\n" +
				"Click the help button (the first button at the top right) and choose Clean.\r\n\r\n" +
				"The window\r\n" +
				"Drag the title bar to move the window and the grip in the bottom right corner to " +
				"resize it. The buttons at the top right minimize, maximize and close it; a double " +
				"click on the title maximizes and restores it. When the window closes, the board and " +
				"the window's place are kept for the next start.";
			// 
			// HelpBox
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(452, 418);
			this.Controls.Add(this.textHelp);
			this.Name = "HelpBox";
			this.ShowInTaskbar = false;
			this.Text = "WhiteBoard Help";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WhiteBoard
{
	/// <summary>
	/// Summary description for Surface.
	/// </summary>
	public class Surface
	{		
		//Image surface that can be drawn to.
		public Bitmap image;
		public string filePath;
		private Rectangle bounds;		
		public Pen pen;
		public Font font;
		private Point contactPoint;
		public Color surfaceColor;
		private Size eraserSize = new Size(10,20);
		private Point lastPoint;		
		private string currentText;
		public delegate void UpdateHandler(Image image);
		public event UpdateHandler OnUpdate;
		private FileStream stream;
		private bool noSave;

		public Surface(Rectangle bounds)
		{
			this.bounds = bounds;
			this.surfaceColor = Color.White;
			this.image = new Bitmap(bounds.Width,bounds.Height);
			Graphics.FromImage(this.image).Clear(this.surfaceColor);
			this.pen = new Pen(Color.Black,4);
			this.font = new Font("Arial",16);
			//Path for the board picture: ~/My Pictures/whiteboard.png
			string picturesPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			if (!Directory.Exists(picturesPath))
			{
				Directory.CreateDirectory(picturesPath);
			}
			this.filePath = Path.Combine(picturesPath,"whiteboard.png");
		}

		public void setColor(Color color)
		{
			pen.Color = color;
		}

		public bool open()
		{
			bool result = true;
			try
			{
				if (!File.Exists(filePath))
				{
					image.Save(filePath);
				}
				// The stream is held open for the surface's lifetime because a bitmap read from a
				// stream needs that stream kept open, and save() writes back through it.
				stream = new FileStream(filePath,FileMode.Open,FileAccess.ReadWrite,FileShare.Read);
				image = (Bitmap)Bitmap.FromStream(stream);		
				
				// Throws if no handler is attached, which the catch turns into a memory-only
				// surface.
				OnUpdate(image);
			}
			catch(Exception)
			{
				result = false;
				noSave = true; 
				//Serious error: No write access to picture folder.
				//Will paint to memory only and not save.
			}
			return result;
		}

		public void save()
		{
			if (!noSave)
			{
				// Writes from the start of the stream and cuts off what a longer earlier PNG left
				// after the end.
				stream.Position = 0;
				image.Save(stream,System.Drawing.Imaging.ImageFormat.Png);
				stream.SetLength(stream.Position);
			}
		}

		public void connect(Point point)
		{
			//Establishes a stable starting point.
			contactPoint = point;
			lastPoint = point;
			currentText = "";
		}

		public void draw(Point point)
		{
			Graphics g = Graphics.FromImage(image);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			
			//Interpolating between mouse points results in a smooth linear spline.
			g.DrawLine(pen,lastPoint,point);
			
			//Makes joints smooth, because DrawLine leaves a lagging gap on the vertices.			
			RectangleF r = new RectangleF(point.X-pen.Width/2,point.Y-pen.Width/2,pen.Width,pen.Width);
			// With a 4-pixel pen at (10,10) this fills the circle from (8,8) to (12,12), covering
			// the line's end cap.
			SolidBrush brush = new SolidBrush(pen.Color);
			g.FillEllipse(brush, r);
			brush.Dispose();
			g.Dispose();
			
			lastPoint = point;

			OnUpdate(image);
		}

		public void drawText(string text)
		{
			// Text is redrawn in the surface colour first to hide the old string, so changing the
			// text never leaves stale glyphs behind.
			drawCurrentText(surfaceColor);
			
			currentText = currentText + text;

			drawCurrentText(pen.Color);
			
			OnUpdate(image);
		}

		public void drawTextBackspace()
		{
			if (currentText.Length > 0)
			{
				drawCurrentText(surfaceColor);

				currentText = currentText.Remove(currentText.Length - 1,1);

				drawCurrentText(pen.Color);

				OnUpdate(image);
			}
		}
		private void drawCurrentText(Color color)
		{
			
			//Draw GDI+ strings directly to images.
			Graphics g = Graphics.FromImage(image);
			SizeF size = g.MeasureString(currentText, font);     
			RectangleF drawRect = new RectangleF(contactPoint.X,contactPoint.Y,size.Width,size.Height);                
			g.DrawString(currentText, font, new SolidBrush(color), drawRect);
		}

		public void clean()
		{
			//Erase all drawings.
			Graphics g = Graphics.FromImage(image);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			RectangleF r = new RectangleF(0,0,image.Width,image.Height);
			g.FillRectangle(new SolidBrush(surfaceColor), r);		

			OnUpdate(image);
		}

		public void erase(Point point)
		{			
			Graphics g = Graphics.FromImage(image);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Pen eraserPen = new Pen(surfaceColor,eraserSize.Height);
			g.DrawLine(eraserPen,lastPoint,point);
			eraserPen.Dispose();
			// The box is centred horizontally, but its top is fixed at 15 above the point: with
			// the 10x20 size it spans x-5..x+5 and y-15..y+5.
			RectangleF r = new RectangleF(point.X-eraserSize.Width/2f,point.Y-15,eraserSize.Width,eraserSize.Height);
			SolidBrush brush = new SolidBrush(surfaceColor);
			g.FillRectangle(brush,r);
			brush.Dispose();
			g.Dispose();
			lastPoint = point;

			OnUpdate(image);
		}
	}
}

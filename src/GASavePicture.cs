using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

/// <summary>
/// Saves the game's pictures (share pictures, screenshots) on the PC: turns PNG bytes into a
/// bitmap, cuts a part out of it, and puts a picture on the desktop folder or the clipboard.
/// </summary>
public class GASavePicture
{
	/// <summary>
	/// The folder pictures go to: the user's desktop folder.
	/// </summary>
	public static string DesktopFolder
	{
		get { return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory); }
	}

	public Bitmap BytesToBitmap(byte[] bts)
	{
		// The bitmap keeps reading its stream, so the stream is not closed here.
		MemoryStream ms = new MemoryStream(bts);
		return new Bitmap(ms);
	}

	/// <summary>
	/// The part of bitmap starting at (x, y), width by height, clipped to the bitmap.
	/// </summary>
	public Bitmap Func_Cut(Bitmap bitmap, int x, int y, int width, int height)
	{
		Rectangle rect = Rectangle.Intersect(new Rectangle(x, y, width, height), new Rectangle(0, 0, bitmap.Width, bitmap.Height));
		if (rect.Width <= 0 || rect.Height <= 0)
		{
			throw new ArgumentException("the cut lies outside the picture");
		}
		Bitmap des = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);
		using (Graphics g = Graphics.FromImage(des))
		{
			g.DrawImage(bitmap, new Rectangle(0, 0, rect.Width, rect.Height), rect, GraphicsUnit.Pixel);
		}
		return des;
	}

	/// <summary>
	/// Writes the picture to the desktop folder as a PNG named after the time; returns its path.
	/// </summary>
	public string Func_SaveToDesktop(byte[] bts)
	{
		string folder = DesktopFolder;
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, "picture_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
		using (Bitmap bitmap = BytesToBitmap(bts))
		{
			bitmap.Save(path, ImageFormat.Png);
		}
		return path;
	}

	/// <summary>
	/// Puts the picture on the system clipboard (the clipboard wants a single-threaded apartment).
	/// </summary>
	public void Func_SaveToClipboard(byte[] bts)
	{
		Bitmap bitmap = BytesToBitmap(bts);
		Exception error = null;
		Thread thread = new Thread(() =>
		{
			try
			{
				System.Windows.Forms.Clipboard.SetImage(bitmap);
			}
			catch (Exception e)
			{
				error = e;
			}
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		thread.Join();
		if (error != null)
		{
			throw error;
		}
	}
}

/*
 * Saves a picture to the clipboard. The picture comes from the bytes in a PictureInfo notification
 * or, when there are none, from a screen capture that is cropped to the camera area. Supplied
 * bytes are saved at once inside Execute. The capture path runs as a coroutine on Main.instance
 * and finishes after the current frame, so the callback is kept in a field for it. Both paths
 * report success or failure through the callback and then send the auto tween alert notification.
 */
using System;
using System.IO;
using System.Drawing;
using System.Timers;
using System.Collections;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using PelleVex;

public class GASavePictureToClipboardCmd : PureMVC.Patterns.SimpleCommand
{
	/// <summary>
	/// 第二步：保存图片到剪切板
	/// </summary>
	public GASavePictureToClipboardCmd ()
	{
	}

	/// <summary>
	/// Set by Execute before the coroutine starts, because CaptureScreen reports to it only after a
	/// frame has passed.
	/// </summary>
	private PictureInfo.SavePictureDelegate callBack = null;

	public override void Execute (PureMVC.Interfaces.INotification notification)
	{
		PictureInfo info = notification.Body as PictureInfo;

		this.callBack = info.callBack;

		// Null bytes mean the screen must be captured, and CaptureScreen then sends the alert
		// notification itself.
		if (info.bts == null) {
			Main.instance.StartCoroutine (this.CaptureScreen ());
		} else {

			GASavePicture save = new GASavePicture ();

			try {

				// An exception from the save is caught and turned into a false callback instead of
				// escaping Execute.
				save.Func_SaveToClipboard (info.bts);

				if (info.callBack != null) {
					info.callBack (true);
				}

			} catch {
			
				if (info.callBack != null) {
					info.callBack (false);
				}
			
			}
			
			this.SendNotification ("AlertMediatorset auto tween alert state", true);
		}

	}

	//截屏
	private IEnumerator CaptureScreen ()
	{

		Camera UICamera = PelleVex.GAGameCamera.InstanceVar.UICameraVar.GetComponent<UnityEngine.Camera> ();

		GASavePicture save = new GASavePicture ();

		int width = Screen.width;
		int height = Screen.height;
			
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		// ReadPixels must read a finished frame, so the read waits until the end of the frame.
		yield return new WaitForEndOfFrame ();

		try {
			
			tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
			tex.Apply ();

			byte[] bts = tex.EncodeToPNG ();

			UnityEngine.Object.Destroy (tex);

			Bitmap bitmap = save.BytesToBitmap (bts);

			//主相机画面
			int _u3d_width = UICamera.pixelWidth; 
			int _u3d_height = UICamera.pixelHeight;

			//位置X原始差
			int _XOriginalPoor = (Screen.width - _u3d_width) / 2;

			//上下左右黑边
			int _offSetWidth = 3;

			// The camera view is centred horizontally. With a 1920-wide screen and a 1600-wide
			// camera, the left offset is 160 and x becomes 163.
			int _x = _XOriginalPoor + _offSetWidth;

			//y是从上往下的计算
			int _y = Screen.height - _u3d_height - (Screen.height - _u3d_height) / 2;

			int _u3d_new_width = _u3d_width - (_offSetWidth * 2);
			// Only one 3-pixel border is taken from the height. For example, 900 becomes 897,
			// while the width loses 6 pixels, so 1600 becomes 1594.
			int _u3d_new_height = _u3d_height - _offSetWidth;

			// For a 1920x1080 screen and a 1600x900 camera, y = 1080 - 900 - 90 = 90, so the cut
			// is 1594x897 starting at (163, 90).
			Bitmap des = save.Func_Cut (bitmap, _x, _y, _u3d_new_width, _u3d_new_height);

			MemoryStream ms = new MemoryStream ();
			des.Save (ms, System.Drawing.Imaging.ImageFormat.Png);

			save.Func_SaveToClipboard (ms.GetBuffer ());
			
			if (this.callBack != null) {
				this.callBack (true);
			}
		} catch {
		
			// Any exception in reading, encoding, cropping or saving ends here as a false
			// callback.
			if (this.callBack != null) {
				this.callBack (false);
			}
		}

		this.SendNotification ("AlertMediatorset auto tween alert state", true);
	}

}

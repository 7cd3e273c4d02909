/*
 * Does the same work as the clipboard command, but writes the picture to a file through
 * Func_SaveToDesktop. The picture comes from the PictureInfo bytes or, when those are null, from a
 * screen capture run as a coroutine that crops the result to the camera area. The callback is
 * stored in a field so the coroutine, which finishes after the frame ends, can still report to it.
 * Each path reports true or false and then sends the auto tween alert notification.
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

public class GASavePictureToDesktopCmd : PureMVC.Patterns.SimpleCommand
{
	/// <summary>
	/// 第二步：保存图片到文件
	/// </summary>
	public GASavePictureToDesktopCmd ()
	{
	}

	private PictureInfo.SavePictureDelegate callBack = null;

	private string lockKey = "SavePictureToDesktopCmd-show";

	public override void Execute (PureMVC.Interfaces.INotification notification)
	{
		PictureInfo info = notification.Body as PictureInfo;

		// Kept for CaptureScreen, which reports to this field only after the frame has ended.
		this.callBack = info.callBack;

		// Without bytes the capture coroutine takes over, and it sends the alert notification when
		// it ends.
		if (info.bts == null) {

			Main.instance.StartCoroutine (this.CaptureScreen ());
		} else {

			GASavePicture save = new GASavePicture ();

			try {
				// A throwing save is caught below and reported as false.
				save.Func_SaveToDesktop (info.bts);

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
		// Pixels are read only after rendering completes, so the captured frame is the finished
		// one.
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

			// Half the width difference centres the cut on the camera. For example, (1280 - 1000)
			// / 2 + 3 = 143.
			int _x = _XOriginalPoor + _offSetWidth;

			//y是从上往下的计算
			int _y = Screen.height - _u3d_height - ((Screen.height - _u3d_height) / 2);

			int _u3d_new_width = _u3d_width - (_offSetWidth * 2);
			// The height loses one border and the width loses two, so 1000x600 becomes 994x597.
			int _u3d_new_height = _u3d_height - _offSetWidth;

			Bitmap des = save.Func_Cut (bitmap, _x, _y, _u3d_new_width, _u3d_new_height);

			MemoryStream ms = new MemoryStream ();
			des.Save (ms, System.Drawing.Imaging.ImageFormat.Png);

			// Saves the PNG re-encoded from the cropped bitmap, not the full-screen PNG.
			save.Func_SaveToDesktop (ms.GetBuffer ());
			
			if (this.callBack != null) {
				this.callBack (true);
			}
		} catch {
		
			// Any exception from pixel reading through file saving is reported as false.
			if (this.callBack != null) {
				this.callBack (false);
			}
		}

		this.SendNotification ("AlertMediatorset auto tween alert state", true);
	}

}

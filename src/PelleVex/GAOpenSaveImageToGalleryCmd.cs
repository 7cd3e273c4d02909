/*
 * Saves an image. A non-empty byte array in the notification body goes straight to GotoSave.
 * Otherwise a coroutine hosted on Main.instance captures the screen as a JPEG and hands those
 * bytes to GotoSave, because a SimpleCommand cannot start coroutines itself.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections; // Needed for Coroutines.

namespace PelleVex
{
    public class GAOpenSaveImageToGalleryCmd : SimpleCommand
	{
		public GAOpenSaveImageToGalleryCmd():base()
		{
		}

		public override void Execute(INotification notification)
		{
            byte[] data = notification.Body as byte[];
            // A body of any other type becomes null through the as-cast, so it also leads to a
            // screenshot.
            if (data == null || data.Length == 0)
            {
                Main.instance.StartCoroutine(ScreenShortDate());
            }
            else
            {
                GotoSave(data);
            }
        }

        /// <summary>
        /// The texture matches the current screen size. The pixels are read only after rendering
        /// ends, and the texture is destroyed once encoded, since only the JPEG bytes are kept.
        /// </summary>
        IEnumerator ScreenShortDate()
        {
            int Width = Screen.width;
            int Height = Screen.height;
            Texture2D Tex = new Texture2D(Width, Height, TextureFormat.RGB24, false);
            //截取屏幕其实要在WaitForEndofFrame（），要不然会有一张透明的图像  
            yield return new WaitForEndOfFrame();
            Tex.ReadPixels(new Rect(0, 0, Width, Height), 0, 0);
            Tex.Apply();
            byte[] bytes = Tex.EncodeToJPG();
            Object.Destroy(Tex);
            GotoSave(bytes);
        }

        void GotoSave(byte[] data)
        {
        }
    }
}

/*
 * Starts a WeChat share from image bytes in the notification body. With no bytes, a coroutine
 * captures the screen at the end of the frame and shares it as JPG. With bytes, the share runs
 * only when Main reports that sending to WeChat is supported. GotoShare locks the mask and shows
 * loading under the "wechat share" key, then builds thumbnail and full-size images through
 * Main.GetImage.
 */
using Common;
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.GameHall;

namespace PelleVex
{
    public class GAOpenWxShareCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            byte[] data = notification.Body as byte[];
            if (data == null || data.Length == 0)
            {
                Main.instance.StartCoroutine(ScreenShortDate());
            }
            else
            {
                if (Main.instance.IsSuportSendToWechat())
                {
                    GotoShare(data);
                }
            }
        }

        private IEnumerator ScreenShortDate()
        {
            SendNotification(GAAlertMediator.NAME + Constant.HIDEAUTOTWEENALERT);
            int width = Screen.width;
            int height = Screen.height;
            Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
            // ReadPixels has to run after rendering finishes, so the capture waits for the end of
            // the frame.
            yield return new WaitForEndOfFrame();
            screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            screenShot.Apply();
            byte[] data = screenShot.EncodeToJPG();
            // The texture is destroyed once the JPG bytes exist, before sharing starts; the
            // screenshot path does not check IsSuportSendToWechat.
            GameObject.Destroy(screenShot);
            GotoShare(data);
            SendNotification(GAMallMediator.NAME + Constant.DESTROY);
        }

        private void GotoShare(byte[] data)
        {
            try
            {
                GAUIMask.InstanceVar.Func_Lock("wechat share", 100);
                GAUILoading.InstanceVar.Func_Show("wechat share", 101);
                byte[] thumb = Main.instance.GetImage(data, Constant.baseThumbSize);
                byte[] photo = Main.instance.GetImage(data, Constant.baseSize);
            }
            catch
            {

            }
        }
    }
}

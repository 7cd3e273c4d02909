/*
 * Shares either the image bytes from the notification body or, when none are given, a screenshot
 * taken at the end of the frame and encoded as JPG. Given bytes are shared only when Main reports
 * that sending to WeChat is supported. The screenshot path shares without that check and then
 * sends the mall destroy notification. GotoShare locks the mask and shows loading under "wechat
 * share", then builds thumbnail and full-size images through Main.GetImage.
 */
using Common;
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.GameHall;

namespace PelleVex
{
    public class GAOpenWxShareToFriend : SimpleCommand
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
            yield return new WaitForEndOfFrame();
            screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            screenShot.Apply();
            byte[] data = screenShot.EncodeToJPG();
            // The JPG bytes are a separate array, so destroying the texture afterwards leaves them
            // intact.
            GotoShare(data);
            GameObject.Destroy(screenShot);
            SendNotification(GAMallMediator.NAME + Constant.DESTROY);
        }

        /// <summary>
        /// 去分享
        /// </summary>
        /// <param name="data">The data.</param>
        private void GotoShare(byte[] data)
        {
            GAUIMask.InstanceVar.Func_Lock("wechat share", 100);
            GAUILoading.InstanceVar.Func_Show("wechat share", 101);
            byte[] thumb = Main.instance.GetImage(data, Constant.baseThumbSize);
            byte[] photo = Main.instance.GetImage(data, Constant.baseSize);
        }
    }
}

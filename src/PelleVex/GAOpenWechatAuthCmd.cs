/*
 * PureMVC command that reads the notification body as text. m_Content stays empty for a null body
 * and becomes null for a non-string body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenWechatAuthCmd : SimpleCommand
	{
		public GAOpenWechatAuthCmd():base()
		{
		}

		public override void Execute(INotification notification)
		{
            string m_Content = string.Empty;
            if (notification.Body != null)
            {
                m_Content = notification.Body as string;
            }
        }

    }

}

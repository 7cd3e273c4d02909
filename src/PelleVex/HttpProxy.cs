using System.Collections;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Posts web requests (HttpPacket) and hands the reply text to the packet's callback; a
    /// failed request answers with an empty JSON object.
    /// </summary>
    public class HttpProxy : Proxy
    {
        public new const string NAME = "HttpProxy";

        public HttpProxy() : base(NAME)
        {
        }

        public void Call(HttpPacket packet)
        {
            Main.instance.StartCoroutine(Send(packet));
        }

        private IEnumerator Send(HttpPacket packet)
        {
            WWW www = packet.form == null ? new WWW(packet.url) : new WWW(packet.url, packet.form);
            yield return www;

            string reply = string.IsNullOrEmpty(www.error) ? www.text : "{}";
            if (packet.callback != null)
            {
                packet.callback(reply);
            }
        }
    }
}

using System;
using UnityEngine;

namespace PelleVex
{
    /// <summary>One web request: the address, the form posted to it, and what receives the reply text.</summary>
    public class HttpPacket
    {
        public string url;
        public WWWForm form;
        public Action<string> callback;

        public HttpPacket(string url, WWWForm form, Action<string> callback)
        {
            this.url = url;
            this.form = form;
            this.callback = callback;
        }
    }
}

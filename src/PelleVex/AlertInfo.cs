using System;

namespace PelleVex
{
    /// <summary>
    /// What an alert shows: title, message, the button labels, colours and callbacks. With a
    /// centre callback only the centre button shows; a left or right callback shows the two-button
    /// layout. isAutoClose shows the close button in the corner. GetRefreshMsg, when set, rewrites
    /// the message every frame.
    /// </summary>
    public class AlertInfo
    {
        public string Title;
        public string Message;

        /// <summary>Label of the centre button; empty shows the default "OK" text.</summary>
        public string Btnokname = string.Empty;
        public string Btnnameleft = string.Empty;
        public string Btnnamelright = string.Empty;

        public Action CenterEvent;
        public Action LeftEvent;
        public Action RightEvent;

        public int Btncolorcenter = (int)BtnColor.green;
        public int Btncolorleft = (int)BtnColor.red;
        public int Btncolorright = (int)BtnColor.green;

        public bool IsShowExitRt;

        public GetTextDelegate GetRefreshMsg;

        /// <summary>The two buttons of a count-down alert (ShowMsgWithTime).</summary>
        public AlertButton Leftbtn;
        public AlertButton Rightbtn;

        public AlertInfo(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public AlertInfo(string title, string message, string okName)
            : this(title, message)
        {
            Btnokname = okName;
        }

        public AlertInfo(string title, string message, Action center)
            : this(title, message)
        {
            CenterEvent = center;
        }

        public AlertInfo(string title, string message, string okName, Action center)
            : this(title, message, okName)
        {
            CenterEvent = center;
        }

        public AlertInfo(string title, string message, string okName, bool isAutoClose)
            : this(title, message, okName)
        {
            IsShowExitRt = isAutoClose;
        }

        public AlertInfo(string title, string message, string okName, Action center, bool isAutoClose)
            : this(title, message, okName, center)
        {
            IsShowExitRt = isAutoClose;
        }

        public AlertInfo(string title, string message, string leftName, string rightName, Action left, Action right,
            BtnColor leftColor, BtnColor rightColor, bool isAutoClose = false)
            : this(title, message)
        {
            Btnnameleft = leftName;
            Btnnamelright = rightName;
            LeftEvent = left;
            RightEvent = right;
            Btncolorleft = (int)leftColor;
            Btncolorright = (int)rightColor;
            IsShowExitRt = isAutoClose;
        }

        public AlertInfo(string title, string message, string leftName, string rightName, Action left, Action right,
            BtnColor leftColor, BtnColor rightColor, bool isAutoClose, GetTextDelegate getRefreshMsg)
            : this(title, message, leftName, rightName, left, right, leftColor, rightColor, isAutoClose)
        {
            GetRefreshMsg = getRefreshMsg;
        }
    }

    /// <summary>One button of a count-down alert: label, colour, callback and optional count-down.</summary>
    public class AlertButton
    {
        public string btnLable = string.Empty;
        public BtnColor color = BtnColor.green;
        public Action btnCall;
        public AlertTime alerttime;
    }

    /// <summary>
    /// Count-down on an alert button: the label shows preString + seconds left + endString, and
    /// timeFinishCalll runs when iTimeLen seconds have passed.
    /// </summary>
    public class AlertTime
    {
        public int iTimeLen;
        public string preString = string.Empty;
        public string endString = string.Empty;
        public Action timeFinishCalll;
    }
}

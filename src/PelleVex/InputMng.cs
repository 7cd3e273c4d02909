/*
 * Handles two kinds of UI input. RefreshTouch, attached to Main.guiEvent by TouchStart, maps
 * pointer positions into a 1136x640 reference space and forwards them to GAUILoading as clicks or
 * drags. InputListener, attached to Main.lateUpdateEvent by Start, reacts to Escape by unwinding a
 * stack of back actions that views register with Add. Back skips entries whose view is gone or
 * inactive, calls the first live one, and asks for exit confirmation when the stack is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class InputMng
    {
        /// <summary>
        /// 按键其实很简单，就一个栈。每一层都由VIEW对象和该对象的快捷键调用。
        /// 当按下返回键的时候，会看当前最顶层的VIEW对象是不是隐藏了，
        /// 如果已经被隐藏了，直接删除该层的按键功能，并自动迭代调用返回功能。
        /// 如果没有被隐藏，直接触发按键功能，并删除该按键功能。
        /// </summary>
        Stack<KeyValuePair<GameObject, Action<GameObject>>> _backActionStack = new Stack<KeyValuePair<GameObject,Action<GameObject>>>();//反回VIEW和该视图调用的回调
        /// <summary>
        /// While the stack is non-empty, this holds the view of the top entry; Add, Remove and
        /// SendAction keep it in step.
        /// </summary>
        GameObject _curView;
        
        
        static private InputMng _singlton = new InputMng();
        static public InputMng instance
        {
            get
            {
                return _singlton;
            }

        }

        //开启输入监听
        public void TouchStart()
        {
            // The UI camera's normalized viewport is read only here, so a later change to that
            // rect is not seen until TouchStart runs again.
            _viewPort = GAGameCamera.InstanceVar.UICameraVar.GetComponent<Camera>().rect; 
            // Removing before adding keeps repeated calls from subscribing RefreshTouch twice.
            Main.guiEvent -= RefreshTouch;
            Main.guiEvent += RefreshTouch;
        }

        public void TouchEnd()
        {
            Main.guiEvent -= RefreshTouch;
            GAUILoading.InstanceVar.Func_SetClickEffect(false);
        }
        private void RefreshTouch()
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
            {
                _x = 0;
                _y = 0;

                //当前设备宽(像素)
                float _widthSize = Screen.width * _viewPort.width;
                float _heightSize = Screen.height * _viewPort.height;
                float _offsetX = Screen.width * _viewPort.x;
                float _offsetY = Screen.height * _viewPort.y;


                float STANDARD_WIDTH = 1136;
                float STANDARD_HEIGHT = 640;
                /// <summary>
                /// 表示单位以标准屏幕640：1136的情况下一个像素的多少倍
                /// 如果640等于当前设定屏幕的高，那么1136x比例显示的像素是1136/(屏幕宽/屏幕高)，
                /// 比如1136如果是上述条件，那么就640s/(1136/960)=约等于729，之后因为安全区域问题
                /// 对值进行修正，（730-729）/2
                /// </summary>
                float ss = _widthSize / _heightSize * STANDARD_HEIGHT;
                // ss is the reference width that keeps the device's aspect ratio at a height of
                // 640, and the offset centres that width within 1136. On a full-screen 1024x768
                // device, ss is about 853.3 and the offset about 141.3, so mouse x 0 maps to 141.3
                // and mouse x 1024 maps to 994.7.
                float offsetDevice2Stand = (STANDARD_WIDTH - ss) * 0.5f;
                _x = (Input.mousePosition.x - _offsetX) / _widthSize * ss + offsetDevice2Stand;
                // Input.mousePosition counts from the bottom-left, so _y runs upward from 0 at the
                // viewport's bottom edge.
                _y = (Input.mousePosition.y - _offsetY) / _heightSize * STANDARD_HEIGHT;

                if (_y > STANDARD_HEIGHT)
                {
                    return;
                }
                // The press frame triggers the click effect; later frames while the button is held
                // are forwarded as drags.
                if (Input.GetMouseButtonDown(0))
                {
                    GAUILoading.InstanceVar.Func_ClickEffect(_x, _y);
                }
                else
                {
                    GAUILoading.InstanceVar.RefreshDrag(_x, _y);
                }
            }

            
        }
        float _x;
        float _y;
        Rect _viewPort;

        const string DefaultKey = "InputMng";

        List<string> _stopList = new List<string>();
        public void Start()
        {
            Start(DefaultKey);
        }
        public void Start(string key)
        {
            // Listening resumes only once every key that stopped it has been started again;
            // starting a key that is not listed, with the list empty, just re-attaches.
            if (_stopList.Contains(key))
            {
                _stopList.Remove(key);
            }
            if (_stopList.Count == 0)
            {
                Main.lateUpdateEvent -= InputListener;
                Main.lateUpdateEvent += InputListener;
            }
        }

        public void Startlistener()
        {
            Debug.Log("Startlistener--------------------------------");
            if (_stopList != null)
            {
               _stopList.Clear(); 
            }
            Main.lateUpdateEvent -= InputListener;
            Main.lateUpdateEvent += InputListener;
        }

        public void Stop()
        {
            Stop(DefaultKey);
        }
        public void Stop(string key)
        {
            if (!_stopList.Contains(key))
            {
                _stopList.Add(key);
            }
            Main.lateUpdateEvent -= InputListener;
        }


        public void Add(GameObject go, Action<GameObject> action)
        {
            _backActionStack.Push(new KeyValuePair<GameObject, Action<GameObject>>(go, action));

            _curView = go;
        }

        private void Remove()
        {
            try
            {
                _backActionStack.Pop();

                if (_backActionStack.Count!=0)
                {

                    _curView = _backActionStack.Peek().Key;
                }
            }
            catch (Exception)
            {

            }
        }

        private void SendAction()
        {
            try
            {
                // The entry is popped before its callback runs, so a callback that calls Add
                // leaves its new view on top and current. An exception from the callback is caught
                // below, which skips the _curView update.
                KeyValuePair<GameObject, Action<GameObject>> item = _backActionStack.Pop();
                if (item.Value != null)
                {
                    item.Value(item.Key);
                }

                if (_backActionStack.Count != 0)
                {
                    
                    _curView = _backActionStack.Peek().Key; 
                }
            }
            catch (Exception)
            {
                
            }
        }

        private void InputListener()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Back();
            }
            if (Input.GetKeyDown(KeyCode.F8))
            {
                Menu();
            }
        }

        private bool Check()
        {
            // Unity's overloaded == also treats a destroyed GameObject as null.
            if (_curView == null)
            {
                return false;
            }
            if (!_curView.activeInHierarchy)
            {
                return false;
            }
            return true;
        }

        private void Back()
        {
            if (_backActionStack.Count!=0)
            {
                if (Check())
                {
                    SendAction();
                }
                else
                {
                    // Dead or inactive entries are discarded and Back retries, so one Escape press
                    // runs at most one action, the one for the topmost active view.
                    Remove();
                    Back();
                }
            }
            else
            {
                // With nothing left to go back from, Escape asks for exit confirmation; cancel
                // does nothing and confirm posts the exit notification.
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("130074"), GATextManager.Instance.GetByID("130075"), GATextManager.Instance.GetByID("130076"), GATextManager.Instance.GetByID("130077"), this.callCancel, this.callExitApp, BtnColor.red, BtnColor.green, false)); //提示退出
            }
        }

        private void callCancel()
        {

        }

        public void callExitApp()
        {
            GameFacade.Instance.SendNotification("exit application");
        }

        private void Menu()
        {

        }
    }
}

using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// The behaviour that the first scene holds. Unity calls it each frame; it raises the static
    /// events that the game's managers subscribe to, keeps the scene-wide objects (the common root,
    /// the default alert, the current table scene) and answers the device questions of the game.
    /// Its Start starts the game through GameFacade.Startup.
    /// </summary>
    public class Main : MonoBehaviour
    {
        public static Main instance;

        public static event Action updateEvent;
        public static event Action lateUpdateEvent;
        public static event Action updateDownloadEvent;
        public static event Action keyUpEvent;
        public static event Action preGUIEvent;
        public static event Action guiEvent;
        public static event Action postGUIEvent;

        /// <summary>Root of the table scene while a game is on; null in the lobby.</summary>
        public Transform scene;

        /// <summary>Parent of the shared overlays (loading, masks) and of the audio sources.</summary>
        public GameObject common;

        /// <summary>The alert built into the scene, used before the downloaded alert exists.</summary>
        public GameObject deaufltAlert;

        public bool IsLoadIngGameResouse;

        public bool isServerOn;

        /// <summary>Seconds the loading overlay may stay up before it is taken down.</summary>
        public float timeOutLength = 30f;

        /// <summary>Seconds before a started delayed return to the lobby happens.</summary>
        public float delayBackLobbyLength = 3f;

        /// <summary>Seconds a WeChat sign-in may take before the loading overlay is taken down.</summary>
        public float wechatAuthLength = 20f;

        private bool _timeOutChecking;
        private bool _timeOutSuspended;
        private float _timeOutStart;

        private bool _delayBackLobby;
        private float _delayBackLobbyStart;

        private bool _wechatAuth;
        private float _wechatAuthStart;

        private bool _isWindowFocus = true;
        private bool _stopUpdate;

        public bool IsWindowFocus
        {
            get { return _isWindowFocus; }
        }

        /// <summary>True while the application is paused (in the background).</summary>
        public bool GetStopUpdateValue
        {
            get { return _stopUpdate; }
        }

        /// <summary>Keeps the screen from dimming while set (during a game).</summary>
        public bool ForceKeepScreen
        {
            get { return Screen.sleepTimeout == SleepTimeout.NeverSleep; }
            set { Screen.sleepTimeout = value ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting; }
        }

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            if (common == null)
            {
                common = new GameObject("Common");
                common.transform.parent = transform;
                GameObject audio = new GameObject("Audio");
                audio.transform.parent = common.transform;
                GameObject record = new GameObject("audioRecord");
                record.transform.parent = audio.transform;
                record.AddComponent<AudioSource>();
                for (int i = 0; i < 5; i++)
                {
                    GameObject play = new GameObject("audioPlay" + i);
                    play.transform.parent = audio.transform;
                    play.AddComponent<AudioSource>();
                }
            }

            if (deaufltAlert == null)
            {
                GameObject prefab = Resources.Load<GameObject>("alert/deaufltAlert");
                if (prefab != null)
                {
                    deaufltAlert = Instantiate(prefab);
                    deaufltAlert.name = "deaufltAlert";
                    deaufltAlert.transform.parent = transform;
                    deaufltAlert.SetActive(false);
                }
            }
        }

        void Start()
        {
            GameFacade.Instance.Startup();
        }

        void Update()
        {
            if (updateEvent != null)
            {
                updateEvent();
            }

            if (updateDownloadEvent != null)
            {
                updateDownloadEvent();
            }

            // The back key (Escape on a PC) closes the menu on top.
            if (keyUpEvent != null && Input.GetKeyUp(KeyCode.Escape))
            {
                keyUpEvent();
            }

            CheckTimeOut();
            CheckDelayBackLobby();
            CheckWechatAuth();
            SendChatVolume();
        }

        void LateUpdate()
        {
            if (lateUpdateEvent != null)
            {
                lateUpdateEvent();
            }
        }

        void OnGUI()
        {
            if (preGUIEvent != null)
            {
                preGUIEvent();
            }

            if (guiEvent != null)
            {
                guiEvent();
            }

            if (postGUIEvent != null)
            {
                postGUIEvent();
            }
        }

        void OnApplicationFocus(bool focus)
        {
            _isWindowFocus = focus;
        }

        void OnApplicationPause(bool pause)
        {
            _stopUpdate = pause;
        }

        #region loading time-out

        /// <summary>Starts timing the loading overlay (GAUILoading.Func_Show).</summary>
        public void StartTimeOutCheck()
        {
            _timeOutChecking = true;
            _timeOutStart = Time.realtimeSinceStartup;
        }

        public void StopTimeOutCheck()
        {
            _timeOutChecking = false;
        }

        /// <summary>True while a long download shows its progress: the time-out waits.</summary>
        public void SetTimeOutCheckState(bool state)
        {
            _timeOutSuspended = state;
            _timeOutStart = Time.realtimeSinceStartup;
        }

        private void CheckTimeOut()
        {
            if (!_timeOutChecking || _timeOutSuspended)
            {
                return;
            }

            if (Time.realtimeSinceStartup - _timeOutStart >= timeOutLength)
            {
                _timeOutChecking = false;
                GAUILoading.InstanceVar.Func_ForceHide();
            }
        }

        #endregion

        #region delayed return to the lobby

        public void StartDelayBackLobby()
        {
            _delayBackLobby = true;
            _delayBackLobbyStart = Time.realtimeSinceStartup;
        }

        public void StopDelayBackLobby()
        {
            _delayBackLobby = false;
        }

        private void CheckDelayBackLobby()
        {
            if (_delayBackLobby && Time.realtimeSinceStartup - _delayBackLobbyStart >= delayBackLobbyLength)
            {
                _delayBackLobby = false;
                GameFacade.Instance.SendNotification("back lobby");
            }
        }

        #endregion

        #region wechat

        public void StartWechatAuthTimer()
        {
            _wechatAuth = true;
            _wechatAuthStart = Time.realtimeSinceStartup;
        }

        public void StopWechatAuthTimer()
        {
            _wechatAuth = false;
        }

        private void CheckWechatAuth()
        {
            if (_wechatAuth && Time.realtimeSinceStartup - _wechatAuthStart >= wechatAuthLength)
            {
                _wechatAuth = false;
                GAUILoading.InstanceVar.Func_ForceHide();
            }
        }

        /// <summary>WeChat is not on this machine.</summary>
        public bool IsInstallWechat()
        {
            return false;
        }

        public bool IsSuportSendToWechat()
        {
            return false;
        }

        public bool IsSuportWxPay()
        {
            return false;
        }

        #endregion

        #region device

        /// <summary>The game is laid out in landscape.</summary>
        public void SetSceenLandscape()
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        /// <summary>No microphone: voice chat is not available.</summary>
        public bool HasVoiceDevice()
        {
            return Microphone.devices != null && Microphone.devices.Length > 0;
        }

        public bool HasVoicePermission()
        {
            return HasVoiceDevice();
        }

        /// <summary>Battery level 0..1; a machine without battery reads full.</summary>
        public float GetCurrentBattery()
        {
            float level = SystemInfo.batteryLevel;
            return level < 0f ? 1f : level;
        }

        /// <summary>While a chat message records, the level (0..100) of the microphone's latest samples goes to the chat's meter.</summary>
        private void SendChatVolume()
        {
            GAChatproxy chat = GameFacade.Instance.RetrieveProxy(GAChatproxy.NAME) as GAChatproxy;
            if (chat == null || chat.recordClipVar == null || !Microphone.IsRecording(chat.deviceNameVar))
            {
                return;
            }
            float[] latest = new float[128];
            int position = Microphone.GetPosition(chat.deviceNameVar);
            if (position < latest.Length || !chat.recordClipVar.GetData(latest, position - latest.Length))
            {
                return;
            }
            float peak = 0f;
            foreach (float sample in latest)
            {
                peak = Mathf.Max(peak, Mathf.Abs(sample));
            }
            GameFacade.Instance.SendNotification("updatechatvol", peak * 100f);
        }

        /// <summary>Turns the voice recording source on for the lobby and off at a match.</summary>
        public void StartAudio()
        {
            SetAudioRecord(true);
        }

        public void StopAudio()
        {
            SetAudioRecord(false);
        }

        private void SetAudioRecord(bool on)
        {
            Transform record = common == null ? null : common.transform.Find("Audio/audioRecord");
            if (record != null)
            {
                AudioSource source = record.GetComponent<AudioSource>();
                if (source != null)
                {
                    source.enabled = on;
                }
            }
        }

        /// <summary>Starts the location service; its first fix goes to GPSManager as "latitude,longitude".</summary>
        public void ReStartLocation()
        {
            StartCoroutine(WaitLocation());
        }

        private IEnumerator WaitLocation()
        {
            Input.location.Start();
            while (Input.location.status == LocationServiceStatus.Initializing)
            {
                yield return null;
            }
            if (Input.location.status == LocationServiceStatus.Running)
            {
                LocationInfo fix = Input.location.lastData;
                GPSManager.Instance.GetGpsLocation(fix.latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                    + fix.longitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region web pages

        public void OpenWebPage(string title, string url, string closeText)
        {
            OpenPageUrl(url);
        }

        public void OpenPageUrl(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                Application.OpenURL(url);
            }
        }

        #endregion

        #region ui helpers

        /// <summary>Scales a downloaded NGUI root like the rest of the UI (height 640).</summary>
        public void ResetUIRoot(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            UIRoot root = go.GetComponent<UIRoot>();
            if (root != null)
            {
                root.scalingStyle = UIRoot.Scaling.Constrained;
                root.manualHeight = 640;
                root.fitHeight = true;
                root.shrinkPortraitUI = true;
                root.adjustByDPI = true;
            }
        }

        /// <summary>Rebinds the shaders of a loaded object to the ones of this build.</summary>
        public void ResetShader(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
            {
                foreach (Material material in renderer.sharedMaterials)
                {
                    if (material != null && material.shader != null)
                    {
                        Shader shader = Shader.Find(material.shader.name);
                        if (shader != null)
                        {
                            material.shader = shader;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows a name on a label, cut to maxLength wide characters (a narrow one counts half)
        /// with ".." when it is longer.
        /// </summary>
        public void DealUILabelClamp(UILabel label, string text, int maxLength)
        {
            if (label == null)
            {
                return;
            }

            if (text == null)
            {
                text = string.Empty;
            }

            int limit = maxLength * 4;
            int width = 0;
            for (int i = 0; i < text.Length; i++)
            {
                width += text[i] > 0xFF ? 2 : 1;
                if (width > limit)
                {
                    label.text = text.Substring(0, i) + "..";
                    return;
                }
            }

            label.text = text;
        }

        public void AnimationSample(Animation anim, string clipName, float time)
        {
            if (anim == null)
            {
                return;
            }

            AnimationState state = anim[clipName];
            if (state != null)
            {
                state.time = time;
                state.enabled = true;
                anim.Sample();
                state.enabled = false;
            }
        }

        /// <summary>True when the password holds anything but letters and digits.</summary>
        public bool IsPwdContainsPunctuation(string pwd)
        {
            if (string.IsNullOrEmpty(pwd))
            {
                return false;
            }

            return Regex.IsMatch(pwd, "[^A-Za-z0-9]");
        }

        #endregion

        #region images

        /// <summary>A QR code of the text, 256 by 256, black on white.</summary>
        public Texture2D Texture2dQrCode(string text)
        {
            const int size = 256;
            ZXing.Common.BitMatrix matrix = new ZXing.QrCode.QRCodeWriter().encode(
                text ?? string.Empty, ZXing.BarcodeFormat.QR_CODE, size, size);

            Texture2D texture = new Texture2D(size, size);
            Color32[] pixels = new Color32[size * size];
            Color32 black = new Color32(0, 0, 0, 255);
            Color32 white = new Color32(255, 255, 255, 255);
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    // Texture rows run bottom-up.
                    pixels[(size - 1 - y) * size + x] = matrix[x, y] ? black : white;
                }
            }
            texture.SetPixels32(pixels);
            texture.Apply();
            return texture;
        }

        /// <summary>
        /// The picture scaled so that its longer side is at most maxSize, as PNG bytes.
        /// </summary>
        public byte[] GetImage(byte[] data, int maxSize)
        {
            Texture2D source = new Texture2D(2, 2);
            source.LoadImage(data);

            int width = source.width;
            int height = source.height;
            if (width <= maxSize && height <= maxSize)
            {
                return source.EncodeToPNG();
            }

            float scale = (float)maxSize / Mathf.Max(width, height);
            int newWidth = Mathf.Max(1, (int)(width * scale));
            int newHeight = Mathf.Max(1, (int)(height * scale));
            Common.GATextureScale.Func_Bilinear(source, newWidth, newHeight);
            return source.EncodeToPNG();
        }

        #endregion
    }
}

using System.Collections;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// The two cameras of the game: the NGUI camera (UICameraVar, which also carries the tween
    /// templates that buttons copy) and the table scene camera (SceneCameraVar). Loaded once at
    /// start; locking the UI camera stops every click on the UI.
    /// </summary>
    public class GAGameCamera
    {
        private static GAGameCamera _instance;

        private GameObject _cameraVar;
        private GameObject _uiCameraVar;
        private GameObject _sceneCameraVar;
        private Vector3 _scenePositionVar;

        public static GAGameCamera InstanceVar
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GAGameCamera();
                }
                return _instance;
            }
        }

        public GameObject UICameraVar
        {
            get { return _uiCameraVar; }
        }

        public GameObject SceneCameraVar
        {
            get { return _sceneCameraVar; }
        }

        /// <summary>Builds the cameras under the start object (once).</summary>
        public void Func_Load()
        {
            if (_cameraVar != null)
            {
                return;
            }

            _cameraVar = GameObject.Instantiate(Resources.Load<GameObject>("camera/Res_camer_a"));
            _cameraVar.name = "Camera";
            _cameraVar.transform.parent = Main.instance.transform;

            _uiCameraVar = _cameraVar.transform.Find("UICamera").gameObject;
            _uiCameraVar.layer = 5;
            UICamera uiCamera = _uiCameraVar.GetComponent<UICamera>();
            uiCamera.enabled = true;

            _sceneCameraVar = _cameraVar.transform.Find("SceneCamera").gameObject;
            _scenePositionVar = _sceneCameraVar.transform.localPosition;
        }

        /// <summary>Stops clicks on the UI until the next unlock.</summary>
        public void Func_LockUICamera()
        {
            _uiCameraVar.GetComponent<UICamera>().enabled = false;
        }

        public void Func_UnLockUICamera()
        {
            _uiCameraVar.GetComponent<UICamera>().enabled = true;
        }

        /// <summary>Stops clicks on the UI for the given seconds.</summary>
        public void Func_LoacUICamera(float seconds)
        {
            Func_LockUICamera();
            Main.instance.StartCoroutine(UnLockLater(seconds));
        }

        private IEnumerator UnLockLater(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Func_UnLockUICamera();
        }

        /// <summary>Plays the scene camera's move into the table.</summary>
        public void Func_PlayAnimation()
        {
            Animation anim = _sceneCameraVar.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Play();
            }
        }

        /// <summary>Shakes the UI camera (a big win, a bomb).</summary>
        public void Func_PlayUiCameraShake()
        {
            Animation anim = _uiCameraVar.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Play();
            }
        }

        /// <summary>Puts the scene camera back where it was once an effect has moved it.</summary>
        public void Func_RefreshPositionToEffectFinish()
        {
            _sceneCameraVar.transform.localPosition = _scenePositionVar;
        }
    }
}

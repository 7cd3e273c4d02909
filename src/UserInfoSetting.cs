/*
 * Each time the component is enabled, and only if GameSdkConfig.my_userid is not null, it requests
 * user information from the support server with GetInitDataCallBack as the handler.
 */
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
public class UserInfoSetting : MonoBehaviour
{

	void Awake ()
    {
	
	}
	
	void Start ()
    {
	
	}

    void OnEnable()
    {
        // Runs on every enable, so the request repeats each time the object is reactivated.
        StartGetInitData();
    }

    void OnDisable()
    {
        
    }

    void Update ()
    {
	
	}

    internal void StartGetInitData()
    {
        if (GameSdkConfig.my_userid != null)
        {
            SupportConnect.SendToSupportServer(DataCommand.SD_USER_INFOR, null, GetInitDataCallBack);
        }
    }
    /// <summary>
    /// GetInitDataCallBack
    /// </summary>
    /// <param name="re_result"></param>
    /// <param name="msg"></param>
    internal void GetInitDataCallBack(char re_result, string msg)
    {
    }
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using PelveBex.EvilOfDarkness.Client;

public class FBFriendInfo
{
    public string   ID;
    public string   Name;
    public string   Url;
}

public class EodFacebookManager : SingletonCommon<EodFacebookManager>
{
    public delegate void    FBResult<T>(T Result);
    FBResult<eFBInitResult>     OnInitCallBack;
    FBResult<eFBLoginResult>    OnLoginCallBack;
    FBResult<eFBApiResult>      OnApiCallBack;

    Dictionary<eFBApiCommand, FBResult<eFBApiResult> >   OnDicApiCommand    = new Dictionary<eFBApiCommand,   FBResult<eFBApiResult> >();
    
    public string       UserID;
    public string       UserName;    
    public string       UserPicUrl;
    public UITexture    UserPicture;         

    // 로그인 결과 있을때 입력되는 Log
    string m_strMsg;

    Dictionary<string, FBFriendInfo>   m_DicAppFriendInfo   = new Dictionary<string, FBFriendInfo>();

    public void ClearData()
    {
        OnInitCallBack          = null;
        OnLoginCallBack         = null;
        
        UserID                  = null;
        UserName                = null;
        UserPicUrl              = null;
        UserPicture             = null;
        
        m_strMsg                = null;

        OnDicApiCommand.Clear();
        m_DicAppFriendInfo.Clear();
    }

    public void FBInit(FBResult<eFBInitResult> callback)
    {
        OnInitCallBack  = callback;
        
        #if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID
        if(EodGameManager.Get.FacebookTestMod == true || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FB.Init(OnInitComplete, OnHideUnity);
        }
        else
        {
            if(OnInitCallBack != null)
                OnInitCallBack(eFBInitResult.Fail);
        }
        #else
        if(OnInitCallBack != null)
            OnInitCallBack(eFBInitResult.Fail);
        #endif
    }

    //-----------------------------------------------------------
    // 페이스북 로그인
    public void FBLogin(FBResult<eFBLoginResult> callback)
    {
        OnLoginCallBack     = callback;

        #if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID
        if(EodGameManager.Get.FacebookTestMod == true || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if(FB.IsInitialized == true)
            {
                facebookLogin();
            }
            else
            {
                FBInit(new FBResult<eFBInitResult>(OnFBInitResult));
            }
        }
        else
        {
            if(OnLoginCallBack != null)
                OnLoginCallBack(eFBLoginResult.Fail);
        }
        #else
        if(OnLoginCallBack != null)
            OnLoginCallBack(eFBLoginResult.Fail);  
        #endif
    }
    
    public void LogOutFB()
    {
        ClearData();

        #if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID
        if(EodGameManager.Get.FacebookTestMod == true || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FB.LogOut();
        }        
        #endif
    }

    // 페이스북 명령 호출
    public void SetApiCommand(eFBApiCommand eCommand, FBResult<eFBApiResult> callback)
    {
        OnDicApiCommand[eCommand]   = callback;

        switch(eCommand)
        {
            case eFBApiCommand.MyInfo:
                FB.API("/me?fields=id,name,picture,friends.limit(500).fields(id,name,picture)", HttpMethod.GET, OnMyInfoApiResult);
                break;
                
            case eFBApiCommand.MyPicture:                
                FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, OnMyPictureApiResult);
                break;
                
            case eFBApiCommand.Friends:
                FB.API("/me?fields=friends.limit(500).fields(id,name,picture)", HttpMethod.GET, OnFriendApiResult);
                break;
        }
    }

    public FBFriendInfo GetAppFriendInfoFromID(string strID)
    {
        if (m_DicAppFriendInfo.ContainsKey(strID) == false)
        {
            return null;
        }

        return m_DicAppFriendInfo[strID];
    }  

    public IDictionaryEnumerator GetAppFriendInfoList()
    {
        return m_DicAppFriendInfo.GetEnumerator();
    }
    
    void facebookLogin()
    {
        #if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID
        if(EodGameManager.Get.FacebookTestMod == true || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            List<string> permission = new List<string>() { "public_profile", "email", "user_friends" };
            
            if(FB.IsLoggedIn == false)
            {
                FB.LogInWithReadPermissions(permission,  OnHandleFBLoginResult);
            }
            else
            {
                // 이미 로그인 중인경우
                if(OnLoginCallBack != null)
                    OnLoginCallBack(eFBLoginResult.IsLoggedIn);
            }
        }
        else
        {
            if(OnLoginCallBack != null)
                    OnLoginCallBack(eFBLoginResult.Fail);
        }
        #else
        if(OnLoginCallBack != null)
                OnLoginCallBack(eFBLoginResult.Fail);
        #endif
    }
    
    #region Init Result
    void OnInitComplete()
    {
        if(OnInitCallBack != null)
            OnInitCallBack(eFBInitResult.Complete);
    }

    void OnHideUnity(bool isUnityShowne)
    {
        if(OnInitCallBack != null)
            OnInitCallBack(eFBInitResult.HideUnity);
    }
    #endregion

    #region Login Result
    void OnFBInitResult(eFBInitResult eResult)
    {
        switch(eResult)
        {
            case eFBInitResult.Complete:
                facebookLogin();
                break;

            case eFBInitResult.HideUnity:
                if(OnLoginCallBack != null)
                    OnLoginCallBack(eFBLoginResult.Fail);
                break;

            case eFBInitResult.Fail:
                if(OnLoginCallBack != null)
                    OnLoginCallBack(eFBLoginResult.Fail);
                break;
        }
    }

    eFBLoginResult GetLoginResult(IResult result)
    {
        if (result == null)
        {
            m_strMsg = "Null Response";
            return eFBLoginResult.Null;
        }

        eFBLoginResult  eRet    = eFBLoginResult.Empty;

        if (!string.IsNullOrEmpty(result.Error))
        {
            m_strMsg    = "Error - " + result.Error;
            eRet        = eFBLoginResult.Error;
        }
        else if (result.Cancelled)
        {
            m_strMsg    = "Cancelled - " + result.RawResult;
            eRet        = eFBLoginResult.Cancelled;
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            m_strMsg    = "Success - " + result.RawResult;   
            eRet        = eFBLoginResult.Complete;        
        }
        else
        {
            m_strMsg    = "Empty Response";
            eRet        = eFBLoginResult.Empty;
        }

        return eRet;
    }
    #endregion

    #region API Result
    // 내정보 받기
    void OnMyInfoApiResult(IResult result)
    {
        eFBLoginResult  eRet    = GetLoginResult(result);
        
        if(eRet == eFBLoginResult.Complete)
        {
            if(OnDicApiCommand.ContainsKey(eFBApiCommand.MyInfo) == true)
            {
                ParsingMyInfo(result.RawResult);    
                OnDicApiCommand[eFBApiCommand.MyInfo](eFBApiResult.Complete);
            }
        }
        else
        {
            if(OnDicApiCommand.ContainsKey(eFBApiCommand.MyInfo) == true)
            {
                OnDicApiCommand[eFBApiCommand.MyInfo](eFBApiResult.Fail);
            }
        }
    }
    
    // 사진 읽기 
    void OnMyPictureApiResult(IGraphResult result)
    {
        eFBLoginResult  eRet    = GetLoginResult(result);
        
        if(eRet == eFBLoginResult.Complete)
        {
            if(OnDicApiCommand.ContainsKey(eFBApiCommand.MyPicture) == true)
            {
                Sprite     sprFB  = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
                UserPicture.mainTexture  = sprFB.texture;
                OnDicApiCommand[eFBApiCommand.MyPicture](eFBApiResult.Complete);
            }
        }
        else
        {
            if(OnDicApiCommand.ContainsKey(eFBApiCommand.MyPicture) == true)
            {
                OnDicApiCommand[eFBApiCommand.MyPicture](eFBApiResult.Fail);
            }
        }
    }
    
    // 친구목록 받기
    void OnFriendApiResult(IResult result)
    {
        eFBLoginResult  eRet    = GetLoginResult(result);
        
        if(eRet == eFBLoginResult.Complete)
        {
            if(OnDicApiCommand.ContainsKey(eFBApiCommand.Friends) == true)
            {
                ParsingFriendInfo(result.RawResult);    
                OnDicApiCommand[eFBApiCommand.Friends](eFBApiResult.Complete);
            }
        }
        else
        {
            if(OnDicApiCommand.ContainsKey(eFBApiCommand.Friends) == true)
            {
                OnDicApiCommand[eFBApiCommand.Friends](eFBApiResult.Fail);
            }
        }        
    }
    #endregion
    
    void OnHandleFBLoginResult(IResult result)
    {
        eFBLoginResult  eRet        = GetLoginResult(result);
        
        if (eRet == eFBLoginResult.Complete)
        {
            ParsingBaseInfo(result.RawResult);
        }
        
        if(OnLoginCallBack != null)
            OnLoginCallBack(eRet);
    }

    void ParsingBaseInfo(string strResult)
    {
        Dictionary<string, object> dicResult    = (Dictionary<string, object>)Json.Deserialize(strResult);
        
        if (dicResult.TryGetValue("user_id", out UserID)) 
        {
              
        }
    }

    void ParsingMyInfo(string strResult)
    {
        Dictionary<string, object> dicResult    = (Dictionary<string, object>)Json.Deserialize(strResult);
        
        if (dicResult.TryGetValue("id",      out UserID)) 
        {
              
        }

        if (dicResult.TryGetValue("name",    out UserName)) 
        {
            
        }
        
        object objPicture   = null;
        if (dicResult.TryGetValue("picture", out objPicture)) 
        {
            Dictionary<string, object>  dicPicture  = (Dictionary<string, object>)objPicture;

            object objData      = null;
            if (dicPicture.TryGetValue("data", out objData))
            {
                Dictionary<string, object>  dicData = (Dictionary<string, object>)objData;  
                
                if (dicData.TryGetValue("url", out UserPicUrl)) 
                {   
                }          
            }

        }

        // 나의 친구 정보도 로그인할때 받아옴
        object  objFriends  = null;

        if (dicResult.TryGetValue("friends", out objFriends)) 
        {                      
            Dictionary<string, object>  dicFriends  = (Dictionary<string, object>)objFriends;

            object objData      = null;
            if (dicFriends.TryGetValue("data", out objData))
            {                
                m_DicAppFriendInfo.Clear();

                List<object>    listFriends   = (List<object>)objData;
                
                for(int i = 0; i < listFriends.Count; i++)
                {
                    FBFriendInfo    fbInfo  = new FBFriendInfo();

                    Dictionary<string, object>  dicData = (Dictionary<string, object>)listFriends[i];

                    if (dicData.TryGetValue("id", out fbInfo.ID)) 
                    {
                        
                    }
          
                    if (dicData.TryGetValue("name", out fbInfo.Name)) 
                    {
                        
                    }

                    object  objFriendPicture   = null;

                    if (dicData.TryGetValue("picture", out objFriendPicture)) 
                    {
                        Dictionary<string, object>  dicFriendPicture  = (Dictionary<string, object>)objFriendPicture;

                        object objData2 = null;
                        
                        if (dicFriendPicture.TryGetValue("data", out objData2))
                        {
                            Dictionary<string, object>  dicData2    = (Dictionary<string, object>)objData2;
                            
                            if (dicData2.TryGetValue("url", out fbInfo.Url)) 
                            {
                            
                            }
                        }
                    }

                    if(string.IsNullOrEmpty(fbInfo.ID) == false)
                    {
                        m_DicAppFriendInfo.Add(fbInfo.ID, fbInfo);
                    }
                }            
            }
        }
    }

    void ParsingFriendInfo(string strResult)
    {
        Dictionary<string, object> dicFriends    = (Dictionary<string, object>)Json.Deserialize(strResult);
        
        object  objFriends  = null;

        if (dicFriends.TryGetValue("friends", out objFriends)) 
        {                      
            Dictionary<string, object>  dicFriends2  = (Dictionary<string, object>)objFriends;

            object objData      = null;
            
            if (dicFriends2.TryGetValue("data", out objData))
            {                
                m_DicAppFriendInfo.Clear();

                List<object>    listFriends   = (List<object>)objData;
                
                for(int i = 0; i < listFriends.Count; i++)
                {
                    FBFriendInfo    fbInfo  = new FBFriendInfo();

                    Dictionary<string, object>  dicData = (Dictionary<string, object>)listFriends[i];

                    if (dicData.TryGetValue("id", out fbInfo.ID)) 
                    {
                        
                    }
          
                    if (dicData.TryGetValue("name", out fbInfo.Name)) 
                    {
                        
                    }

                    object  objPicture   = null;

                    if (dicData.TryGetValue("picture", out objPicture)) 
                    {
                        Dictionary<string, object>  dicPicture  = (Dictionary<string, object>)objPicture;

                        object objData2 = null;
                        
                        if (dicPicture.TryGetValue("data", out objData2))
                        {
                            Dictionary<string, object>  dicData2    = (Dictionary<string, object>)objData2;
                            
                            if (dicData2.TryGetValue("url", out fbInfo.Url)) 
                            {
                            
                            }
                        }
                    }

                    if(string.IsNullOrEmpty(fbInfo.ID) == false)
                    {
                        m_DicAppFriendInfo.Add(fbInfo.ID, fbInfo);
                    }
                }            
            }
        }
    }
    
}

using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Compress;
using PelveBex.EvilOfDarkness.Encrypt;
using System;
using System.Collections.Generic;
using System.Text;
public abstract class NetworkEvent<TRequest, TResponse> :
        MonoBehaviour, IEodNetworkEvent
{
    /// <summary>
    /// Called with the request just before it is serialized, so a handler's changes to a
    /// reference-type request are included in what is sent.
    /// </summary>
    public delegate void CallbackTransfer(TRequest request);

    public delegate void CallbackWait(ServerConnection serverConnection, byte[] postData);

    /// <summary>
    /// result is the server's resultCode or a local code: 601 on a WWW error, 607 on an empty
    /// response, 650 after too many reconnects. protocol is default when there is no content.
    /// </summary>
    public delegate void CallbackComplete(int result, TResponse protocol);

    public delegate void CallbackPostTransfer();

    public enum eState
    {
        None,
        Start,
        Waiting,
        Complete,
        Failure
    }

    #region define
    /// <summary>
    /// The seconds to wait per attempt before Reconnect, and the attempt count beyond which the
    /// request fails with 650.
    /// </summary>
    public const float ConnectionWaitingSecondsMax = 10.0f;
    public const int ReconnectionAttemptCountMax = 3;
    #endregion

    private static JsonSerializerSettings protocolSerializeSettings;

    protected TRequest request;

    protected eState state = eState.None;
    public eState m_DebugState;
    protected WWW connector;

    protected float elapsedConnectionSeconds;
    protected int reconnectionAttemptCount;

    public abstract eProtocolCode ProtocolCode { get; }
    public abstract short ProtocolVersion { get; }

    protected NetworkEvent()
    {
    }

    #region operate
    /// <summary>
    /// Puts state back to None so Transfer accepts a new call, and clears the timer and retry
    /// counter.
    /// </summary>
    public void Reset()
    {
        state = eState.None;
        elapsedConnectionSeconds = 0.0f;
        reconnectionAttemptCount = 0;
    }

    /// <summary>
    /// Ignored unless state is None, so a second call during a transfer does nothing.
    /// </summary>
    public void Transfer()
    {
        if (state != eState.None)
        {
            return;
        }

        // connect, request, wait, response
        ProcessTransferStart();
    }

    /// <summary>
    /// Drops the current WWW, restarts the timer, counts one more attempt and starts a fresh
    /// coroutine with the same post data. State is not reset, so Transfer stays blocked meanwhile.
    /// </summary>
    public void Reconnect(ServerConnection serverConnection, byte[] postData)
    {
        ReleaseConnector();

        elapsedConnectionSeconds = 0.0f;
        reconnectionAttemptCount++;
        StartCoroutine(ProcessTransfer(serverConnection, postData));
    }
    #endregion
    #region accessor
    public eState State
    {
        get
        {
            return state;
        }
    }

    public CallbackTransfer OnTransfer
    {
        get;
        set;
    }

    public CallbackComplete OnComplete
    {
        get;
        set;
    }

    public CallbackPostTransfer OnPostTransfer
    {
        get;
        set;
    }
    #endregion
    protected virtual void Awake()
    {
        if (protocolSerializeSettings != null)
        {
            protocolSerializeSettings = new JsonSerializerSettings();
            protocolSerializeSettings.DefaultValueHandling
                = DefaultValueHandling.Ignore | DefaultValueHandling.Populate;
        }

        // Each event object sits under the network manager with an identity local transform.
        transform.parent = EodNetworkManager.Get.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    protected virtual void Start()
    {
        elapsedConnectionSeconds = 0.0f;
    }

    private void ProcessTransferStart()
    {
        state = eState.Start;
        if (OnTransfer != null)
        {
            OnTransfer(request);
        }

        ProtocolBase protocol = new ProtocolBase();
        protocol.resultCode = 0;
        // The envelope carries the protocol code and version with resultCode 0. The request itself
        // travels as a JSON string in content.
        protocol.protocolCode = ProtocolCode;
        protocol.version = ProtocolVersion;
        protocol.content = JsonConvert.SerializeObject(request, protocolSerializeSettings);

        string json = JsonConvert.SerializeObject(protocol, protocolSerializeSettings);

        ServerConnection serverConnection = null;
        // Auth requests go to the authentication server; billing and game requests both go to the
        // game server. Any other request type, or a missing connection, resets without calling
        // OnComplete.
        if (request is ProtocolAuthRequest)
        {
            serverConnection = EodNetworkManager.Get.AuthenticationServer;
        }
        else if (request is ProtocolBillingRequest)
        {
            serverConnection = EodNetworkManager.Get.GameServer;
        }
        else if (request is ProtocolGameRequest)
        {
            serverConnection = EodNetworkManager.Get.GameServer;
        }
        else
        {
            Reset();
            return;
        }

        if (serverConnection == null)
        {
            Reset();
            return;
        }

        byte[] postData = Encoding.UTF8.GetBytes(json);

        StartCoroutine(ProcessTransfer(serverConnection, postData));
    }

    private IEnumerator ProcessTransfer(ServerConnection serverConnection, byte[] postData)
    {
        byte[] post = null;
        eServiceRelease serviceType = EodGameManager.Get.developerTestOption.connectToServerType;
        // Compression runs before encryption, and ProcessTransferComplete(byte[]) undoes them in
        // reverse order.
        if (serviceType == eServiceRelease.Development)
        {
            byte[] compressed = LZ4Compressor.Compress(postData);
            post = AESEncrypt.Encrypt(compressed);
        }
        else
        {
            post = postData;
        }

        if (serverConnection == null)
        {
            Reset();
            yield break;
        }

        if (string.IsNullOrEmpty(serverConnection.url))
        {
            Reset();
            yield break;
        }

        Dictionary<string, string> headers = new Dictionary<string, string>();
        // The content type follows the body: binary for the encrypted form, JSON for plain text.
        string contentType = serviceType == eServiceRelease.Development ? "application/octet-stream" : "application/json";
        headers.Add("Content-Type", contentType);

        if (string.IsNullOrEmpty(serverConnection.sessionKey) == false)
        {
            headers.Add("cookie", serverConnection.sessionKey); // 유니티 상에서 헤더가 Cookie로 들어가게 되어서 cookie로 변경
        }

        using (connector = new WWW(serverConnection.url, post, headers))
        {
            if (connector == null)
            {
                Reset();
                yield break;
            }

            do
            {
                state = eState.Waiting;

                // Checked at the start of each polling frame. The first attempt has count 0 and
                // each 10-second timeout adds 1 through Reconnect. So attempts 0 to 3 each wait up
                // to 10 seconds, and the coroutine started with count 4 fails at once with 650,
                // about 40 seconds after Transfer. Like the 601 path, this returns before
                // ProcessTransferEnd, so OnPostTransfer is not called.
                if (reconnectionAttemptCount > ReconnectionAttemptCountMax)
                {
                    Reset();
                    if (OnComplete != null)
                    {
                        OnComplete(650, default(TResponse));
                    }
                    yield break;
                }

                if (elapsedConnectionSeconds > ConnectionWaitingSecondsMax)
                {
                    // Reconnect has already started the replacement coroutine, so this one just
                    // ends.
                    Reconnect(serverConnection, postData);

                    yield break;
                }

                elapsedConnectionSeconds += Time.deltaTime;

                yield return null;
            }
            while (connector.isDone == false);

            // The session cookie is the part of SET-COOKIE before the first ';', so "SID=abc;
            // Path=/" gives "SID=abc". It is stored on the connection and sent as the cookie
            // header on later requests.
            if (connector.responseHeaders.ContainsKey("SET-COOKIE"))
            {
                string sessionKey = connector.responseHeaders["SET-COOKIE"].Split(';')[0];

                if (string.IsNullOrEmpty(serverConnection.sessionKey) ||
                    serverConnection.sessionKey.Equals(sessionKey) == false)
                {
                    serverConnection.sessionKey = sessionKey;
                }
            }

            // A WWW error reports 601 and returns without reaching ProcessTransferEnd.
            if (string.IsNullOrEmpty(connector.error) == false)
            {
                Reset();
                if (OnComplete != null)
                {
                    OnComplete(601, default(TResponse)); // 601 네트워크 연결 불안정

                    CheckInvalidAuthentication(601);
                }
                yield break;
            }

            bool isFailed = true;

            if (serviceType == eServiceRelease.Development)
            {
                // A Development response must be longer than 4 bytes (sizeof Int32) to be decoded.
                // A shorter body, or empty text in the other mode, counts as no data and reports
                // 607.
                if (connector.bytes.Length > sizeof(Int32))
                {
                    ProcessTransferComplete(connector.bytes);

                    isFailed = false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(connector.text) == false)
                {
                    ProcessTransferComplete(connector.text);

                    isFailed = false;
                }
            }

            if (isFailed)
            {
                if (OnComplete != null)
                {
                    OnComplete(607, default(TResponse)); // 607 받은 데이터 없음

                    CheckInvalidAuthentication(607);
                }
            }
        }

        // Reached after a decoded response or a 607. Resets state, then calls OnPostTransfer.
        ProcessTransferEnd();
    }

    private void ProcessTransferComplete(byte[] data)
    {
        byte[] decrypted = AESEncrypt.Decrypt(data);

        byte[] decompressed = LZ4Compressor.Decompress(decrypted);

        string sEncodedPacket = Encoding.UTF8.GetString(decompressed);
        string[] stringSeparators = new string[] { "\r\n" };

        // The decoded text is split on CRLF with empty pieces dropped, and only the first piece is
        // read as the envelope, so "{envelope}\r\nrest" yields "{envelope}".
        string[] temporaryHeaders = sEncodedPacket.Split(stringSeparators,
            StringSplitOptions.RemoveEmptyEntries);

        String header = temporaryHeaders[0];

        ProtocolBase protocol = JsonConvert.DeserializeObject<ProtocolBase>(header);

        TResponse response = default(TResponse);
        // Empty content leaves response at default, and OnComplete receives that together with the
        // envelope's resultCode.
        if (string.IsNullOrEmpty(protocol.content) == false)
        {
            response = JsonConvert.DeserializeObject<TResponse>(protocol.content);
        }

        // Complete only lasts until ProcessTransferEnd's Reset sets None again after the callback.
        state = eState.Complete;

        if (OnComplete != null)
        {
            // Authentication handling sits inside this check, so it runs only when an OnComplete
            // handler is set.
            OnComplete(protocol.resultCode, response);

            // 인증 실패시 
            CheckInvalidAuthentication(protocol.resultCode);
        }
    }

    /// <summary>
    /// Same decoding as the byte overload but without decryption and decompression, for plain JSON
    /// responses.
    /// </summary>
    private void ProcessTransferComplete(string contents)
    {
        string[] stringSeparators = new string[] { "\r\n" };
        var temporaryHeaders = contents.Split(stringSeparators,
            StringSplitOptions.RemoveEmptyEntries);

        String header = temporaryHeaders[0];

        ProtocolBase protocol = JsonConvert.DeserializeObject<ProtocolBase>(header);

        TResponse response = default(TResponse);
        if (string.IsNullOrEmpty(protocol.content) == false)
        {
            response = JsonConvert.DeserializeObject<TResponse>(protocol.content);
        }

        state = eState.Complete;

        if (OnComplete != null)
        {
            OnComplete(protocol.resultCode, response);

            // 인증 실패시 
            CheckInvalidAuthentication(protocol.resultCode);
        }
    }

    private void ProcessTransferEnd()
    {
        Reset();

        if (OnPostTransfer != null)
        {
            OnPostTransfer();
        }
    }

    private void ReleaseConnector()
    {
        if (connector != null)
        {
            connector.Dispose();

            connector = null;
        }
    }

    /// <summary>
    /// Deny-login and invalid-auth results show an OK message from the text table whose button
    /// quits the application. 601 and 607 make the network manager change its current game server
    /// index. Any other code is ignored.
    /// </summary>
    void CheckInvalidAuthentication(int result)
    {
        switch (result)
        {
            case (int)eResultCode.X2005_EODE_GAME_DENY_LOGIN:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(369),
                    EodGameManager.Get.QuitApplication);
                break;
            case (int)eResultCode.X1024_EODE_INVALID_AUTH:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(370),
                    EodGameManager.Get.QuitApplication);
                break;
            case 601: // 네트워크 연결 불안정
            case 607: // 받은 데이터 없음
                EodNetworkManager.Get.ChangeCurrentGameServerIndex();
                break;
        }

    }
}

/*
 * Runs an account lifecycle check for each entry in users. For each index it registers, in this
 * order, an existence check, a login, a delete event gated by DeleteAccountUserCondition, an
 * account creation and a logout, and each event carries the user's index. Each pre-transfer
 * callback copies that user's data into its request, and each post-complete callback writes
 * results back. The existence flag goes into accountExistances and the authentication number goes
 * into the user's account record. The delete step reads both values, so a user's existence check
 * and login must complete before that user's delete event is sent.
 */
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using PelveBex.EvilOfDarkness.Client.Test;
using UnityEngine;

/// <summary>
/// 계정 사용자의 생성 테스트를 위한 클래스.
/// 계정 사용자의 생성과 로그인, 로그아웃 등을 지원한다.
/// </summary>
public class EodTestCreateAccountUser : EodTestBase
{
    /// <summary>
    /// Its length sizes every per-user array in Awake, and each element's position becomes the
    /// index carried by all five of its network events.
    /// </summary>
    public UserData[] users; // 테스트 할 계정 사용자들

    // 활성화 정보
    private bool[] accountExistances;

    // 네트워크 이벤트 핸들러
    private NetworkEventCheckAccountExistance[] netEventAccountExistances;
    private NetworkEventLoginUserByInput[] netEventLoginUserByInputs;
    /// <summary>
    /// Holds NetworkEventDeleteAccount instances, one per user, each built with
    /// DeleteAccountUserCondition.
    /// </summary>
    private NetworkEventDeleteAccount[] netEventCreateAccounts;
    /// <summary>
    /// Holds NetworkEventCreateAccount instances, one per user.
    /// </summary>
    private NetworkEventCreateAccount[] netEventDeleteAccounts;
    private NetworkEventLogout[] netEventLogouts;

    /// <summary>
    /// When users is null or empty nothing is allocated; RegisterEventHandlers tests the same
    /// condition, so it never indexes these arrays in that case. If users grows between the two
    /// calls, the loop there would run past the end of these arrays.
    /// </summary>
    protected override void Awake()
    {
        if (users != null && users.Length > 0)
        {
            accountExistances = new bool[users.Length];

            netEventAccountExistances = new NetworkEventCheckAccountExistance[users.Length];
            netEventLoginUserByInputs = new NetworkEventLoginUserByInput[users.Length];
            netEventCreateAccounts = new NetworkEventDeleteAccount[users.Length];
            netEventDeleteAccounts = new NetworkEventCreateAccount[users.Length];
            netEventLogouts = new NetworkEventLogout[users.Length];
        }
    }

    protected override void Start()
    {

    }

    protected override void RegisterEventHandlers()
    {
        if (users != null && users.Length > 0)
        {
            // n is passed to every constructor, and the callbacks read it back through the event's
            // index to reach users[n] and accountExistances[n].
            for (int n = 0; n < users.Length; n++)
            {
                // 계정의 존재 확인
                netEventAccountExistances[n] = new NetworkEventCheckAccountExistance(this, n);
                netEventAccountExistances[n].preTransfer = CheckAccountExistancePreTransfer;
                netEventAccountExistances[n].postComplete = CheckAccountExistancePostTransfer;
                networkEventHandlers.Add(netEventAccountExistances[n]);

                // 사용자 계정 로그인
                netEventLoginUserByInputs[n] = new NetworkEventLoginUserByInput(this, n);
                netEventLoginUserByInputs[n].preTransfer = LoginUserByInputPreTransfer;
                netEventLoginUserByInputs[n].postComplete = LoginUserByInputPostComplete;
                networkEventHandlers.Add(netEventLoginUserByInputs[n]);

                // DeleteAccount는 상황에 따라 실패할 수 있다. 실패하더라도 별 문제 없는 상황일 수 있으니 실패하면 FAIl 정보는 출력안되게
                //  예로, 계정이 이미 존재하면 성공, 아니면 실패 하는 상황 같은 것이 있다. 
                netEventCreateAccounts[n] = new NetworkEventDeleteAccount(this, n, DeleteAccountUserCondition);
                netEventCreateAccounts[n].preTransfer = DeleteAccountUserPreTransfer;
                netEventCreateAccounts[n].postComplete = DeleteAccountUserPostComplete;
                networkEventHandlers.Add(netEventCreateAccounts[n]);

                // 사용자 계정 생성
                netEventDeleteAccounts[n] = new NetworkEventCreateAccount(this, n);
                netEventDeleteAccounts[n].preTransfer = CreateAccountUserPreTransfer;
                netEventDeleteAccounts[n].postComplete = CreateAccountUserPostComplete;
                networkEventHandlers.Add(netEventDeleteAccounts[n]);

                // 사용자 계정 로그아웃
                netEventLogouts[n] = new NetworkEventLogout(this, n, (eventHandler) =>
                {
                    // 계정 로그인은 실패하는 경우가 있을 수 있다. 따라서 테스트 세션에 대한 오류가 발생하면 그것은 테스트 세션 실패가 된다.
                    //  계정 로그아웃은 실패하더라도 테스트 세션엔 문제가 안되는 경우가 많으니 그 경우에는 결과를 FAIL로 출력되지 않도록 처리한다.
                    return false;
                });
                // The logout event gets no pre-transfer or post-complete callback, only a delegate
                // that returns false on every call.
                networkEventHandlers.Add(netEventLogouts[n]);
            }
        }
    }

    protected override void DoTest()
    {
        base.DoTest();

        // 적용될것이 없다. 
    }

    /// <summary>
    /// as yields null for any other event type and the next line would then throw, so each callback
    /// here must stay wired to its own event type.
    /// </summary>
    private void CheckAccountExistancePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheckAccountExistance checkAccountExistance = networkEvent as NetworkEventCheckAccountExistance;
        UserData user = users[checkAccountExistance.index];
        // The existence check and account creation both use the Teltevan relation type for the
        // same account name.
        checkAccountExistance.account = user.account.account;
        checkAccountExistance.releationType = eAccountRelation.eAccountRelation_Teltevan;
    }

    private void CheckAccountExistancePostTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheckAccountExistance checkAccountExistance = networkEvent as NetworkEventCheckAccountExistance;
        // DeleteAccountUserCondition later reads this same slot for the same user.
        accountExistances[checkAccountExistance.index] = checkAccountExistance.Existance;
    }

    private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput loginUserByInput = networkEvent as NetworkEventLoginUserByInput;
        UserData user = users[loginUserByInput.index];
        loginUserByInput.account = user.account.account;
    }

    private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput loginUserByInput = networkEvent as NetworkEventLoginUserByInput;
        UserData user = users[loginUserByInput.index];
        // DeleteAccountUserPreTransfer sends the number stored here, and
        // CreateAccountUserPostComplete later replaces it with the one returned for the new
        // account.
        user.account.authenticationNumber = loginUserByInput.authenticationNumber;
    }

    private void DeleteAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventDeleteAccount deleteAccount = networkEvent as NetworkEventDeleteAccount;
        UserData user = users[deleteAccount.index];
        deleteAccount.authenticationNumber = user.account.authenticationNumber;
    }

    private void DeleteAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventDeleteAccount deleteAccount = networkEvent as NetworkEventDeleteAccount;
    }

    /// <summary>
    /// Returns the flag written by CheckAccountExistancePostTransfer; if that check has not
    /// completed, the slot still holds the array default of false.
    /// </summary>
    private bool DeleteAccountUserCondition(INetworkEvent networkEvent)
    {
        NetworkEventDeleteAccount deleteAccount = networkEvent as NetworkEventDeleteAccount;
        return accountExistances[deleteAccount.index];
    }

    private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount createAccount = networkEvent as NetworkEventCreateAccount;
        UserData user = users[createAccount.index];
        createAccount.account = user.account.account;
        createAccount.accountType = eAccountRelation.eAccountRelation_Teltevan;
    }

    private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount createAccount = networkEvent as NetworkEventCreateAccount;
        UserData user = users[createAccount.index];
        user.account.authenticationNumber = createAccount.authenticationNumber;
    }
}

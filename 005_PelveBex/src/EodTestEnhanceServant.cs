/*
 * Runs a servant enhancement scenario as an EodTestBase subclass by registering a chain of network
 * events, each with a preTransfer callback that fills in the request and a postComplete callback
 * that reads the response. The class fields are the shared state between steps. Account creation
 * or login yields userID and authenticationNumber, which every later request sends. Player data
 * yields the character list that character selection indexes, and selection yields characterID for
 * the cheat setup of servants and experience items and for the final enhance request. Each step
 * therefore relies on the steps whose results it reads having completed before it.
 */
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Define.Character.Servant;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant;

/// <summary>
/// 서번트 강화 테스트 코드
/// </summary>

public class EodTestEnhanceServant : EodTestBase
{
    // 사용자 계정 생성 요청 이벤트
    NetworkEventCreateAccount netEventCreateAccountUser;
    // 사용자 계정 생성을 위해 사용할 사용자 계정명
    public string account = null;



    // 인증 번호를 얻기 위한 로그인 이벤트
    NetworkEventLoginUserByInput netEventLoginByInput;
    /// <summary>
    /// Written by both the create-account and the login postComplete, so the value from whichever
    /// completes last is what later requests send.
    /// </summary>
    private ulong userID;
    private ulong authenticationNumber;



    // 닉네임을 변경하기 위한 이벤트
    NetworkEventChangeNickname netEventChangeNickname;
    // 닉네임을 변경하기 위해 사용할 닉네임
    public string nickname = null;

    // 캐릭터 정보를 갖기 위한 이벤트
    NetworkEventGetPlayerData netEventGetPlayerData;
    // 캐릭터 정보 저장 변수
    Player player = null;
    /// <summary>
    /// Stays null until GetPlayerDataPostComplete runs, so character selection has to come after
    /// player data has been fetched.
    /// </summary>
    PlayerCharacter[] playerCharacters = null;

    // 캐릭터를 선택하기 위한 이벤트
    private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
    // 캐릭터 슬롯 값 저장 변수
    public int selectedCharacterSlot = 0;

    // 캐릭터 슬롯값에 따른 캐릭터 아이디 저장 변수
    private ulong characterID;
    private PlayerCharacter selectedCharacter;


    // 서번트를 설정하기 위한 이벤트
    NetworkEventCheatSetupServant netEventSetupServant;
    // 설정할 서번트 정보
    [UnityEngine.SerializeField]
    public Servant[] setupServants;
    // 서번트 설정 개수에 대한 설정 정보
    public SetupType setupType;

    // 경험치 아이템을 설정하기 위한 이벤트
    NetworkEventCheatSetupItemWorth netEventSetupWorth;
    // 경험치 아이템
    public int experienceItemCode = 0;
    /// <summary>
    /// The item code and amount granted through the cheat worth event; with both left at 0 the
    /// grant request is sent with zeros.
    /// </summary>
    public int experienceItemCount = 0;

    // 서번트를 강화하기 위한 이벤트
    private NetworkEventEnhanceServant netEventEnhanceServant;
    /// <summary>
    /// How many experience items the enhance request consumes, kept separate from
    /// experienceItemCount, which is the amount granted beforehand.
    /// </summary>
    public int usingExperienceCount = 0;

    /// <summary>
    /// Fills in defaults only for fields the inspector left null or empty, so values set in the
    /// inspector take precedence.
    /// </summary>
    protected override void Start()
    {


        // 값에 대한 초기화 처리 수행
        if (string.IsNullOrEmpty(account))
        {
            account = "testservantlvup";
        }
        if (string.IsNullOrEmpty(nickname))
        {
            nickname = "꽃피는애로사항";
        }
        // Defaults are filled when nothing was set in the inspector, an empty array included.
        if (setupServants == null || setupServants.Length == 0) {
            // 강화 재료는 보유해있는 재료 선택
            setupServants = new Servant[1];
            setupServants[0] = new Servant();
            setupServants[0].typeCode = 100701001;  //  기사-검왕-우두리
            // The grade is read from the servant table's summonGrade for the same typeCode, so the
            // table data must be loaded here and the value must fit the sbyte range of -128 to
            // 127.
            setupServants[0].grade = (sbyte)EodGameDatascriptManager.Get.ServantTable.
                GetData(setupServants[0].typeCode).
                summonGrade;
            // Starting at level 1 with zero experience leaves room for the enhancement to raise
            // it.
            setupServants[0].level = 1;
            setupServants[0].experience = 0;
        }

    }

    /// <summary>
    /// Every event is built with this test as its owner, given its two callbacks, and then added to
    /// networkEventHandlers; the callbacks do nothing until the handler list drives the events.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // 사용자 계정 생성 이벤트 처리 루틴 등록
        netEventCreateAccountUser = new NetworkEventCreateAccount(this);
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
        networkEventHandlers.Add(netEventCreateAccountUser);



        // 로그인 이벤트 처리 루틴 등록
        netEventLoginByInput = new NetworkEventLoginUserByInput(this);
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
        networkEventHandlers.Add(netEventLoginByInput);

        // 닉네임 변경 이벤트 처리 루틴 등록
        netEventChangeNickname = new NetworkEventChangeNickname(this);
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
        networkEventHandlers.Add(netEventChangeNickname);

        // 캐릭터 정보 얻기 이벤트 처리 루틴 등록
        netEventGetPlayerData = new
            NetworkEventGetPlayerData(this);
        netEventGetPlayerData.preTransfer =
            GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete =
            GetPlayerDataPostComplete;
        networkEventHandlers.Add(netEventGetPlayerData);

        // 캐릭터 선택 이벤트 처리 루틴 등록
        netEventSelectPlayerCharacter = new
            NetworkEventSelectPlayerCharacter(this);
        netEventSelectPlayerCharacter.preTransfer =
            SelectPlayerCharacterPreTransfer;
        netEventSelectPlayerCharacter.postComplete =
            SelectPlayerCharacterPostComplete;
        networkEventHandlers.Add(netEventSelectPlayerCharacter);

        // 서번트 설정 이벤트 처리 루틴 등록
        netEventSetupServant = new
            NetworkEventCheatSetupServant(this);
        netEventSetupServant.preTransfer =
            SetupServantPreTransfer;
        netEventSetupServant.postComplete =
            SetupServantPostComplete;
        networkEventHandlers.Add(netEventSetupServant);

        // Grants experience items through a cheat so that the enhance request has material to
        // consume.
        netEventSetupWorth = new NetworkEventCheatSetupItemWorth(this);
        netEventSetupWorth.preTransfer = SetupWorthPreTransfer;
        netEventSetupWorth.postComplete = SetupWorthPostComplete;
        networkEventHandlers.Add(netEventSetupWorth);

        // 서번트 강화 이벤트 처리 루틴 등록
        netEventEnhanceServant = new
            NetworkEventEnhanceServant(this);
        netEventEnhanceServant.preTransfer =
            EnhanceServantPreTransfer;
        netEventEnhanceServant.postComplete =
            EnhanceServantPostComplete;
        networkEventHandlers.Add(netEventEnhanceServant);
    }

    /// <summary>
    /// No extra behaviour; the base class runs the test.
    /// </summary>
    protected override void DoTest()
    {
        base.DoTest();
    }

    //사용자 계정 생성 이벤트 처리 루틴 수행
    private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount eventHandler =
            networkEvent as NetworkEventCreateAccount;
        eventHandler.account = account;
    }
    private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount eventHandler =
            networkEvent as NetworkEventCreateAccount;
        // These are the same fields the login handler writes, so either path leaves the
        // credentials in place for later requests.
        userID = eventHandler.userID;
        authenticationNumber = eventHandler.authenticationNumber;
    }

    //로그인 이벤트 처리 루틴 수행
    private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput eventHandler =
            networkEvent as NetworkEventLoginUserByInput;
        eventHandler.account = account;
    }
    private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput eventHandler =
            networkEvent as NetworkEventLoginUserByInput;
        userID = eventHandler.userID;
        authenticationNumber = eventHandler.authenticationNumber;
    }

    //닉네임 변경 이벤트 처리 루틴 수행
    private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname eventHandler =
            networkEvent as NetworkEventChangeNickname;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
        eventHandler.nickname = nickname;
    }
    private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname eventHandler =
            networkEvent as NetworkEventChangeNickname;
        // Stores the nickname as the event holds it after completion, replacing the requested
        // value.
        nickname = eventHandler.nickname;
    }

    //캐릭터 정보 조회 이벤트 처리 루틴 수행
    private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData eventHandler =
            networkEvent as NetworkEventGetPlayerData;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
    }
    private void GetPlayerDataPostComplete(
        INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData eventHandler =
            networkEvent as NetworkEventGetPlayerData;
        player = eventHandler.Player;
        playerCharacters = eventHandler.PlayerCharacters;
    }

    //캐릭터 선택 이벤트 처리 루틴 수행
    private void SelectPlayerCharacterPreTransfer(
        INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter eventHandler =
            networkEvent as
                NetworkEventSelectPlayerCharacter;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber =
            authenticationNumber;
        // selectedCharacterSlot must be a valid index into playerCharacters, between 0 and
        // Length-1, or the array access throws.
        PlayerCharacter playerCharacter =
            playerCharacters[selectedCharacterSlot];
        // For an empty slot, ID 0 is sent and the slot number itself is cast to the class. For
        // example, an empty slot 2 sends eCharacterClass value 2.
        if (playerCharacter != null)
        {
            eventHandler.selectCharacterID =
                playerCharacter.basicInfo.characterId;
            eventHandler.selectCharacterClass =
                (eCharacterClass)playerCharacter.basicInfo.
                    characterClass;
        }
        else
        {
            eventHandler.selectCharacterID = 0;
            eventHandler.selectCharacterClass =
                (eCharacterClass)selectedCharacterSlot;
        }
    }
    private void SelectPlayerCharacterPostComplete(
        INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter eventHandler =
            networkEvent as
                NetworkEventSelectPlayerCharacter;
        // Read back from the event after completion. The servant setup, worth setup and enhance
        // requests all send this ID.
        characterID = eventHandler.selectCharacterID;
        selectedCharacter = eventHandler.SelectedCharacter;
    }

    // 서번트 설정 이벤트 처리 루틴 수행
    private void SetupServantPreTransfer(
        INetworkEvent networkEvent)

    {
        NetworkEventCheatSetupServant eventHandler = networkEvent as NetworkEventCheatSetupServant;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
        eventHandler.characterID = characterID;
        // Start already guarantees a non-empty array, so this check only matters if the field is
        // cleared later.
        if (setupServants != null)
        {
            foreach (Servant servant in setupServants)
            {
                // Adds each configured servant to the request one at a time, in array order.
                eventHandler.SetServant(servant);
            }
        }
        // setupType is sent alongside the servant list, as configured in the inspector.
        eventHandler.setupType = setupType;
    }
    private void SetupServantPostComplete(INetworkEvent networkEvent)
    {
        // Nothing from the response is kept; the cast result goes unused.
        NetworkEventCheatSetupServant eventHandler =
            networkEvent as NetworkEventCheatSetupServant;
    }

    // 경험치 설정
    private void SetupWorthPreTransfer(
        INetworkEvent networkEvent)

    {
        NetworkEventCheatSetupItemWorth eventHandler =
            networkEvent as
            NetworkEventCheatSetupItemWorth;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = authenticationNumber;
        eventHandler.characterID = characterID;

        // Sends the item code and count exactly as configured, with no validation here.
        eventHandler.SetWorth(experienceItemCode,experienceItemCount);

    }
    private void SetupWorthPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupItemWorth eventHandler =
        networkEvent as NetworkEventCheatSetupItemWorth;
    }

    // 서번트 강화 이벤트 처리 루틴 수행
    private void EnhanceServantPreTransfer(
        INetworkEvent networkEvent)

    {
        NetworkEventEnhanceServant eventHandler = networkEvent as
            NetworkEventEnhanceServant;
        eventHandler.userID = userID;
        eventHandler.authenticationNumber = 
            authenticationNumber;
        eventHandler.characterID = characterID;

        // 첫 번째 설정 서번트 코드 사용
        eventHandler.servantCode = 
            setupServants[0].typeCode;

        // 사용할 경험치 아이템 설정
        ServantExperienceItem servantExperienceItem =
            new ServantExperienceItem(
            experienceItemCode,usingExperienceCount);
        // Only the worth of the item built from experienceItemCode and usingExperienceCount goes
        // into the request.
        eventHandler.usingExperienceItem 
            = servantExperienceItem.worth;
    }
    private void EnhanceServantPostComplete(
        INetworkEvent networkEvent)
    {
        // The enhance response is not inspected, so this test records no outcome of the
        // enhancement itself.
        NetworkEventEnhanceServant eventHandler =
            networkEvent as NetworkEventEnhanceServant;
    }
}

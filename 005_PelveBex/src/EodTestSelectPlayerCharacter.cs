/*
 * Runs a scripted network test that, for each entry in users, creates an account, logs in, sets a
 * nickname, loads player data, selects or creates a character, forces its level and then logs out.
 * MakeCharacter builds one event object per step and appends them to networkEventHandlers, giving
 * each the user's index. Each step's preTransfer hook copies request fields from users[index], and
 * its postComplete hook writes the server's results back into that same UserData. Later hooks read
 * values that earlier postComplete hooks store, such as the authentication number, player
 * characters and selected character ID, so the steps depend on running in the order they were
 * added.
 */
using PelveBex.EvilOfDarkness.Client.Test;

public class EodTestSelectPlayerCharacter : EodTestBase
{
	/// <summary>
	/// Test input, one entry per simulated user; an entry's position is the index every event for
	/// that user carries.
	/// </summary>
	public UserData[] users;
	public PlayerData[] players;
	
	/// <summary>
	/// Per-user event arrays, sized to users.Length in Awake and filled slot by slot in
	/// MakeCharacter.
	/// </summary>
	NetworkEventCreateAccount[] netEventCreateAccounts;			// 계정 생성
	NetworkEventLoginUserByInput[] netEventLoginByInputs;		// 사용자 입력 정보로 로그인
	NetworkEventChangeNickname[] netEventChangeNicknames;		// 해당 리더로 닉네임을 최초로 변경
	NetworkEventGetPlayerData[] netEventGetPlayerDatas;			// 게임 초기 정보 얻기
	NetworkEventSelectPlayerCharacter[] netEventSelectPlayerCharacters;	// 캐릭터 선택이 되지 않은 슬롯 선택
	NetworkEventCheatSetupCharacterLevel[] netEventSetupCharacterLevels;	// 캐릭터 레벨 강제로 맞추기
	NetworkEventLogout[] netEventLogouts;						// 로그아웃
	
	/// <summary>
	/// Shared by every user: both values are copied unchanged into each cheat level request.
	/// </summary>
	public int forceSetupCharacterLevel = 0;
	public int forceAddCharacterExperience = 0;
	
	/// <summary>
	/// The arrays are created only when users is non-empty; otherwise they stay null, and
	/// RegisterEventHandlers skips MakeCharacter under the same condition, so they are never
	/// indexed.
	/// </summary>
	protected override void Awake()
	{
		if (users != null && users.Length > 0)
		{
			netEventCreateAccounts = new NetworkEventCreateAccount[users.Length];
			netEventLoginByInputs = new NetworkEventLoginUserByInput[users.Length];
			netEventChangeNicknames = new NetworkEventChangeNickname[users.Length];
			netEventGetPlayerDatas = new NetworkEventGetPlayerData[users.Length];
			netEventSelectPlayerCharacters = new NetworkEventSelectPlayerCharacter[users.Length];
            netEventSetupCharacterLevels = new NetworkEventCheatSetupCharacterLevel[users.Length];
			netEventLogouts = new NetworkEventLogout[users.Length];
		}
	}
	
	/// <summary>
	/// Overridden with an empty body and no call to base.Start, so nothing the base class does in
	/// Start runs for this test.
	/// </summary>
	protected override void Start()
	{
	}
	
	protected override void RegisterEventHandlers()
	{
		if (users != null && users.Length > 0)
		{
			for (int i = 0; i < users.Length; i++)
			{
				MakeCharacter(i);
			}
		}
	}
	
	protected override void DoTest()
	{
		base.DoTest();
	}
	
	/// <summary>
	/// Each event stores index so its shared hook methods can find which users entry to read and
	/// write; one call appends seven handlers for that user.
	/// </summary>
	void MakeCharacter(int index)
	{
		// 계정생성 시작
		netEventCreateAccounts[index] = new NetworkEventCreateAccount(this);
		netEventCreateAccounts[index].preTransfer = CreateAccountUserPreTransfer;
		netEventCreateAccounts[index].postComplete = CreateAccountUserPostComplete;
		netEventCreateAccounts[index].index = index;
		networkEventHandlers.Add(netEventCreateAccounts[index]);
		// 계정생성 완료
		
		// 로그인 시작
		netEventLoginByInputs[index] = new NetworkEventLoginUserByInput(this);
		netEventLoginByInputs[index].preTransfer = LoginUserByInputPreTransfer;
		netEventLoginByInputs[index].postComplete = LoginUserByInputPostComplete;
		netEventLoginByInputs[index].index = index;
		networkEventHandlers.Add(netEventLoginByInputs[index]);
		// 로그인 완료
		
		// 닉네임변경 시작
		netEventChangeNicknames[index] = new NetworkEventChangeNickname(this);
		netEventChangeNicknames[index].preTransfer = ChangeNicknamePreTransfer;
		netEventChangeNicknames[index].postComplete = ChangeNicknamePostComplete;
		netEventChangeNicknames[index].index = index;
		networkEventHandlers.Add(netEventChangeNicknames[index]);
		// 닉네임변경 완료
		
		// 게임 초기 정보 얻기 시작
		netEventGetPlayerDatas[index] = new NetworkEventGetPlayerData(this);
		netEventGetPlayerDatas[index].preTransfer = GetPlayerDataPreTransfer;
		netEventGetPlayerDatas[index].postComplete = GetPlayerDataPostComplete;
		netEventGetPlayerDatas[index].index = index;
		networkEventHandlers.Add(netEventGetPlayerDatas[index]);
		// 게임 초기 정보 얻기 완료
		
		// 캐릭터 선택 시작
		netEventSelectPlayerCharacters[index] = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacters[index].preTransfer = SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacters[index].postComplete = SelectPlayerCharacterPostComplete;
		netEventSelectPlayerCharacters[index].index = index;
		networkEventHandlers.Add(netEventSelectPlayerCharacters[index]);
		// 캐릭터 선택 완료
		
	    // 캐릭터 레벨 강제로 세팅 시작
	    netEventSetupCharacterLevels[index] = new NetworkEventCheatSetupCharacterLevel(this);
	    netEventSetupCharacterLevels[index].preTransfer = CheatSetupCharacterLevelPreTransfer;
	    netEventSetupCharacterLevels[index].postComplete = CheatSetupCharacterLevelPostComplete;
	    netEventSetupCharacterLevels[index].index = index;
	    networkEventHandlers.Add(netEventSetupCharacterLevels[index]);
	    // 캐릭터 레벨 강제로 세팅 완료

		// 로그아웃 시작
		netEventLogouts[index] = new NetworkEventLogout(this, index, (INetworkEvent eventHandler) => {
				return false;
				});
		networkEventHandlers.Add(netEventLogouts[index]);
		// 로그아웃 완료
	}
	
	/// <summary>
	/// Hooks cast with as, so an event of any other type yields null and the index lookup throws.
	/// </summary>
	void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
		UserData user = registerUser.users[networkEventCreateAccount.index];
		// Only the account name is sent to create the account.
		networkEventCreateAccount.account = user.account.account;
	}
	
	void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
		UserData user = registerUser.users[networkEventCreateAccount.index];
		// Keeps the authentication number issued when the account is created.
		user.account.authenticationNumber = networkEventCreateAccount.authenticationNumber;
	}
	
	void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
		UserData user = registerUser.users[networkEventLoginUserByInput.index];
		networkEventLoginUserByInput.account = user.account.account;
	}
	
	void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
		UserData user = registerUser.users[networkEventLoginUserByInput.index];
		// Replaces the number stored at account creation; every later request in the chain sends
		// this value.
		user.account.authenticationNumber = networkEventLoginUserByInput.authenticationNumber; // 인증번호 갱신
	}
	
	void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
		UserData user = registerUser.users[networkEventChangeNickname.index];
		// Sends the authentication number from login together with the nickname preset in the
		// user's data.
		networkEventChangeNickname.authenticationNumber = user.account.authenticationNumber;
		networkEventChangeNickname.nickname = user.account.nickname;
	}
	
	void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
		UserData user = registerUser.users[networkEventChangeNickname.index];
		// Stores whatever nickname the event holds after completion, so the user's data follows
		// the server's result.
		user.account.nickname = networkEventChangeNickname.nickname;
	}
	
	void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
		UserData user = registerUser.users[networkEventGetPlayerData.index];
		// Needs the authentication number from LoginUserByInputPostComplete.
		networkEventGetPlayerData.authenticationNumber = user.account.authenticationNumber;
	}
	
	void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
		UserData user = registerUser.users[networkEventGetPlayerData.index];
		// The player and the character list saved here are read by
		// SelectPlayerCharacterPreTransfer.
		user.player.player = networkEventGetPlayerData.Player;
		user.player.playerCharacters = networkEventGetPlayerData.PlayerCharacters;
	}
	
	void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
		UserData user = registerUser.users[networkEventSelectPlayerCharacter.index];
		networkEventSelectPlayerCharacter.authenticationNumber = user.account.authenticationNumber;
		// selectedCharacterSlot is used directly as an index into the character list loaded with
		// the player data, so it must be a valid position in that list.
		PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter playerCharacter = user.player.playerCharacters[user.player.selectedCharacterSlot];
		// An occupied slot selects the existing character by its ID and class; an empty slot asks
		// for a new character instead.
		if (playerCharacter != null)
		{
			networkEventSelectPlayerCharacter.selectCharacterID = playerCharacter.basicInfo.characterId;
			networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
		}
		else
		{
			// 캐릭터 생성시에 사용하는 아이디
			networkEventSelectPlayerCharacter.selectCharacterID = 0UL; // 캐릭터 ID가 없는 상태
			// Example: an empty slot 2 sends character ID 0 and the eCharacterClass whose numeric
			// value is 2.
			networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)user.player.selectedCharacterSlot; // 캐릭터 슬롯 번호로 클래스를 선택한다.
		}
	}
	
	void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		EodTestSelectPlayerCharacter registerUser = this;
		NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
		UserData user = registerUser.users[networkEventSelectPlayerCharacter.index];
		// Stores the selected character ID for CheatSetupCharacterLevelPreTransfer, which sends it
		// with the cheat request.
		user.player.selectedCharacterID = networkEventSelectPlayerCharacter.selectCharacterID;
		user.player.selectedCharacter = networkEventSelectPlayerCharacter.SelectedCharacter;
	}
	
	/// <summary>
	/// Unlike the other hooks, this request also carries the user ID and reads the two inspector
	/// fields instead of per-user data.
	/// </summary>
	void CheatSetupCharacterLevelPreTransfer(INetworkEvent networkEvent)
	{
	    NetworkEventCheatSetupCharacterLevel networkEventSelectPlayerCharacter = networkEvent as NetworkEventCheatSetupCharacterLevel;
        UserData user = users[networkEventSelectPlayerCharacter.index];
        networkEventSelectPlayerCharacter.userID = user.account.userID;
        networkEventSelectPlayerCharacter.authenticationNumber = user.account.authenticationNumber;
        // Uses the ID saved by SelectPlayerCharacterPostComplete.
        networkEventSelectPlayerCharacter.characterID = user.player.selectedCharacterID;
        networkEventSelectPlayerCharacter.forceSetupCharacterLevel = forceSetupCharacterLevel;
        networkEventSelectPlayerCharacter.forceAddCharacterExperience = forceAddCharacterExperience;
	}
	
	/// <summary>
	/// Only casts the event; nothing from the cheat response is copied back into users.
	/// </summary>
	void CheatSetupCharacterLevelPostComplete(INetworkEvent networkEvent)
	{
	    NetworkEventCheatSetupCharacterLevel networkEventSelectPlayerCharacter = networkEvent as NetworkEventCheatSetupCharacterLevel;
	}
}

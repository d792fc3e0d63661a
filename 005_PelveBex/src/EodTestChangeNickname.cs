/*
 * Runs a client test that creates or logs into an account, then sends nickname-change requests
 * using a rotating list of candidate names. Start fills in a default account and default
 * candidates when none are set, and RegisterEventHandlers wires three network events. Each event
 * gets a pre-transfer hook that fills in its request fields and a post-complete hook that copies
 * its results back into fields. The create-account or login completion sets userID and
 * authenticationNumber, and the nickname request reads them, so one of those must finish first for
 * the change request to carry real values.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client.Test;

/// <summary>
/// 닉네임 변경 테스트.
/// 로그인 → 닉네임 변경 → 확인
/// </summary>
public class EodTestChangeNickname : EodTestBase
{
	private NetworkEventCreateAccount netEventCreateAccountUser;
	public string account;

	private NetworkEventLoginUserByInput netEventLoginByInput;
	private ulong userID;
	private ulong authenticationNumber;

	private NetworkEventChangeNickname netEventChangeNickname;
	public List<string> nicknameContenders;
	private int changeNicknameIndex;
	private string nickname;

	private NetworkEventGetPlayerData netEventGetPlayerData;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter[] playerCharacters;

	private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	public int selectedCharacterSlot;
	private ulong characterID;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter selectedCharacter;

	protected override void Start()
	{
		// The default account is used when the field is null or empty.
		if (string.IsNullOrEmpty(account)) account = "testchangenick";
		if (nicknameContenders == null) nicknameContenders = new List<string>();
		// Defaults are added only to an empty list, so names assigned beforehand are kept
		// unchanged.
		if (nicknameContenders.Count <= 0)
		{
			nicknameContenders.Add("클레어");
			nicknameContenders.Add("밥 로스");
			nicknameContenders.Add("Ophelia");
			nicknameContenders.Add("크리스티앙");
			nicknameContenders.Add("海王");
			nicknameContenders.Add("あべしんぞう");
		}
	}

	protected override void RegisterEventHandlers()
	{
		// 계정 생성
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
		// The hooks are set before the handler is added to networkEventHandlers.
		networkEventHandlers.Add(netEventCreateAccountUser);

		// 로그인
		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
		networkEventHandlers.Add(netEventLoginByInput);

		// 닉네임 변경
		netEventChangeNickname = new NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
		netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
		networkEventHandlers.Add(netEventChangeNickname);
	}

	protected override void DoTest()
	{
		base.DoTest();
	}

	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventCreateAccount;
		netEvent.account = account;
	}

	private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventCreateAccount;
		userID = netEvent.userID;
		authenticationNumber = netEvent.authenticationNumber;
	}

	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventLoginUserByInput;
		netEvent.account = account;
	}

	private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventLoginUserByInput;

		// This overwrites any userID and authenticationNumber stored by account creation, so the
		// most recent completion wins.
		userID = netEvent.userID;
		authenticationNumber = netEvent.authenticationNumber;
	}

	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventChangeNickname;
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
		// With an empty list no nickname is assigned, and the request keeps whatever nickname the
		// event already held.
		if (nicknameContenders.Count > 0)
		{
			// The index wraps around: with six names, the first six calls send indices 0 to 5, and
			// the seventh resets to 0 and sends the first name again.
			if (changeNicknameIndex >= nicknameContenders.Count) changeNicknameIndex = 0;
			netEvent.nickname = nicknameContenders[changeNicknameIndex++];
		}
	}

	private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		var netEvent = networkEvent as NetworkEventChangeNickname;
		nickname = netEvent.nickname;
	}
}

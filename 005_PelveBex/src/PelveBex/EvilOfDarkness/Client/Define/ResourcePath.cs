/*
 * Builds asset path strings by joining folder constants that end in a slash, so each composite is
 * fixed at compile time. Folder segments such as Scene, UI or Effect carry that trailing slash and
 * can be joined directly. Among the folder segments, only NPC lacks one, so anything joined to it
 * must supply its own separator. The block at the end composes scene, prefab, HUD, name label and
 * data script paths from GameData plus those segments or plus inline literals.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client.Define
{
	public static class ResourcePath
	{
		public const string PackagedRoot = "";

		public const string Assets = "Assets/";
		public const string GameData = "GameData/";

		public const string DataScript = "DataScript/";

		public const string Effect = "Effect/";
		public const string Entity = "Entity/";
		public const string Hero = "Hero/";
		public const string Image = "Image/";
		public const string Item = "Item/";
		public const string Icon = "Icon/";
		public const string ItemIcon = "Item/Icon/";

		public const string Map = "Map/";
		public const string Monster = "Monster/";

		public const string NPC = "NPC";
		public const string Pet = "Pet/";
		public const string Projectile = "Projectile/";

		public const string Scene = "Scene/";
		public const string Shop = "Shop/";

		public const string Sound = "Sound/";

		public const string Texture = "Texture/";
		public const string Trigger = "Trigger/";

		public const string UI = "UI/";


		#region USED NOW

		/// <summary>
		/// Spells out the same prefix the scene constants below build inline, "GameData/Scene/".
		/// </summary>
		public const string ScenePath = GameData + Scene;

		/// <summary>
		/// Resolves to "GameData/Scene/EodLogoScene", with no file extension; the other scene
		/// constants follow the same form.
		/// </summary>
		public const string LogoScene = GameData + Scene + "EodLogoScene";

		public const string IntroScene = GameData + Scene + "EodIntroScene";

		public const string LoginScene = GameData + Scene + "EodLoginScene";

		public const string LobbyScene = GameData + Scene + "EodLobbyScene";
        
		public const string CharacterScene = GameData + Scene + "EodCharacterSelectScene";

		public const string GamePlayScene = GameData + Scene + "EodGamePlayScene";


		public const string MapPath = GameData + Map;
		public const string UIPath = GameData + UI;

		/// <summary>
		/// PrefabPath is GameData itself, so prefab paths are relative to the "GameData/" root.
		/// </summary>
		public const string PrefabPath = GameData;
		public const string TriggerPath = GameData + Trigger;
		public const string EffectPath = GameData + Effect;
		/// <summary>
		/// Nests under EffectPath, giving "GameData/Effect/Indicator/", and keeps the trailing
		/// slash so a file name can be appended.
		/// </summary>
		public const string IndicatorPath = EffectPath + "Indicator/";
		public const string SoundPath = GameData + Sound;

		public const string ProjectilePath = GameData + Projectile;

		/// <summary>
		/// HUD paths put a literal "HUD/" folder between UI and the asset name, e.g.
		/// "GameData/UI/HUD/Damage".
		/// </summary>
		public const string HudDamagePath_Normal = GameData + UI + "HUD/" + "Damage";
		public const string HudDamagePath_Critical = GameData + UI + "HUD/" + "Damage_Critical";
		public const string HudEvasionPath = GameData + UI + "HUD/" + "Evasion";
		public const string HudShieldPath = GameData + UI + "HUD/" + "Shield";
		public const string HudHPGaugePath = GameData + UI + "HUD/" + "HPGauge";
		public const string Hud2dNavyPath = GameData + UI + "HUD/" + "Hud2dNavy";
		public const string HudPlayer2dNavyPath = GameData + UI + "HUD/" + "Hud2dNavyPlayer";
		public const string UserNamePath = GameData + UI + "UserName/" + "UserName";
		public const string BlueUserNamePath = GameData + UI + "UserName/" + "BlueUserName";
		public const string RedUserNamePath = GameData + UI + "UserName/" + "RedUserName";
		public const string SpeechBubblePath = GameData + UI + "Chatting/" + "EodUISpeechBubble";

		/// <summary>
		/// Uses its own literal folder, "GameData/GameDatascript/", and does not reuse the
		/// DataScript constant, so the two differ in letter case.
		/// </summary>
		public const string GameDataScript = GameData + "GameDatascript/";

		/// <summary>
		/// Joins the literal "DataScript/" rather than the DataScript constant, giving
		/// "GameData/DataScript/Monster".
		/// </summary>
		public const string MonsterPath = GameData + "DataScript/" + "Monster";
		public const string MonsterSpawnPath = GameData + "DataScript/" + "MonsterSpawn";

		/// <summary>
		/// Entity prefabs join "Entity" with a name that starts with a slash instead of using the
		/// Entity segment, giving "GameData/Entity/GamePlayer".
		/// </summary>
		public const string GamePlayerPrefabPath = GameData + "Entity" + "/GamePlayer";
		public const string FriendGamePlayerPrefabPath = GameData + "Entity" + "/FriendGamePlayer";
		public const string PvPPlayerPrefabPath = GameData + "Entity" + "/PvPGamePlayer";
		public const string LobbyOtherPlayerPrefabPath = GameData + "Entity" + "/LobbyOtherPlayer";
		public const string LobbyNpcPrefabPath = GameData + "Entity" + "/LobbyNpc";
		public const string LobbyPlayerPrefabPath = GameData + "Entity" + "/LobbyPlayer";
		public const string MonsterPrefabPath = GameData + "Entity" + "/Monster";
		public const string UIPlayerPrefabPath = GameData + "Entity" + "/UIPlayer";
		/// <summary>
		/// Resolves to the same string as UIPlayerPrefabPath, "GameData/Entity/UIPlayer".
		/// </summary>
		public const string InvenPlayerPrefabPath = GameData + "Entity" + "/UIPlayer";
		

		/// <summary>
		/// Ends with an explicit slash so a file name can follow: "GameData/CameraTrigger/".
		/// </summary>
		public const string CameraTriggerPath = GameData + "CameraTrigger" + "/";
		public const string ImagePath = GameData + "Image" + "/";

		public const string IconPath = GameData + "Icon" + "/";

		#endregion
	}
}

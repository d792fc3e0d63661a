/*
 * Persists sound settings in PlayerPrefs under a version key. Save writes the current version and
 * both volumes read from EodSoundManager, then flushes. Load reads the stored version and hands
 * off to the matching reader, which pushes the stored values back into the sound manager. On Awake
 * the component renames itself and moves under EodGameManager.
 */
using UnityEngine;

public class EodGameOption : MonoBehaviour
{
	public	const int Version = 1;

	public	static class	KeyName
	{
		public const string Version = "Version";
		public const string VolumeBackgoundMusic = "VolumeBackgoundMusic";
		public const string VolumeFXSound = "VolumeFXSound";

		//출시 기준(2012.9.13)에서는 사용하지 않는 옵션이지만 이후 문법 유지를 위해 코드만 일단 유지.
		public const string PassedStage	= "PassedStage";
		public const string LastPlayedStage = "LastPlayedStage";
	}

	internal static class	GameObjectName
	{
		internal	const	string	Owner = "GameOption";
	}


	public int	Load()
	{
		// A missing version key reads as 0, which no case handles.
		int version = 0;
		if (PlayerPrefs.HasKey(KeyName.Version))
		{
			version = PlayerPrefs.GetInt(KeyName.Version);
		}

		switch (version)
		{
		case 1:
			return	LoadVersion1();
		}

		// Missing or unknown versions return this nonzero code and leave the sound settings
		// untouched, whereas LoadVersion1 returns 0.
		return 22501;
	}

	public int	Save()
	{
		PlayerPrefs.SetInt(KeyName.Version, Version);

		PlayerPrefs.SetFloat(KeyName.VolumeBackgoundMusic, EodSoundManager.Get.BGMVolume);
		PlayerPrefs.SetFloat(KeyName.VolumeFXSound, EodSoundManager.Get.FXVolume);

		PlayerPrefs.Save();

		return 0;
	}


	void	Awake()
	{
		SetupForGameManager();
	}

	void	SetupForGameManager()
	{
		name = GameObjectName.Owner;

		transform.position = Vector3.zero;

		// EodGameManager.Get must already be usable when this Awake runs.
		transform.parent = EodGameManager.Get.transform;
	}

	int	LoadVersion1()
	{
		// Each volume is applied only if its key exists, so a missing key keeps the sound
		// manager's current value.
		if (PlayerPrefs.HasKey(KeyName.VolumeBackgoundMusic))
		{
			EodSoundManager.Get.BGMVolume = PlayerPrefs.GetFloat(KeyName.VolumeBackgoundMusic);
		}
        if (PlayerPrefs.HasKey(KeyName.VolumeFXSound))
        {
            EodSoundManager.Get.FXVolume = PlayerPrefs.GetFloat(KeyName.VolumeFXSound);
        }

		if (PlayerPrefs.HasKey(KeyName.PassedStage))
		{
		}

		if (PlayerPrefs.HasKey(KeyName.LastPlayedStage))
		{
		}

		return 0;
	}
}

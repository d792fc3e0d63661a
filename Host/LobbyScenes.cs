// What the lobby needs of Unity's part beyond the first scene: the root object a map scene holds, and the
// values the GameManager prefab's DataManager held (its character slots, colour lists and chat colour tags); Program.Start
// hooks them.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class LobbyScenes
{
    // A map scene (the lobby's town, a stage's map, loaded by the Map table's file name) holds the root object
    // "Map" with its EodMap, which the scenes find after the load, and under it what the scene's prefab
    // GameData/Map/<name> holds (the town's NPCs). A single load unloads the map scene before it.
    public static void BuildMap(Scene scene, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Single)
            foreach (var old in Object.FindObjectsOfType<EodMap>()) Object.DestroyImmediate(old.gameObject);
        var map = new GameObject(EodSceneBase.GameObjectName.MapRoot);
        map.SetActive(false);
        PlayerLoop.FillReferences(map.AddComponent<EodMap>());
        var held = Resources.Load<GameObject>("GameData/Map/" + scene.name);
        if (held != null) Object.Instantiate(held).transform.SetParent(map.transform, false);
        map.SetActive(true);
    }

    // One slot per playable class, its index the class value (the character window fills slot i with class i);
    // the colour lists and the chat lines' colour tags indexed by the windows.
    public static void FillDataManager(EodDataManager data)
    {
        for (int i = 0; i <= (int)PelveBex.EvilOfDarkness.Define.Character.eClass.Knight; i++)
            data.SlotDataList.Add(new CSlostData { m_Slot = i, m_CharacterInfo = new PelveBex.EvilOfDarkness.Data.CharacterInfo() });
        data.ItemGradeColor = data.ItemBaseColor = data.LabelTextColor = data.CharacterNameColor = data.ChattingTextColor = data.CharacterTitleColor
            = Enumerable.Repeat(Color.white, 8).ToArray();
        data.m_strColorList = Enumerable.Repeat("[ffffff]", 8).ToArray();
    }
}

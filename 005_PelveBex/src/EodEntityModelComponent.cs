/*
 * Builds and maintains the visual model of a game entity: it loads the body prefab under this
 * object, attaches equipment part prefabs chosen from character defaults, avatars and equipped
 * items, and drives material colors for hit flashes, ice, poison, rim-light states and a death
 * dissolve. After OnDataLoaded supplies the character info, LoadModel runs before LoadParts,
 * because parts are parented under the model's Parts child and need modelRoot for bone lookups.
 * Handlers registered in Awake let other components ask for socket transforms, report damage and
 * request equipment changes. Renderer lists and parallel arrays of captured original colors and
 * rim values are shared by the color methods, which index them in the same order. Part renderer
 * data is rebuilt in Update after parts are loaded, through the isPartsChanged flag.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class EodEntityModelComponent : EodEntityComponent
{
    #region vars
    /// <summary>
    /// Names of children looked up under the loaded model: Parts and shadow as direct children of
    /// modelRoot, HitPoint through the case-insensitive deep search in FindBone.
    /// </summary>
    public static class GameObjectName
    {
        internal const string Parts = "Parts";
        internal const string Model = "Model";
        internal const string HitPoint = "HitPoint";
        internal const string Shadow = "shadow";
    }

    /// <summary>
    /// Socket bone names that FindSocketTransform caches right after the model is built;
    /// Weapon_Dummy001 is also the sub-weapon bone for the AS class in BuildPart.
    /// </summary>
    public static class TransformName
    {
        internal const string Weapon_Dummy001 = "Weapon_Dummy001";
        //! PC part
        internal const string Bip001_R_Hand = "Bip001 R Hand";

        internal const string fire = "fire";
        internal const string fire_pos = "fire_pos";
        internal const string fire_r = "fire_r";
        internal const string fire_l = "fire_l";
    }
    private Transform modelRoot;
    private Transform partsRoot;
    private Transform shadowRoot;
    private global::PelveBex.EvilOfDarkness.Data.CharacterInfo info;
    private global::PelveBex.EvilOfDarkness.GameDatascript.Character data;
    /// <summary>
    /// Socket name to transform cache filled by FindHitPoint, FindSocketTransform and
    /// OnGetSocketTransform; a key that was searched on request and not found can hold null.
    /// </summary>
    private Dictionary<string, Transform> cachedSocketTable = new Dictionary<string, Transform>();
    private float modelSize;
    /// <summary>
    /// Loaded parts indexed by their part type value, so each type has one slot; ChangePart clears
    /// slots and BuildPart fills them.
    /// </summary>
    private EodPart[] equipParts;
    /// <summary>
    /// Captured original _ColorDamage and _MainColor values, one entry per renderer in the same
    /// order as modelRenderers or partRenderers; SetOriginColors and the poison branch of the
    /// damage effect restore from them by index.
    /// </summary>
    private Color[] modelColors;
    private Color[] modelMainColors;
    private Color[] partColors;
    private Color[] partMainColors;
    public MeshRenderer m_pMeshRenderer = new MeshRenderer();
    private List<Renderer> modelRenderers = new List<Renderer>();
    private List<Renderer> partRenderers = new List<Renderer>();
    private Color m_DarkStateColorRed = new UnityEngine.Color(1.0f, 0f, 0f, 1.0f);
    private Color m_DarkStateColorYellow = new UnityEngine.Color(1.0f, 1.0f, 0f, 1.0f);
    private Color m_HitPoisonGreen = new UnityEngine.Color(0.28f, 0.5f, 0.28f, 1.0f);
    private Color iceColor;

    /// <summary>
    /// Rim color and power captured per renderer for SetDarkState state 0; m_ModelRimColor and
    /// m_ModelRimPower follow modelRenderers, m_PartRimColor and m_RimPower follow partRenderers.
    /// </summary>
    private Color[] m_ModelRimColor;
    private Color[] m_PartRimColor;
    private float[] m_RimPower;
    private float[] m_ModelRimPower;

    /// <summary>
    /// Seconds left of the white hit flash; every OnDamaged resets it and the damage coroutine
    /// counts it down.
    /// </summary>
    private float remainShinningTime;
    /// <summary>
    /// Set by BuildPart so Update rescans part renderers once, however many parts were loaded since
    /// the last frame.
    /// </summary>
    private bool isPartsChanged;
    /// <summary>
    /// 피격에 의한 처리
    /// </summary>
    private bool isDamageProcessing;
    /// <summary>
    /// Positioned from the model's EodEntitySpecialPositions in FindPositions; while null, that
    /// step is skipped.
    /// </summary>
    public Transform m_trGuardianStone = null;
    #endregion

    #region property & event
    public Transform ModelRoot
    {
        get { return modelRoot; }
    }

    public Transform GuardianStoneOffset
    {
        get { return m_trGuardianStone; }
    }
    #endregion

    protected override void Awake()
    {
        // One slot per part type value; BuildPart writes equipParts[(int)partType], so every part
        // type used must be below 13.
        int numOfEquipParts = 13;
        equipParts = new EodPart[numOfEquipParts];
        base.Awake();
        //! Model update event
        eventManager.Register<GetSocketTransform>(OnGetSocketTransform);
        eventManager.Register<OnDamaged>(OnDamaged);
        eventManager.Register<EquipItems>(OnEquipItems);
        // Channels are 8-bit values scaled into the 0 to 1 range, e.g. 149 / 255 gives about 0.584
        // for green.
        iceColor.r = 23.0f / 255;
        iceColor.g = 149.0f / 255;
        iceColor.b = 238.0f / 255;
    }

    protected override void OnDestroy()
    {
        // Mirrors the three registrations made in Awake.
        cachedSocketTable.Clear();
        info = null;
        eventManager.Unregister<OnDamaged>(OnDamaged);
        eventManager.Unregister<GetSocketTransform>(OnGetSocketTransform);
        eventManager.Unregister<EquipItems>(OnEquipItems);
        base.OnDestroy();
    }

    public void SetActiveShadow(bool bActive)
    {
        if (shadowRoot != null)
        {
            shadowRoot.gameObject.SetActive(!bActive);
        }
    }
    /// <summary>
    /// Rebuilding part renderer data here rather than in BuildPart turns several part loads in one
    /// frame into a single scan of every equipParts slot.
    /// </summary>
    private void Update()
    {
        if (isPartsChanged)
        {
            FindPartRenderers();
            isPartsChanged = false;
        }
    }

    [SerializeField] private bool useAsyncLoad;

    public bool UseAsyncLoad
    {
        get { return useAsyncLoad; }
        set { useAsyncLoad = value; }
    }

    /// <summary>
    /// Entry point once character data arrives: stores info, which LoadModel, GetPartGTCs and
    /// LoadPart read, then builds model and parts and applies the shadow setting.
    /// </summary>
    public void OnDataLoaded(OnDataLoaded entityEvent)
    {
        info = entityEvent.info;

        if (useAsyncLoad)
        {
        }
        else
        {
            // Model first: LoadParts parents parts under partsRoot and hands them modelRoot, both
            // set by BuildModel.
            LoadModel();
            LoadParts();
        }

        // With shadows Off, true is passed, and SetActiveShadow activates the shadow object with
        // the inverse of its argument, so it is deactivated; any other setting activates it.
        if (EodGameSettings.Get.GetShadowOnOff() == EOptionShadowOnOff.Off)
        {
            SetActiveShadow(true);
        }
        else
        {
            SetActiveShadow(false);
        }
    }

    /// <summary>
    /// Each hit restarts the flash timer, so a hit during a running flash lengthens it without
    /// starting a second coroutine; HitPower hits refresh the timer but never start the effect
    /// themselves.
    /// </summary>
    private void OnDamaged(OnDamaged entityEvent)
    {
        if (entity == null)
        {
            return;
        }

        remainShinningTime = EodGameSettings.Get.shinningDuration;
        if (entityEvent.hitType == eHitType.HitPower)
        {
            return;
        }

        // The flag stops coroutines from stacking and fighting over the same material colors.
        if (isDamageProcessing == false)
        {
            StartCoroutine(ProcesssDamageEffect());
        }
    }

    /// <summary>
    /// Re-equips parts for the character selected in EodDataManager, not for this entity's own
    /// info. A slot code of 0 falls back to that character's default part from GetBaseParts; any
    /// other code is looked up in the part table and its generalTypeCode is used.
    /// </summary>
    private void OnEquipItems(EquipItems entityEvent)
    {
        global::PelveBex.EvilOfDarkness.Data.CharacterInfo playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        var basePartInfos = GetBaseParts(playerInfo.GeneralTypeCode);

        int nHeadCode = 0;
        if (entityEvent.equipItemsInfo.head == 0)
        {
            nHeadCode = basePartInfos[0];
        }
        else
        {
            global::PelveBex.EvilOfDarkness.GameDatascript.Part partDataHead = EodGameDatascriptManager.Get.PartTable.GetData(entityEvent.equipItemsInfo.head);
            nHeadCode = partDataHead.generalTypeCode;
        }

        // A code of 0 or below keeps the current head part; body, weapon and sub-weapon below
        // follow the same rule.
        if (nHeadCode > 0)
        {
            ChangePart(PelveBex.EvilOfDarkness.Client.Define.Part.eType.Head, nHeadCode);
        }

        int nBody = 0;
        if (entityEvent.equipItemsInfo.body == 0)
        {
            nBody = basePartInfos[2];
        }
        else
        {
            global::PelveBex.EvilOfDarkness.GameDatascript.Part partDataBody = EodGameDatascriptManager.Get.PartTable.GetData(entityEvent.equipItemsInfo.body);
            nBody = partDataBody.generalTypeCode;
        }

        if (nBody > 0)
        {
            ChangePart(PelveBex.EvilOfDarkness.Client.Define.Part.eType.Body, nBody);
        }

        int nWeapon = 0;
        if (entityEvent.equipItemsInfo.weapon == 0)
        {
            nWeapon = basePartInfos[4];
        }
        else
        {
            global::PelveBex.EvilOfDarkness.GameDatascript.Part partDataWeapon = EodGameDatascriptManager.Get.PartTable.GetData(entityEvent.equipItemsInfo.weapon);
            nWeapon = partDataWeapon.generalTypeCode;
        }

        if (nWeapon > 0)
        {
            ChangePart(PelveBex.EvilOfDarkness.Client.Define.Part.eType.Weapon, nWeapon);
        }

        int nSubWeapon = 0;
        // A negative sub-weapon code matches neither branch, so nSubWeapon stays 0 and the current
        // sub-weapon is kept.
        if (entityEvent.equipItemsInfo.subWeapon == 0)
        {
            nSubWeapon = basePartInfos[5];
        }
        else if (entityEvent.equipItemsInfo.subWeapon > 0)
        {
            global::PelveBex.EvilOfDarkness.GameDatascript.Part partDataSub = EodGameDatascriptManager.Get.PartTable.GetData(entityEvent.equipItemsInfo.subWeapon);
            nSubWeapon = partDataSub.generalTypeCode;
        }

        if (nSubWeapon > 0)
        {
            ChangePart(PelveBex.EvilOfDarkness.Client.Define.Part.eType.SubWeapon, nSubWeapon);
        }

        int nSpecial = 0;
        if (entityEvent.equipItemsInfo.special == 0)
        {
            nSpecial = basePartInfos[3];
        }
        else
        {
            global::PelveBex.EvilOfDarkness.GameDatascript.Part partDataSpecial = EodGameDatascriptManager.Get.PartTable.GetData(entityEvent.equipItemsInfo.special);
            nSpecial = partDataSpecial.generalTypeCode;
        }

        // Special is passed on even at 0 or below: ChangePart then removes the current special
        // part and, failing its validity check, loads nothing.
        ChangePart(PelveBex.EvilOfDarkness.Client.Define.Part.eType.Special, nSpecial);
    }

    /// <summary>
    /// Runs as one instance at a time, guarded by isDamageProcessing: paints every renderer's
    /// _ColorDamage white, waits frame by frame until remainShinningTime reaches zero, then picks
    /// the settled look. With shinningDuration 0.2 at 60 fps it waits about 12 frames, and a hit
    /// midway resets the timer to 0.2.
    /// </summary>
    private IEnumerator ProcesssDamageEffect()
    {
        //! 데미지 처리가 끝났는지 시작했는지 변수화 처리
        isDamageProcessing = true;
        // Shining
        SetColors(Color.white);
        while (remainShinningTime > 0f)
        {
            remainShinningTime -= Time.deltaTime;
            yield return null;
        }
        // Ice is checked before poison and overwrites only _ColorDamage, leaving _MainColor as it
        // was.
        if (entity.ActiveState == (int)EodEntity.eState.Ice)
        {
            SetColors(iceColor);
        }
        //! 중독 효과가 걸려 따로 색을 처리해준다
        else if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Poison_State))
        {
            // Poison tints _MainColor green but restores each renderer's captured _ColorDamage by
            // index, clearing the white flash without undoing the tint.
            SetMainColors(m_HitPoisonGreen);
            int index = 0;
            if (modelRenderers != null)
            {
                foreach (Renderer oneRenderer in modelRenderers)
                {
                    Material m = oneRenderer.material;
                    SetMaterialColor(m, modelColors[index]);
                    index++;
                }
            }

            index = 0;
            if (partRenderers != null)
            {
                foreach (Renderer oneRenderer in partRenderers)
                {
                    Material m = oneRenderer.material;
                    SetMaterialColor(m, partColors[index]);
                    index++;
                }
            }
        }
        else
        {
            // No lasting state: both damage and main colors return to their captured values.
            SetOriginColors();
        }

        //! 데미지 처리가 끝낫음을 알림
        isDamageProcessing = false;
    }

    /// <summary>
    /// Writes one color into _ColorDamage of every model and part renderer; materials without that
    /// property are left unchanged.
    /// </summary>
    private void SetColors(Color color)
    {
        if (modelRenderers != null)
        {
            foreach (Renderer oneRenderer in modelRenderers)
            {
                Material m = oneRenderer.material;
                SetMaterialColor(m, color);
            }
        }
        if (partRenderers != null)
        {
            foreach (Renderer oneRenderer in partRenderers)
            {
                Material m = oneRenderer.material;
                SetMaterialColor(m, color);
            }
        }
    }

    /// <summary>
    /// Same walk as SetColors but writes _MainColor; used for the poison tint.
    /// </summary>
    private void SetMainColors(Color color)
    {
        int index = 0;
        if (modelRenderers != null)
        {
            foreach (Renderer oneRenderer in modelRenderers)
            {
                Material m = oneRenderer.material;
                SetMaterialMainColor(m, color);
                index++;
            }
        }

        index = 0;
        if (partRenderers != null)
        {
            foreach (Renderer oneRenderer in partRenderers)
            {
                Material m = oneRenderer.material;
                SetMaterialMainColor(m, color);
                index++;
            }
        }
    }

    //! 다른 처리중 컬러 복원
    private void SetOriginColors()
    {
        // Relies on modelColors and modelMainColors having one entry per model renderer and
        // partColors and partMainColors one per part renderer, as built by FindModelRenderers and
        // FindPartRenderers.
        int index = 0;
        if (modelRenderers != null)
        {
            foreach (Renderer oneRenderer in modelRenderers)
            {
                Material m = oneRenderer.material;
                SetMaterialColor(m, modelColors[index]);
                SetMaterialMainColor(m, modelMainColors[index]);
                index++;
            }
        }

        index = 0;
        if (partRenderers != null)
        {
            foreach (Renderer oneRenderer in partRenderers)
            {
                Material m = oneRenderer.material;
                SetMaterialColor(m, partColors[index]);
                SetMaterialMainColor(m, partMainColors[index]);
                index++;
            }
        }
    }

    /// <summary>
    /// Applies a rim-light state to every renderer: model renderers restore from m_ModelRimColor
    /// and m_ModelRimPower, part renderers from m_PartRimColor and m_RimPower, each by its position
    /// in its list.
    /// </summary>
    public void SetDarkState(int nState)
    {
        int index = 0;
        if (modelRenderers != null)
        {
            foreach (Renderer oneRenderer in modelRenderers)
            {
                Material m = oneRenderer.material;
                SetDarkState(m, nState, m_ModelRimColor[index], m_ModelRimPower[index]);
                index++;
            }
        }

        index = 0;
        if (partRenderers != null)
        {
            foreach (Renderer oneRenderer in partRenderers)
            {
                Material m = oneRenderer.material;
                SetDarkState(m, nState, m_PartRimColor[index], m_RimPower[index]);
                index++;
            }
        }
    }

    /// <summary>
    /// State 0 restores the given captured rim color and power, 1 sets a red rim and 2 a yellow
    /// rim, both at power 10; any other value leaves the rim properties as they are. Every state,
    /// unknown ones included, is written to _UseState when the shader has it.
    /// </summary>
    public void SetDarkState(Material m, int nUseState, Color pColor, float fRimPower)
    {
        if (nUseState == 0)
        {
            if (m.HasProperty("_RimColor"))
            {
                m.SetColor("_RimColor", pColor);
            }

            if (m.HasProperty("_RimPower"))
            {
                m.SetFloat("_RimPower", fRimPower);
            }
        }
        else if (nUseState == 1)
        {
            if (m.HasProperty("_RimColor"))
            {
                m.SetColor("_RimColor", m_DarkStateColorRed);
            }

            if (m.HasProperty("_RimPower"))
            {
                m.SetFloat("_RimPower", 10);
            }
        }
        else if (nUseState == 2)
        {
            if (m.HasProperty("_RimColor"))
            {
                m.SetColor("_RimColor", m_DarkStateColorYellow);
            }

            if (m.HasProperty("_RimPower"))
            {
                m.SetFloat("_RimPower", 10);
            }
        }

        if (m.HasProperty("_UseState"))
        {
            m.SetInt("_UseState", nUseState);
        }
    }

    /// <summary>
    /// Answers socket queries by writing the result into the event object. A name seen before is
    /// served from cachedSocketTable; otherwise FindBone searches the model and the result is
    /// cached even when null, so a missing socket is not searched for again.
    /// </summary>
    private void OnGetSocketTransform(GetSocketTransform entityEvent)
    {
        if (cachedSocketTable.ContainsKey(entityEvent.socketNodeKey))
        {
            entityEvent.findSocketNode = cachedSocketTable[entityEvent.socketNodeKey];
        }
        else
        {
            entityEvent.findSocketNode = FindBone(entityEvent.socketNodeKey);
            cachedSocketTable.Add(entityEvent.socketNodeKey, entityEvent.findSocketNode);
        }
    }

    /// <summary>
    /// Picks the model prefab through the character row's prefabForGamePlay; monsters load with
    /// type 2 and every other class kind with type 0.
    /// </summary>
    private void LoadModel()
    {
        //! class type에 따라 model load
        int characterCode = info.GeneralTypeCode;
        data = EodGameDatascriptManager.Get.CharacterTable.GetData(characterCode);

        Prefab modelPrefab = EodGameDatascriptManager.Get.PrefabTable.GetData(data.prefabForGamePlay);
        int loadType = 0;
        if (entity.ClassKind == EClassKind.Monster)
        {
            loadType = 2;
        }
        GameObject model = EodResourceManager.Get.LoadGameData(modelPrefab.GetPath(), loadType);
        BuildModel(model);
    }

    /// <summary>
    /// Adopts the loaded object as this entity's model, then runs lookups that all need modelRoot
    /// to be set, so the hierarchy is parented before any of them.
    /// </summary>
    private void BuildModel(GameObject oneModel)
    {
        oneModel.name = GameObjectName.Model;
        // Assigning parent keeps the world transform and so changes localScale; saving it first
        // and reapplying it keeps the prefab's own scale relative to this entity.
        Vector3 sclVector = oneModel.transform.localScale;
        modelRoot = oneModel.transform;
        modelRoot.parent = transform;
        modelRoot.localPosition = Vector3.zero;
        modelRoot.localRotation = Quaternion.identity;
        modelRoot.localScale = sclVector;

        // Direct-child name lookups, unlike FindBone's case-insensitive deep search; either can be
        // null, and SetActiveShadow and FindPartRenderers check for that.
        partsRoot = modelRoot.FindChild(GameObjectName.Parts);
        shadowRoot = modelRoot.FindChild(GameObjectName.Shadow);

        FindHitPoint();
        FindSocketTransform();
        FindCollider(oneModel);
        FindPositions(oneModel);
        // Renderer data is captured before the animation component is told the model is ready.
        FindModelRenderers(oneModel);

        EodEntityAnimationComponent animationComponent = transform.GetComponent<EodEntityAnimationComponent>();
        if (animationComponent != null)
        {
            animationComponent.OnModelLoadedNew();
        }

        RegisterStateCallbacks();
    }
    /// <summary>
    /// Ice enter and leave switch between iceColor and the captured colors for the rest of this
    /// entity's life.
    /// </summary>
    private void RegisterStateCallbacks()
    {
        entity.OnIceEnter += OnIceEnter;
        entity.OnIceLeave += OnIceLeave;
    }

    private void OnModelLoaded(GameObject oneModel)
    {
        BuildModel(oneModel);
    }

    /// <summary>
    /// Builds a six-slot array of default part codes for a character, indexed by part type value.
    /// The sub-weapon slot repeats the default weapon for DK and MG classes and stays 0 for others,
    /// which LoadParts then skips.
    /// </summary>
    private int[] GetBaseParts(int characterCode)
    {
        global::PelveBex.EvilOfDarkness.GameDatascript.Character character = EodGameDatascriptManager.Get.CharacterTable.GetData(characterCode);

        int[] partCodes = new int[6];

        partCodes[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Head] = character.defaultPartsCodeHead;
        partCodes[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Face] = character.defaultPartsCodeFace;
        partCodes[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Body] = character.defaultPartsCodeBody;
        partCodes[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Weapon] = character.defaultPartsCodeWeapon;

        if (character.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.DK ||
            character.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.MG)
        {
            partCodes[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.SubWeapon] = character.defaultPartsCodeWeapon;
        }

        partCodes[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Special] = character.defaultPartsCodeSpecial;
        return partCodes;
    }

    /// <summary>
    /// Resolves the part codes to load for this entity. Monsters are recognised by an Invalid class
    /// type and may borrow another character's parts through targetTypeCode from the monster table,
    /// or from the servant table when no monster row exists. Defaults from GetBaseParts are then
    /// overridden by avatars and equipped items.
    /// </summary>
    private int[] GetPartGTCs()
    {
        int characterCode = info.GeneralTypeCode;
        if (info.ClassType == global::PelveBex.EvilOfDarkness.Define.Character.eClass.Invalid) //! Monster
        {
            Monster monsterData = EodGameDatascriptManager.Get.MonsterTable.GetData(characterCode);
            if (monsterData != null)
            {
                if (monsterData.targetTypeCode > 0)
                {
                    characterCode = monsterData.targetTypeCode;
                }
            }
            else
            {
                Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(characterCode);
                if (servantData != null)
                {
                    if (servantData.targetTypeCode > 0)
                    {
                        characterCode = servantData.targetTypeCode;
                    }
                }
            }
        }

        int[] parts = GetBaseParts(characterCode);
        //! Invalid GTC
        if (parts == null)
        {
            return null;
        }

        global::PelveBex.EvilOfDarkness.GameDatascript.Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterCode);

        // Avatar overrides come first; equipped items can still overwrite those slots afterwards.
        if (EodGameSettings.Get.useAvatar == true)
        {
            var listEquipAvatar = (from n in info.AvatarRack where n.IsEquipCheck == true select n).ToList();
            ConvertAvatarToPart(listEquipAvatar, parts, characterData.classType);
        }

        // With avatars on, only equipped weapons are taken from items; otherwise every equipped
        // item is.
        List<ItemInfo> listEquipItem = null;
        if (EodGameSettings.Get.useAvatar == true)
        {
            listEquipItem = (from n in entity.CharacterInfo.ItemRack where n.IsEquipCheck == true && n.EquipType == eEquipType.eWeapon select n).ToList();
        }
        else
        {
            listEquipItem = (from n in entity.CharacterInfo.ItemRack where n.IsEquipCheck == true select n).ToList();
        }

        // An equipped weapon avatar skips all item conversion, so the avatar's weapon look wins
        // over the item's.
        bool bCheckSpecialAvatar = false;
        if (EodGameSettings.Get.useAvatar == true)
        {
            var specailAvatar = from n in info.AvatarRack where n.IsEquipCheck == true && n.EquipType == eEquipType.eWeapon select n;
            var specialAvatarList = specailAvatar.ToList();
            if (specialAvatarList.Count > 0)
            {
                bCheckSpecialAvatar = true;
            }
        }
        if (false == bCheckSpecialAvatar)
        {
            // Items are applied in rack order, so when two map to the same slot the later one
            // wins.
            listEquipItem.ForEach(itemRack =>
            {
                ConvertEquipToPart(itemRack, parts, characterData.classType);
            });
        }
        return parts;
    }

    /// <summary>
    /// Array position equals part type: the counter starts at -1 and is incremented first, so index
    /// 0 becomes type 0. Codes 0 and -1 mean no part; e.g. an array whose entries 1 and 4 are 0
    /// loads four parts, of types 0, 2, 3 and 5.
    /// </summary>
    private void LoadParts()
    {
        var partGTCs = GetPartGTCs();
        if (partGTCs == null)
        {
            return;
        }

        int partType = -1;
        foreach (int f in partGTCs)
        {
            partType++;
            if (f == 0)
            {
                continue;
            }
            if (f == -1)
            {
                continue;
            }

            LoadPart(f, (PelveBex.EvilOfDarkness.Client.Define.Part.eType)partType);
        }
    }
    /// <summary>
    /// Maps a part code to its prefab through the part table and then the prefab table; returns
    /// null when either row is missing.
    /// </summary>
    private Prefab GetPartPrefab(int partCode)
    {
        global::PelveBex.EvilOfDarkness.GameDatascript.Part partData = EodGameDatascriptManager.Get.PartTable.GetData(partCode);

        if (partData == null)
        {
            return null;
        }

        Prefab partPrefab = EodGameDatascriptManager.Get.PrefabTable.GetData(partData.partsModelPrefabCode);

        if (partPrefab == null)
        {
            return null;
        }
        else
        {
            return partPrefab;
        }
    }
    /// <summary>
    /// Loads one part prefab and tags it with its type; low-memory mode switches the load type from
    /// 1 to 0. The character code is resolved as in GetPartGTCs so BuildPart sees the class of the
    /// character whose parts are borrowed.
    /// </summary>
    private void LoadPart(int partCode, PelveBex.EvilOfDarkness.Client.Define.Part.eType partType)
    {
        Prefab partPrefab = GetPartPrefab(partCode);
        if (partPrefab == null)
        {
            return;
        }

        int loadType = 1;
        if (EodGameSettings.Get.GetMemoryLowMode())
        {
            loadType = 0;
        }
        GameObject partModel = EodResourceManager.Get.LoadGameData(partPrefab.GetPath(), loadType);
        // Every part prefab is expected to carry an EodPart component.
        EodPart oneEquipPart = partModel.GetComponent<EodPart>();
        oneEquipPart.partType = partType;

        int characterCode = info.GeneralTypeCode;
        if (info.ClassType == global::PelveBex.EvilOfDarkness.Define.Character.eClass.Invalid) //! Monster
        {
            Monster monsterData = EodGameDatascriptManager.Get.MonsterTable.GetData(characterCode);
            if (monsterData != null)
            {
                if (monsterData.targetTypeCode > 0)
                {
                    characterCode = monsterData.targetTypeCode;
                }
            }
            else
            {
                Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(characterCode);
                if (servantData != null)
                {
                    if (servantData.targetTypeCode > 0)
                    {
                        characterCode = servantData.targetTypeCode;
                    }
                }
            }
        }

        BuildPart(characterCode, partModel);
    }

    private void LoadPartBefore()
    {
        if (isDamageProcessing == true)
        {
            StopCoroutine(ProcesssDamageEffect());
        }
    }

    private void LoadPartAfter()
    {
        if (isDamageProcessing == true)
        {
            StartCoroutine(ProcesssDamageEffect());
        }
    }

    /// <summary>
    /// Attaches a loaded part under partsRoot, chooses the sub-weapon bone by class, lets EodPart
    /// build itself and records the part in its type slot.
    /// </summary>
    private void BuildPart(int generalTypeCode, GameObject partObj)
    {
        EodPart oneEquipPart = partObj.GetComponent<EodPart>();

        oneEquipPart.ModelRoot = modelRoot;
        oneEquipPart.transform.parent = partsRoot;

        if (entity.ClassKind == EClassKind.Player)
        {
            // Player parts are also registered with the model's Materials component when it has
            // one.
            if ((modelRoot.GetComponent<Materials>() != null))
            {
                modelRoot.GetComponent<Materials>().AddRenderer(partObj.GetComponent<Renderer>());
            }
        }

        global::PelveBex.EvilOfDarkness.GameDatascript.Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(generalTypeCode);
        // AS sub-weapons attach to Weapon_Dummy001; every other class uses L_Hand_Dummy001.
        if (oneEquipPart.partType == global::PelveBex.EvilOfDarkness.Client.Define.Part.eType.SubWeapon)
        {
            if (characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.AS)
            {
                oneEquipPart.GetComponent<EodPart>().boneName = TransformName.Weapon_Dummy001;
            }
            else
            {
                oneEquipPart.GetComponent<EodPart>().boneName = "L_Hand_Dummy001";
            }
        }
        oneEquipPart.BuildParts();

        int partIndex = (int)oneEquipPart.partType;

        equipParts[partIndex] = oneEquipPart;
        // Renderer arrays are refreshed in the next Update, not here.
        isPartsChanged = true;

        //! 등급 이펙트
        if ((entity.m_bMainPlayer && oneEquipPart.partType == global::PelveBex.EvilOfDarkness.Client.Define.Part.eType.Weapon ||
            oneEquipPart.partType == global::PelveBex.EvilOfDarkness.Client.Define.Part.eType.SubWeapon))
        {
            // Reached for the main player's weapon and, since && binds tighter than ||, for any
            // entity's sub-weapon. The effect row is chosen by class and weapon enhance level; a
            // null row loads nothing.
            int nGrade = entity.CharacterInfo.GetEquipWaeponEnhanceLevel();
            global::PelveBex.EvilOfDarkness.GameDatascript.WeaponGradeEffect.Type effectData = EodGameDatascriptManager.Get.WeaponGradeEffectTable.GetGradeDatae((int)entity.ClassType, nGrade);
            if (effectData != null)
            {
                GameObject nameEffect = EodResourceManager.Get.LoadGameData(effectData.resourcePath, 0);
                nameEffect.transform.parent = partObj.transform;
                nameEffect.transform.localPosition = Vector3.zero;
                nameEffect.transform.rotation = partObj.transform.rotation;
                // Copying the part's layer to every child of the effect makes layer-based
                // rendering and culling treat it as the part is treated.
                Transform[] existChild = nameEffect.GetComponentsInChildren<Transform>();
                foreach (Transform oneTransform in existChild)
                {
                    oneTransform.gameObject.layer = partObj.layer;
                }
            }
        }
    }

    /// <summary>
    /// Removes every part of the given type from equipParts and destroys its object, then loads the
    /// new code only if it is a valid, non-none general type code; an invalid code therefore just
    /// clears the slot.
    /// </summary>
    private void ChangePart(PelveBex.EvilOfDarkness.Client.Define.Part.eType type, int partCode)
    {
        for (int i = 0; i < equipParts.Length; ++i)
        {
            if (equipParts[i] == null)
            {
                continue;
            }

            if (equipParts[i].partType == type)
            {
                Destroy(equipParts[i].gameObject);
                equipParts[i] = null;
            }
        }

        if (GeneralTypeCode.IsValid(partCode) == false || PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsNone(partCode) == true)
        {
            return;
        }

        LoadPart(partCode, type);
    }

    /// <summary>
    /// Copies HUD, life bar, camera and height offsets authored on the model prefab onto the
    /// entity; a model without EodEntitySpecialPositions leaves them unchanged.
    /// </summary>
    private void FindPositions(GameObject model)
    {
        EodEntitySpecialPositions poss = model.GetComponent<EodEntitySpecialPositions>();
        if (poss != null)
        {
            entity.DamageHUDTextOffset = poss.DamageHUDOffset;
            entity.DamageHUDTextOffsetJitter = poss.DamageHUDRandom;
            entity.LifeBarOffset = poss.HPGaugeOffset;
            entity.CameraFocusOffset = poss.CameraFocusOffset;
            entity.ModelHalfHeight = poss.modelhalfhight;
            entity.CameraEnterPos = poss.CamerastagetriggerEnterMonsterfocus;

            if (m_trGuardianStone != null)
            {
                m_trGuardianStone.localPosition = poss.GuardianStoneOffset;
            }
        }
    }

    /// <summary>
    /// Black is returned when the shader lacks the property, so captured arrays hold black for such
    /// materials; SetMaterialColor skips them anyway.
    /// </summary>
    private Color GetMaterialColor(Material m)
    {
        if (m.HasProperty("_ColorDamage"))
        {
            return m.GetColor("_ColorDamage");
        }
        return Color.black;
    }

    private Color GetMaterialMainColor(Material m)
    {
        if (m.HasProperty("_MainColor"))
        {
            return m.GetColor("_MainColor");
        }
        return Color.black;
    }

    private void SetMaterialColor(Material m, Color color)
    {
        if (m.HasProperty("_ColorDamage"))
        {
            m.SetColor("_ColorDamage", color);
        }
    }

    private void SetMaterialMainColor(Material m, Color color)
    {
        if (m.HasProperty("_MainColor"))
        {
            m.SetColor("_MainColor", color);
        }
    }

    /// <summary>
    /// Collects all renderers under the model, inactive ones included, into modelRenderers, whose
    /// contents the list overload replaces, and captures each material's damage, main and rim
    /// values into arrays in the same order. Reading Renderer.material gives each renderer its own
    /// material instance, so edits affect only this entity. Rim entries stay black or 0 for
    /// materials without those properties.
    /// </summary>
    private void FindModelRenderers(GameObject model)
    {
        m_pMeshRenderer = transform.GetComponent<MeshRenderer>();

        model.GetComponentsInChildren<Renderer>(true, modelRenderers);

        modelColors = new Color[modelRenderers.Count];
        for (int i = 0; i < modelRenderers.Count; ++i)
        {
            Material m = modelRenderers[i].material;
            modelColors[i] = GetMaterialColor(m);
        }

        modelMainColors = new Color[modelRenderers.Count];
        for (int i = 0; i < modelRenderers.Count; ++i)
        {
            Material m = modelRenderers[i].material;
            modelMainColors[i] = GetMaterialMainColor(m);
        }

        m_ModelRimColor = new Color[modelRenderers.Count];
        for (int i = 0; i < modelRenderers.Count; ++i)
        {
            Material m = modelRenderers[i].material;
            if (m.HasProperty("_RimColor"))
            {
                m_ModelRimColor[i] = m.GetColor("_RimColor");
            }
        }

        m_ModelRimPower = new float[modelRenderers.Count];
        for (int i = 0; i < modelRenderers.Count; ++i)
        {
            Material m = modelRenderers[i].material;
            if (m.HasProperty("_RimPower"))
            {
                m_ModelRimPower[i] = m.GetFloat("_RimPower");
            }
        }

        // Re-applies the captured values, leaving the model in its restored state.
        SetOriginColors();
    }

    /// <summary>
    /// Rebuilds partRenderers from every occupied equipParts slot in slot order and captures their
    /// original values as FindModelRenderers does; nothing happens until BuildModel has found
    /// partsRoot.
    /// </summary>
    private void FindPartRenderers()
    {
        if (partsRoot == null)
        {
            return;
        }

        partRenderers.Clear();
        for (int i = 0; i < equipParts.Length; ++i)
        {
            EodPart oneEquipPart = equipParts[i];
            if (oneEquipPart == null)
            {
                continue;
            }

            Renderer[] modelRenderers = oneEquipPart.GetComponentsInChildren<Renderer>(true);
            for (int j = 0; j < modelRenderers.Length; ++j)
            {
                partRenderers.Add(modelRenderers[j]);
            }
        }

        partColors = new Color[partRenderers.Count];
        for (int i = 0; i < partRenderers.Count; ++i)
        {
            Material m = partRenderers[i].material;
            partColors[i] = GetMaterialColor(m);
        }

        partMainColors = new Color[partRenderers.Count];
        for (int i = 0; i < partRenderers.Count; ++i)
        {
            Material m = partRenderers[i].material;
            partMainColors[i] = GetMaterialMainColor(m);
        }

        m_PartRimColor = new Color[partRenderers.Count];
        for (int i = 0; i < partRenderers.Count; ++i)
        {
            Material m = partRenderers[i].material;
            if (m.HasProperty("_RimColor"))
            {
                m_PartRimColor[i] = m.GetColor("_RimColor");
            }
        }

        // Rim power is captured here for part renderers. Model renderers use m_ModelRimPower.
        m_RimPower = new float[partRenderers.Count];
        for (int i = 0; i < partRenderers.Count; ++i)
        {
            Material m = partRenderers[i].material;
            if (m.HasProperty("_RimPower"))
            {
                m_RimPower[i] = m.GetFloat("_RimPower");
            }
        }
    }

    /// <summary>
    /// The capsule radius on the model's root becomes the entity's size; without a capsule collider
    /// neither value is set.
    /// </summary>
    private void FindCollider(GameObject model)
    {
        CapsuleCollider collider = model.GetComponent<CapsuleCollider>();
        if (collider != null)
        {
            entity.Size = collider.radius;
            entity.ModelCollider = collider;
        }
    }

    /// <summary>
    /// Caches the HitPoint node and hands it to the entity; when not found, nothing is cached and
    /// HitPointNode is left as it was.
    /// </summary>
    private void FindHitPoint()
    {
        if (cachedSocketTable.ContainsKey(GameObjectName.HitPoint) == false)
        {
            Transform node = FindBone(GameObjectName.HitPoint);
            if (node != null)
            {
                cachedSocketTable.Add(GameObjectName.HitPoint, node);
                entity.HitPointNode = node;
            }
        }
        else
        {
            entity.HitPointNode = cachedSocketTable[GameObjectName.HitPoint];
        }
    }

    /// <summary>
    /// 무기류 소켓 찾기
    /// </summary>
    private void FindSocketTransform()
    {
        // Pre-caches each known socket that exists; names not found are not cached here, so
        // OnGetSocketTransform searches for them on first request.
        Transform socket = null;
        socket = FindBone(TransformName.Weapon_Dummy001);
        if (socket != null)
        {
            cachedSocketTable.Add(TransformName.Weapon_Dummy001, socket);
        }

        socket = null;

        socket = FindBone(TransformName.Bip001_R_Hand);
        if (socket != null)
        {
            cachedSocketTable.Add(TransformName.Bip001_R_Hand, socket);
        }

        socket = null;

        socket = FindBone(TransformName.fire);
        if (socket != null)
        {
            cachedSocketTable.Add(TransformName.fire, socket);
        }

        socket = null;

        socket = FindBone(TransformName.fire_pos);
        if (socket != null)
        {
            cachedSocketTable.Add(TransformName.fire_pos, socket);
        }

        socket = null;

        socket = FindBone(TransformName.fire_r);
        if (socket != null)
        {
            cachedSocketTable.Add(TransformName.fire_r, socket);
        }

        socket = null;

        socket = FindBone(TransformName.fire_l);
        if (socket != null)
        {
            cachedSocketTable.Add(TransformName.fire_l, socket);
        }
    }

    /// <summary>
    /// Overrides slots from equipped avatars using each avatar's own equip type; a weapon avatar
    /// also fills the sub-weapon slot for DK and MG. Face and other types leave the array
    /// unchanged.
    /// </summary>
    private void ConvertAvatarToPart(List<PelveBex.EvilOfDarkness.Data.AvatarInfo> listAvatarRack, int[] parts, PelveBex.EvilOfDarkness.Define.Character.eClass ClassType)
    {
        foreach (PelveBex.EvilOfDarkness.Data.AvatarInfo avatarInfo in listAvatarRack)
        {
            switch (avatarInfo.EquipType)
            {
                case eEquipType.eHead:
                    parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Head] = avatarInfo.PartModelCode;
                    break;
                case eEquipType.eBody:
                    parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Body] = avatarInfo.PartModelCode;
                    break;

                case eEquipType.eSpecial:
                    parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Special] = avatarInfo.PartModelCode;
                    break;

                case eEquipType.eWeapon:
                    parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Weapon] = avatarInfo.PartModelCode;

                    if (ClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.DK ||
                        ClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.MG)
                    {
                        parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.SubWeapon] = avatarInfo.PartModelCode;
                    }
                    break;
            }

        }
    }

    /// <summary>
    /// Like ConvertAvatarToPart, but the equip type comes from the item table row for the item's
    /// general type code and face items are handled; the part code itself comes from the item
    /// instance.
    /// </summary>
    private void ConvertEquipToPart(ItemInfo itemInfo, int[] parts, PelveBex.EvilOfDarkness.Define.Character.eClass ClassType)
    {
        global::PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData((int)itemInfo.GeneralTypeCode);
        switch (item.equipType)
        {
            case eEquipType.eHead:
                parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Head] = itemInfo.PartModelCode;
                break;
            case eEquipType.eFace:
                parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Face] = itemInfo.PartModelCode;
                break;
            case eEquipType.eBody:
                parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Body] = itemInfo.PartModelCode;
                break;
            case eEquipType.eWeapon:
                parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Weapon] = itemInfo.PartModelCode;

                if (ClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.DK ||
                    ClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.MG)
                {
                    parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.SubWeapon] = itemInfo.PartModelCode;
                }
                break;
            case eEquipType.eSpecial:
                parts[(int)PelveBex.EvilOfDarkness.Client.Define.Part.eType.Special] = itemInfo.PartModelCode;
                break;
        }
    }

    /// <summary>
    /// Searches the whole model hierarchy, inactive objects and modelRoot itself included,
    /// comparing names case-insensitively, so Shadow and shadow match; the first match in
    /// GetComponentsInChildren order wins, and null means no match.
    /// </summary>
    private Transform FindBone(string socketName)
    {
        Transform[] children = modelRoot.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children)
        {
            if (child.name.ToLower() == socketName.ToLower())
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Entering ice overwrites only _ColorDamage, so a poison tint on _MainColor stays.
    /// </summary>
    private void OnIceEnter()
    {
        SetColors(iceColor);
    }

    private void OnIceLeave()
    {
        SetOriginColors();
    }

    /// <summary>
    /// Poison only sets _MainColor green; clearing it applies iceColor if the entity is frozen,
    /// otherwise the captured originals.
    /// </summary>
    public void SetPoisonState( bool bActive = true)
    {
        if (bActive == true)
        {
            SetMainColors(m_HitPoisonGreen);
        }
        else
        {
            if (entity.ActiveState == (int)EodEntity.eState.Ice)
            {
                SetColors(iceColor);
            }
            else
            {
                SetOriginColors();
            }
        }
    }

    /// <summary>
    /// Starts the death dissolve only when m_pMeshRenderer is set; FindModelRenderers takes it from
    /// this object's MeshRenderer, whose material supplies the dissolve shader and settings.
    /// </summary>
    public void SetDissolveShader()
    {
        if (null == m_pMeshRenderer)
        {
            return;
        }

        StartCoroutine(DeadUpdate());
    }

    /// <summary>
    /// Each step copies the dissolve shader, colors and texture onto every part and model material
    /// and lowers _DissolvePower by one frame's deltaTime, from 0.6 until it reaches -0.6. At 60
    /// fps deltaTime is about 0.0167, giving about 72 steps; each 0.04 s wait ends on a frame
    /// boundary, so the sweep lasts roughly 3 to 4 seconds.
    /// </summary>
    private IEnumerator DeadUpdate()
    {
        float fT = 0.6f;
        Material pDissolveMetterial = m_pMeshRenderer.material;

        while (true)
        {
            fT -= Time.deltaTime;
            // Checked before painting, so the last value written stays above -0.6.
            if (fT <= -0.6f)
            {
                yield break;
            }

            //! Model
            foreach (Renderer oneRenderer in partRenderers)
            {
                Material m = oneRenderer.material;
                m.shader = pDissolveMetterial.shader;
                m.SetColor("_MainColor", pDissolveMetterial.GetColor("_MainColor"));
                m.SetTexture("_DissolveTex", pDissolveMetterial.GetTexture("_DissolveTex"));
                m.SetColor("_DissolveEmissionColor", pDissolveMetterial.GetColor("_DissolveEmissionColor"));
                m.SetFloat("_DissolvePower", fT);
            }

            foreach (Renderer oneRenderer in modelRenderers)
            {
                Material m = oneRenderer.material;
                m.shader = pDissolveMetterial.shader;
                m.SetColor("_MainColor", pDissolveMetterial.GetColor("_MainColor"));
                m.SetTexture("_DissolveTex", pDissolveMetterial.GetTexture("_DissolveTex"));
                m.SetColor("_DissolveEmissionColor", pDissolveMetterial.GetColor("_DissolveEmissionColor"));
                m.SetFloat("_DissolvePower", fT);
            }

            yield return new WaitForSeconds(0.04f);
        }
    }
}

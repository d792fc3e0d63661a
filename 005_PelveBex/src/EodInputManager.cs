using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;

/// <summary>
/// 클라이언트 내부에서의 입력 흐름을 담당 (키보드, 가상 조이스틱, 가상 버튼)
/// 키보드 입력은 별도의 클래스에서 담당하고 매니져에 전달될 뿐이다.
/// </summary>
public sealed class EodInputManager : MonoBehaviour
{    
	// 씬GObject 이름
	internal static class GameObjectName
	{ 
		/// <summary>
		/// Names of scene objects that are looked up by string; renaming one in the scene breaks
		/// the lookup.
		/// </summary>
		public const string Owner = "InputManager";
        public const string PlayCamera = "GamePlayCamera";
        public const string UICamera = "1. UI Camera";
        public const string StageEffectManager = "StageEffect";
    }
    bool m_bInputMoving = false;



    #region 프로퍼티
    // 조이스틱 모드
    public EodUIInputVirtualJoystick.Mode joystickMode;

    // 입력 값 전송 리스너 (게임오브젝트)
    private List<IEntityInputReader> inputReaders = new List<IEntityInputReader>();

    // 입력 값을 갖고 있는 리스너 (키보드 등)
    private List<IEntityInputGenerator> inputGenerators = new List<IEntityInputGenerator>();

    // 실제 입력 (방향, 공격)
    private EntityUserInput inputData = new EntityUserInput();

    /// <summary>
    /// 인스턴스
    /// </summary>
    public static EodInputManager Get { get { return EodGameManager.Get.InputManager; } }

    public bool InputMoving
    {
        get { return m_bInputMoving; }
        set { m_bInputMoving = value; }

    }

    /// <summary>
    /// Generators are called in registration order each frame, and nothing stops the same one being
    /// added twice.
    /// </summary>
    public void RegisterGenerator(IEntityInputGenerator generator)
    {
        this.inputGenerators.Add(generator);
    }

    public void UnRegisterGenerator(IEntityInputGenerator generator)
    {
        this.inputGenerators.Remove(generator);
    }

    public void RegisterReader(IEntityInputReader reader)
    {
        inputReaders.Add(reader);
    }

    public void UnRegisterReader(IEntityInputReader reader)
    {
        inputReaders.Remove(reader);
    }

    #endregion

    /// <summary>
    /// Defaults to false, so no input flows until someone enables it.
    /// </summary>
    public bool EnableMoveInput { get; set; }


    void Start()
    {
        // Adds the keyboard generator at startup; it registers itself in its own Start.
        gameObject.AddComponent<EodInputKeyboard>();
    }//함수 끝

    /// <summary>
    /// Clears the shared input and then lets each generator zero its own copy, so a stale local
    /// direction is not sent again later.
    /// </summary>
    public void InitInpuStop()
    {
        this.inputData.Initialize();

        foreach (var generator in inputGenerators)
        {
            generator.InitInput(this.inputData);
        }
    }

    void Update()
    {
        // While disabled, readers are not updated and keep the last input they were given.
        if (!Get.EnableMoveInput)
        {
            return;
        }
                
        // 1. 입력 생성
        foreach (var generator in inputGenerators)
        {
            generator.GetInput(this.inputData);
        }


        // 2. 입력 전달
        foreach (var reader in inputReaders)
        {
            reader.SetInput(this.inputData);
        }
    }
}

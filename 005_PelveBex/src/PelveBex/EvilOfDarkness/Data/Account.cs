namespace PelveBex.EvilOfDarkness.Data
{
  using System.Collections.Generic;
  using System.IO;
  using System.Xml;
  using System.Xml.Serialization;

  using PelveBex.EvilOfDarkness.Define;
  using PelveBex.EvilOfDarkness.Client;

  [System.Serializable]
  public sealed class Account
  {
    /// <summary>
    /// 저장될 파일 이름
    /// </summary>
    private const string SaveFileName = "MyAccountData.xml";

    public Account()
    {

    }

    /// <summary>
    /// UserAccount를 파일에서 로드한다.
    /// </summary>
    public static Account Load()
    {
      string path = Account.SavePath;
      if(File.Exists(path) == false)
      {
        // 없으면 초기 세팅을 한다.
        Account.DeleteAccount();
        Account.DeletePlayStage();
        Account.DeletePlayStageType();
        Account.DeleteAutoPlayState();
        Account.DeleteSoundPlay();
        Account.DeleteStageConsumItemState();
        Account.DeleteTranscendentStageGrade();
        Account.DeleteStoryCutsceneActNumber();

        Account defaultAccount = Account.SaveDefaultData();
        defaultAccount.Save();

        return defaultAccount;
      }

      FileStream fs = new FileStream(path, FileMode.Open);
      XmlReader xr = XmlReader.Create(fs);
      var serializer = new XmlSerializer(typeof(Account));
      var account = serializer.Deserialize(xr) as Account;
      xr.Close();
      fs.Close();
      return account;
    }

    /// <summary>
    /// 계정정보를 삭제한다.
    /// 로그인 정보 삭제함.
    /// </summary>
    private static void DeleteAccount()
    {
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eAutoLogin);
      CUserAccount pAccount = new CUserAccount();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eAccountClass, pAccount, Character.eClass.All);
    }

    /// <summary>
    /// 최근 플레이한 스테이지 정보 삭제.
    /// </summary>
    private static void DeletePlayStage()
    {
      CStagePlayData stageData0 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot0_Class, stageData0, Character.eClass.All);
      CStagePlayData stageData1 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot1_Class, stageData1, Character.eClass.All);
      CStagePlayData stageData2 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot2_Class, stageData2, Character.eClass.All);
      CStagePlayData stageData3 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot3_Class, stageData3, Character.eClass.All);
      CStagePlayData stageData4 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot4_Class, stageData4, Character.eClass.All);
      CStagePlayData stageData5 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot5_Class, stageData5, Character.eClass.All);

      CStagePlayData stageData6 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot0_Class, stageData6, Character.eClass.All);
      CStagePlayData stageData7 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot1_Class, stageData7, Character.eClass.All);
      CStagePlayData stageData8 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot2_Class, stageData8, Character.eClass.All);
      CStagePlayData stageData9 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot3_Class, stageData9, Character.eClass.All);
      CStagePlayData stageData10 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot4_Class, stageData10, Character.eClass.All);
      CStagePlayData stageData11 = new CStagePlayData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot5_Class, stageData11, Character.eClass.All);
    }

    private static void DeleteCharacterSlotPlayStage(int nSlot)
    {
      switch (nSlot)
      {
        case 0:
          {
            CStagePlayData stageData;
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot0_Class, stageData, Character.eClass.All);
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot0_Class, stageData, Character.eClass.All);
            break;
          }
        case 1:
          {
            CStagePlayData stageData;
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot1_Class, stageData, Character.eClass.All);
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot1_Class, stageData, Character.eClass.All);
            break;
          }
        case 2:
          {
            CStagePlayData stageData;
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot2_Class, stageData, Character.eClass.All);
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot2_Class, stageData, Character.eClass.All);
            break;
          }
        case 3:
          {
            CStagePlayData stageData;
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot3_Class, stageData, Character.eClass.All);
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot3_Class, stageData, Character.eClass.All);
            break;
          }
        case 4:
          {
            CStagePlayData stageData;
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot4_Class, stageData, Character.eClass.All);
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot4_Class, stageData, Character.eClass.All);
            break;
          }
        case 5:
          {
            CStagePlayData stageData;
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot5_Class, stageData, Character.eClass.All);
            stageData = new CStagePlayData();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot5_Class, stageData, Character.eClass.All);
            break;
          }
      }
    }

    /// <summary>
    /// 최근 플레이 스테이지 타입 삭제.
    /// </summary>
    private static void DeletePlayStageType()
    {
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eLastPlayStageType);
    }

    private static void DeleteAutoPlayState()
    {
      CAutoPlayState pAutoPlay = new CAutoPlayState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eAutoPlayClass, pAutoPlay, Character.eClass.All);
    }

    private static void DeleteSoundPlay()
    {
      CSountState pSountState = new CSountState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eSoundState, pSountState, Character.eClass.All);
    }

    private static void DeleteCharacterSlotAutoPlay(int nSlot)
    {
      CAutoPlayState pAutoPlay = new CAutoPlayState();
      switch (nSlot)
      {
        case 0:
          pAutoPlay.bSlot_0 = -1;
          break;
        case 1:
          pAutoPlay.bSlot_1 = -1;
          break;
        case 2:
          pAutoPlay.bSlot_2 = -1;
          break;
        case 3:
          pAutoPlay.bSlot_3 = -1;
          break;
        case 4:
          pAutoPlay.bSlot_4 = -1;
          break;
      }
      EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoPlayClass, pAutoPlay, Character.eClass.All);
    }

    private static void DeleteStageConsumItemState()
    {
      CStageConsumItemState stageData0 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, stageData0, Character.eClass.All);
      CStageConsumItemState stageData1 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, stageData1, Character.eClass.All);
      CStageConsumItemState stageData2 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, stageData2, Character.eClass.All);
      CStageConsumItemState stageData3 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, stageData3, Character.eClass.All);
      CStageConsumItemState stageData4 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, stageData4, Character.eClass.All);
      CStageConsumItemState stageData5 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, stageData5, Character.eClass.All);
    }
    private static void DeleteEliteStageConsumItemState()
    {
      CStageConsumItemState stageData0 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageIncreaseItemSlot0_Class, stageData0, Character.eClass.All);
      CStageConsumItemState stageData1 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageIncreaseItemSlot1_Class, stageData1, Character.eClass.All);
      CStageConsumItemState stageData2 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageIncreaseItemSlot2_Class, stageData2, Character.eClass.All);
      CStageConsumItemState stageData3 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageIncreaseItemSlot3_Class, stageData3, Character.eClass.All);
      CStageConsumItemState stageData4 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageIncreaseItemSlot4_Class, stageData4, Character.eClass.All);
      CStageConsumItemState stageData5 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageIncreaseItemSlot5_Class, stageData5, Character.eClass.All);
    }
    private static void DeleteStageAutoConnectionSkillState()
    {
      CStageConsumItemState stageData0 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageAutoConnectiongSkillSlot0_Class, stageData0, Character.eClass.All);
      CStageConsumItemState stageData1 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageAutoConnectiongSkillSlot1_Class, stageData1, Character.eClass.All);
      CStageConsumItemState stageData2 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageAutoConnectiongSkillSlot2_Class, stageData2, Character.eClass.All);
      CStageConsumItemState stageData3 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageAutoConnectiongSkillSlot3_Class, stageData3, Character.eClass.All);
      CStageConsumItemState stageData4 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageAutoConnectiongSkillSlot4_Class, stageData4, Character.eClass.All);
      CStageConsumItemState stageData5 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageAutoConnectiongSkillSlot5_Class, stageData5, Character.eClass.All);
    }
    private static void DeleteEliteStageAutoConnectionSkillState()
    {
      CStageConsumItemState stageData0 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageAutoConnectiongSkillSlot0_Class, stageData0, Character.eClass.All);
      CStageConsumItemState stageData1 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageAutoConnectiongSkillSlot1_Class, stageData1, Character.eClass.All);
      CStageConsumItemState stageData2 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageAutoConnectiongSkillSlot2_Class, stageData2, Character.eClass.All);
      CStageConsumItemState stageData3 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageAutoConnectiongSkillSlot3_Class, stageData3, Character.eClass.All);
      CStageConsumItemState stageData4 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageAutoConnectiongSkillSlot4_Class, stageData4, Character.eClass.All);
      CStageConsumItemState stageData5 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eEliteStageAutoConnectiongSkillSlot5_Class, stageData5, Character.eClass.All);
    }

    private static void DeleteWeeklyStageAutoConnectionSkillState()
    {
      CStageConsumItemState stageData0 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eWeeklyStageAutoConnectiongSkillSlot0_Class, stageData0, Character.eClass.All);
      CStageConsumItemState stageData1 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eWeeklyStageAutoConnectiongSkillSlot1_Class, stageData1, Character.eClass.All);
      CStageConsumItemState stageData2 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eWeeklyStageAutoConnectiongSkillSlot2_Class, stageData2, Character.eClass.All);
      CStageConsumItemState stageData3 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eWeeklyStageAutoConnectiongSkillSlot3_Class, stageData3, Character.eClass.All);
      CStageConsumItemState stageData4 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eWeeklyStageAutoConnectiongSkillSlot4_Class, stageData4, Character.eClass.All);
      CStageConsumItemState stageData5 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eWeeklyStageAutoConnectiongSkillSlot5_Class, stageData5, Character.eClass.All);
    }

    private static void DeleteRiftStageAutoConnectionSkillState()
    {
      CStageConsumItemState stageData0 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eRiftStageAutoConnectiongSkillSlot0_Class, stageData0, Character.eClass.All);
      CStageConsumItemState stageData1 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eRiftStageAutoConnectiongSkillSlot1_Class, stageData1, Character.eClass.All);
      CStageConsumItemState stageData2 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eRiftStageAutoConnectiongSkillSlot2_Class, stageData2, Character.eClass.All);
      CStageConsumItemState stageData3 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eRiftStageAutoConnectiongSkillSlot3_Class, stageData3, Character.eClass.All);
      CStageConsumItemState stageData4 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eRiftStageAutoConnectiongSkillSlot4_Class, stageData4, Character.eClass.All);
      CStageConsumItemState stageData5 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eRiftStageAutoConnectiongSkillSlot5_Class, stageData5, Character.eClass.All);
    }

    private static void DeleteTranscendenceStageAutoConnectionSkillState()
    {
      CStageConsumItemState stageData0 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendenceStageAutoConnectiongSkillSlot0_Class, stageData0, Character.eClass.All);
      CStageConsumItemState stageData1 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendenceStageAutoConnectiongSkillSlot1_Class, stageData1, Character.eClass.All);
      CStageConsumItemState stageData2 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendenceStageAutoConnectiongSkillSlot2_Class, stageData2, Character.eClass.All);
      CStageConsumItemState stageData3 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendenceStageAutoConnectiongSkillSlot3_Class, stageData3, Character.eClass.All);
      CStageConsumItemState stageData4 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendenceStageAutoConnectiongSkillSlot4_Class, stageData4, Character.eClass.All);
      CStageConsumItemState stageData5 = new CStageConsumItemState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendenceStageAutoConnectiongSkillSlot5_Class, stageData5, Character.eClass.All);
    }
    private static void DeleteCharacterNowSlotConsumItemState(int nSlot)
    {
      switch (nSlot)
      {
        case 0:
          {
            CStageConsumItemState stageData = new CStageConsumItemState();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, stageData, Character.eClass.All);
            break;
          }
        case 1:
          {
            CStageConsumItemState stageData = new CStageConsumItemState();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, stageData, Character.eClass.All);
            break;
          }

        case 2:
          {
            CStageConsumItemState stageData = new CStageConsumItemState();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, stageData, Character.eClass.All);
            break;
          }
        case 3:
          {
            CStageConsumItemState stageData = new CStageConsumItemState();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, stageData, Character.eClass.All);
            break;
          }
        case 4:
          {
            CStageConsumItemState stageData = new CStageConsumItemState();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, stageData, Character.eClass.All);
            break;
          }
        case 5:
          {
            CStageConsumItemState stageData = new CStageConsumItemState();
            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, stageData, Character.eClass.All);
            break;
          }
      }
    }

    public static void DeleteTranscendentStageGrade()
    {
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eTranscendentLastPlayStageClass_1);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eTranscendentLastPlayStageClass_2);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eTranscendentLastPlayStageClass_3);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eTranscendentLastPlayStageClass_4);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eTranscendentLastPlayStageClass_5);
    }

    public static void DeleteStoryCutsceneActNumber()
    {
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_1);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_2);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_3);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_4);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_5);
    }

    public static void DeleteDayOfWeek()
    {
      CDayOfWeek pDayOfWeek = new CDayOfWeek();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTodayStopShowEventPackage, pDayOfWeek, Character.eClass.All);
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTodayStopShowLimitedPackage, pDayOfWeek, Character.eClass.All);
    }

    /// <summary>
    /// 로그인 정보 삭제.
    /// </summary>
    public static void DeleteLoginAccount()
    {
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eAccessTermsCheck);
      CLoginAccount pCLoginAccount = new CLoginAccount();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eLoginAccount, pCLoginAccount, Character.eClass.All);
      EodRegistManager.Get.DeleteReg(EodRegistManager.ERegID.eTooltipState);
    }

    /// <summary>
    /// 자동 사용 아이템 정보 삭제.
    /// 자동결제 설정 정보 삭제함.
    /// </summary>
    private static void DeleteAutoConsumeState()
    {
      CAutoConsumeState pCAutoConsumeState = new CAutoConsumeState();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eAutoConsumeClass, pCAutoConsumeState, Character.eClass.All);
    }

    /// <summary>
    /// 결제 정보 정리
    /// </summary>
    private static void DeletePurchaseData()
    {
      PurchaseData purchaseInstance = new PurchaseData();
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eInApppurchaseClassType, purchaseInstance, Character.eClass.Warrior);
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eInApppurchaseClassType, purchaseInstance, Character.eClass.Wizard);
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eInApppurchaseClassType, purchaseInstance, Character.eClass.Cleric);
      EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eInApppurchaseClassType, purchaseInstance, Character.eClass.Archer);
    }

    public static void CreateCharacter(Character.eClass classType, int nSlotNumber)
    {
      SaveCreateCharacter(classType, nSlotNumber);
    }

    /// <summary>
    /// UserAccount를 파일에 저장한다.
    /// </summary>
    public void Save()
    {
      string path = Account.SavePath;

      XmlSerializer serializer = new XmlSerializer(typeof(Account));
      XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
      writer.Formatting = Formatting.Indented;
      writer.Indentation = 4;
      writer.IndentChar = ' ';
      serializer.Serialize(writer, this);
      writer.Close();
    }

    /// <summary>
    /// 플레이한 스테이지 정보 리셋.
    /// </summary>
    public void DeleteStagePlayInfo()
    {
      DeletePlayStage();
      DeletePlayStageType();
    }

    /// <summary>
    /// 계정의 닉네임(3~15글자)
    /// </summary>
    public string Nickname { get; set; }

    private static string SavePath
    {
      get
      {
#if UNITY_IOS
        string savePath = UnityEngine.Application.temporaryCachePath + SaveFileName;
#else
        string savePath = UnityEngine.Application.persistentDataPath + SaveFileName;
#endif
        return savePath;
      }
    }


    /// <summary>
    /// VIP Level (1~5)
    /// </summary>
    public int VipLevel { get; set; }
    /// <summary>
    /// VIP 포인트
    /// </summary>
    public int VipPoint { get; set; }
    /// <summary>
    /// 인앱결재 재화 (유료재화)
    /// </summary>
    public int GameCashMoney { get; set; }
    /// <summary>
    /// 변경이 예상되는 항목. 던전 입장 보유권 수
    /// </summary>
    public int AdmissionTicketCount { get; set; }
    /// <summary>
    /// 변경이 예상되는 항목. 우정포인트
    /// </summary>
    public int FriendshipPoint { get; set; }

    /// <summary>
    /// 유저의 마지막 클리어 스테이지
    /// </summary>
    public int LastClearStage { get; set; }

    /// <summary>
    /// 게임캐릭터 선택ID
    /// </summary>
    public int SelectCharacterID { get; set; }
    /// <summary>
    /// 마지막으로 플레이한 스테이지...
    /// </summary>
    public int LastPlayedStage { get; set; }

    /// <summary>
    /// 플레이어 그룹(3개 슬롯)
    /// </summary>
    public List<CharacterInfo> Characters { get; set; }

    static Account SaveDefaultData()
    {
      Account mynew = new Account();
      mynew.Characters = new List<CharacterInfo>();
      mynew.Nickname = "잔다르크";
      mynew.GameCashMoney = 2500;
      mynew.FriendshipPoint = 0;
      mynew.SelectCharacterID = 0;


      CharacterInfo char0 = new CharacterInfo();
      char0.Name = string.Empty;// 이름도 정해진 상태다 "전사". 이부분의 텍스트파일 참조 
      char0.InstanceID = -1;// 이 플레이어 그룹의 INSTANCE ID. 고유키로 이해하자
      char0.CharacterID = 50;// 캐릭터 고유 ID
      char0.LastSelectCharacterID = -1;
      char0.ClassType = Character.eClass.Warrior;// 플레이어 그룹은 여러개의(고유의) 캐릭터가 한클래스당 여러개가 존재할 수가 있어서. 해당 데이터는 game_{국가명}.xml 03 CharacterTable 참조
      char0.GeneralTypeCode = -1; // 캐릭터의 등장시 default skill set. 03 CharacterTable 참초
      char0.Level = 1;
      char0.Experience = 0;
      char0.InvenExtendGrade = 0;
      char0.FriendshipPoint = 0;
      char0.GuildPoint = 0;

      // 캐릭터 초기세팅
      PlayerDataGenerator.MakeDefaultSkills(char0, char0.GeneralTypeCode);
      PlayerDataGenerator.MakeDefaultPassiveSkills(char0, char0.GeneralTypeCode);
      PlayerDataGenerator.MakeDefaultGuardianSkills(char0, char0.GeneralTypeCode);
      PlayerDataGenerator.MakeBaseEquipItem(char0, char0.ClassType);
      PlayerDataGenerator.MakeBaseAvatar(char0, char0.ClassType);
      PlayerDataGenerator.MakeBaseNormalStage(char0);
      PlayerDataGenerator.MakeBaseEliteStage(char0);

      mynew.Characters.Add(char0);

      CharacterInfo char1 = new CharacterInfo();
      char1.Name = string.Empty; // 이름도 정해진 상태다 "Wizard"
      char1.InstanceID = -1;// 이 플레이어 그룹의 INSTANCE ID. 고유키로 이해하자
      char1.CharacterID = 51;// 캐릭터 고유 ID
      char1.LastSelectCharacterID = -1;
      char1.ClassType = Character.eClass.Wizard;
      char1.GeneralTypeCode = -1;
      char1.Level = 1;
      char1.Experience = 0;
      char1.InvenExtendGrade = 0;
      char1.FriendshipPoint = 0;
      char1.GuildPoint = 0;


      // 캐릭터 초기세팅
      PlayerDataGenerator.MakeDefaultSkills(char1, char1.GeneralTypeCode);
      PlayerDataGenerator.MakeDefaultPassiveSkills(char1, char1.GeneralTypeCode);
      PlayerDataGenerator.MakeDefaultGuardianSkills(char1, char1.GeneralTypeCode);
      PlayerDataGenerator.MakeBaseEquipItem(char1, char1.ClassType);
      PlayerDataGenerator.MakeBaseAvatar(char1, char1.ClassType);
      PlayerDataGenerator.MakeBaseNormalStage(char1);
      PlayerDataGenerator.MakeBaseEliteStage(char1);
      mynew.Characters.Add(char1);

      CharacterInfo char2 = new CharacterInfo();
      char2.Name = string.Empty;
      char2.InstanceID = -1;
      char2.CharacterID = 52;
      char2.LastSelectCharacterID = -1;
      char2.ClassType = Character.eClass.Cleric;
      char2.GeneralTypeCode = -1;
      char2.Level = 1;
      char2.Experience = 0;
      char2.InvenExtendGrade = 0;
      char2.FriendshipPoint = 0;
      char2.GuildPoint = 0;


      // 캐릭터 초기세팅
      PlayerDataGenerator.MakeDefaultSkills(char2, char2.GeneralTypeCode);
      PlayerDataGenerator.MakeDefaultPassiveSkills(char2, char2.GeneralTypeCode);
      PlayerDataGenerator.MakeDefaultGuardianSkills(char2, char2.GeneralTypeCode);
      PlayerDataGenerator.MakeBaseEquipItem(char2, char2.ClassType);
      PlayerDataGenerator.MakeBaseAvatar(char2, char2.ClassType);
      PlayerDataGenerator.MakeBaseNormalStage(char2);
      PlayerDataGenerator.MakeBaseEliteStage(char2);
      mynew.Characters.Add(char2);

      CharacterInfo char3 = new CharacterInfo();
      char3.Name = string.Empty;
      char3.InstanceID = -1;
      char3.CharacterID = 53;
      char3.LastSelectCharacterID = -1;
      char3.ClassType = Character.eClass.Archer;
      char3.GeneralTypeCode = -1;
      char3.Level = 1;
      char3.Experience = 0;
      char3.InvenExtendGrade = 0;
      char3.FriendshipPoint = 0;
      char3.GuildPoint = 0;


      // 캐릭터 초기세팅
      PlayerDataGenerator.MakeDefaultSkills(char3, char3.GeneralTypeCode);
      PlayerDataGenerator.MakeDefaultPassiveSkills(char3, char3.GeneralTypeCode);
      PlayerDataGenerator.MakeDefaultGuardianSkills(char3, char3.GeneralTypeCode);
      PlayerDataGenerator.MakeBaseEquipItem(char3, char3.ClassType);
      PlayerDataGenerator.MakeBaseAvatar(char3, char3.ClassType);
      PlayerDataGenerator.MakeBaseNormalStage(char3);
      PlayerDataGenerator.MakeBaseEliteStage(char3);
      mynew.Characters.Add(char3);

      return mynew;
    }

    public static void SaveCreateCharacter(Character.eClass classType, int nSlotNumber)
    {
      // 마지막으로 쓰인 캐릭터..
      int index = 0;
      foreach (CharacterInfo p in EodDataManager.Get.AccountInfo.Characters)
      {
        p.LastSelectCharacterID = -1;
      }

      ulong character_id = 50;// 최초 신규사용자 ID는 EodCharacterSelectScene.cs의 ,,,,, ulong character_id = 50; 여기가 시발점 새로운 사용자는 id가 50부터 시작임.
      foreach (CharacterInfo p in EodDataManager.Get.AccountInfo.Characters)
      {
        if(index == nSlotNumber)
        {
          PelveBex.EvilOfDarkness.GameDatascript.Character character = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(classType);
          p.CharacterID = character_id + (ulong)index;
          p.ClassType = classType;

          p.LastSelectCharacterID = nSlotNumber;
          p.Level = 1;
          p.GuildPoint = 0;
          p.Experience = 0;

          // 캐릭터 초기세팅
          PlayerDataGenerator.MakeDefaultSkills(p, p.GeneralTypeCode);
          PlayerDataGenerator.MakeDefaultPassiveSkills(p, p.GeneralTypeCode);
          PlayerDataGenerator.MakeDefaultGuardianSkills(p, p.GeneralTypeCode);
          PlayerDataGenerator.MakeBaseEquipItem(p, p.ClassType);
          PlayerDataGenerator.MakeBaseAvatar(p, p.ClassType);
          PlayerDataGenerator.MakeBaseNormalStage(p);
          PlayerDataGenerator.MakeBaseEliteStage(p);
          character_id++;
          break;
        }

        index++;
      }
    }

    public static void SaveSelectCharacterSlot(Character.eClass classType, int nSlotNumber)
    {
      // 마지막으로 쓰인 캐릭터..
      int index = 0;
      foreach (CharacterInfo p in EodDataManager.Get.AccountInfo.Characters)
      {
        p.LastSelectCharacterID = -1;
      }

      foreach (CharacterInfo p in EodDataManager.Get.AccountInfo.Characters)
      {
        if (index == nSlotNumber)
        {
          p.LastSelectCharacterID = nSlotNumber;
          break;
        }
        index++;
      }
    }

    public static void SaveSelectDeleteCharacter(int nSlotNumber)
    {
      foreach (CharacterInfo p in EodDataManager.Get.AccountInfo.Characters)
      {
        if (p.LastSelectCharacterID == nSlotNumber)
        {
          DeleteCharacterSlotPlayStage(nSlotNumber);// 플레이 스테이지
          DeleteCharacterSlotAutoPlay(nSlotNumber);// 오토 플레이
          DeleteCharacterNowSlotConsumItemState(nSlotNumber);// 소모 아이템 스왑

          // CharacterID는 초기화하지 않고 해당 슬롯에서 재사용한다.
          p.Name = string.Empty;
          p.InstanceID = -1;
          p.LastSelectCharacterID = -1;
          p.ClassType = Character.eClass.None;
          p.GeneralTypeCode = -1;
          p.Level = 0;
          p.Experience = 0;
          p.FriendshipPoint = 0;
          if(p.AvatarRack.Count > 0)
          {
            p.AvatarRack.Clear();
          } if (p.ItemRack.Count > 0)
          {
            p.ItemRack.Clear();
          } if (p.ActiveSkillRack.Count > 0)
          {
            p.ActiveSkillRack.Clear();
          }
          p.NormalStageInfo.Clear();
          p.EliteStageInfo.Clear();
          break;
        }
      }
    }

    public static void DelectAllRegistry()
    {
      Account.DeleteAccount();
      Account.DeletePlayStage();
      Account.DeletePlayStageType();
      Account.DeleteAutoPlayState();
      Account.DeleteStageConsumItemState();
      Account.DeleteEliteStageConsumItemState();
      Account.DeleteStageAutoConnectionSkillState();
      Account.DeleteEliteStageAutoConnectionSkillState();
      Account.DeleteWeeklyStageAutoConnectionSkillState();
      Account.DeleteRiftStageAutoConnectionSkillState();
      Account.DeleteTranscendenceStageAutoConnectionSkillState();
      Account.DeleteTranscendentStageGrade();
      Account.DeleteStoryCutsceneActNumber();
      Account.DeleteDayOfWeek();
      Account.DeleteLoginAccount();
      Account.DeleteAutoConsumeState();
      Account.DeletePurchaseData();
    }
  }
}

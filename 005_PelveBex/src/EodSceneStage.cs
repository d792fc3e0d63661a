/*
 * Base scene for stage play. LoadStage records a type code and starts a coroutine that builds the
 * Stage subclass for the current in-game mode, moves it to its first area and calls StartLoad.
 * BuildTasks queues LoadMap, which reads stage.Current, so the stage must be built first. LoadMap
 * loads that area's map scene, binds the scene's EodMap and resets the clear state. IsStageClear
 * is polled with per-mode rules that move eStageClearState forward, and game play time is kept
 * beside a packed copy that is checked on every read.
 */
using PelveBex.EvilOfDarkness.Client;using PelveBex.EvilOfDarkness.Data;using UnityEngine;using System.Collections;using PelveBex.EvilOfDarkness.GameDatascript;public abstract class EodSceneStage:EodSceneBase {public enum EGuildResult {None = -1,EnemyClear,TimeOver};protected EodSceneStage():base(){}public float GamePlayTime {
get {
// Every read compares the stored time with the packed copy written by the setter; if they
// disagree, the game manager quits the application.
if(DataPacking.IsHacking(this.m_fGamePlayTime,this.m_fGamePlayTimePacking)){
EodGameManager.Get.HackingQuitApplication(string.Empty);
}
return this.m_fGamePlayTime;}
set {
// The packed copy is refreshed here, so every write has to go through this property; assigning
// m_fGamePlayTime directly would make the next read fail the check.
this.m_fGamePlayTime=value;this.m_fGamePlayTimePacking=DataPacking.Packing(this.m_fGamePlayTime);}
}protected PelveBex.EvilOfDarkness.Client.Stage stage;
protected EodMap map;
private float m_fGamePlayTime;
public int m_nOldTime;
private float m_fGamePlayTimePacking;
public bool m_bRiftWaveAllClear;
public bool m_bNetCleaTimeReceved;
/// <summary>
/// Set by LoadStage; it picks the stage data row and the transcendent stage used for ranking.
/// </summary>
private int m_TypeCode;
public override EodEntity GetMyEntity() {return null;}
public override EodMap GetMap() {return map;}
public override PelveBex.EvilOfDarkness.Client.Stage GetStage() {return stage;}
public override bool IsTranscendentOverTime() {return this.m_bTranscendentOverTime;}
public virtual void SetTranscendentOverTime() {this.m_bTranscendentOverTime=true;}
public override float GetGamePlayTime() {return GamePlayTime;}
public override E_OccupationPlayState GetOccupationPlayState() {return this.m_eOccupationPlayState;}
public override void SetOccupationPlayState(E_OccupationPlayState eOccupationState) {this.m_eOccupationPlayState=eOccupationState;EodLogManager.Get.LogToGUI("SetOccupationPlayState()::m_eOccupationPlayState = "+this.m_eOccupationPlayState,this);}
/// <summary>
/// A clear time from the network also marks the game as over, unlike SetNetGamePlayTime, which only
/// updates the time.
/// </summary>
public override void SetNetGameClearTime(float fClearTime) {GamePlayTime= fClearTime;this.m_bGameOverTime=true;}
public override void SetNetGamePlayTime(float fPlayTime) {GamePlayTime=fPlayTime;}
public bool m_bGameOverTime;
public bool m_bTranscendentOverTime;
public override void SetFriendEntity(EodEntity FriendEntity) {}
public override EodEntity GetFriendEntity() {return null;}
public override void SetSommonEntity(EodEntity sommonEntity) {}
public override EodEntity GetSommonEntity() {return null;}
public EGuildResult eGuildResult=EGuildResult.None;
public override float GetAtkRatio() {return 1.0f;}
public override float DefRatio() {return 1.0f;}
protected E_OccupationPlayState m_eOccupationPlayState=E_OccupationPlayState.eNone;
public override void SetPvPTime() {}
public override void SetPlayTime() {}
public override void SetMyEquipments(EquipmentSetInfo equipments) {}
public override void SetRepositionMyEneity() {}
/// <summary>
/// Looks up the rift stage by stage.WaveCount for the wave name and shows AddWave + 1 as the
/// number, so AddWave 2 is displayed as "3". It returns stage.WaveCount unchanged.
/// </summary>
public override int StartShowWaveCount() {var nMaxWave=this.stage.WaveCount;var nStageWave=EodSceneManager.Get.CurrentScene.GetAddWave()+1;var riftStage=EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(this.stage.WaveCount);var waveName=EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(riftStage.nameTextKey);EodUITranscendWaveStartFX waveStartUI=EodUIManager.Get.GenerateUIUnit("TranscendDungeonStartFX",null) as EodUITranscendWaveStartFX;waveStartUI.SetWaveNumber(waveName,nStageWave.ToString());waveStartUI.SetVisible(true);GetMyEntity().GetComponent<EodEntityPlayerAIComponent>().SetChase(false);return nMaxWave;}
/// <summary>
/// The next wave count is read after the clear effect is shown and before the player's AI is
/// stopped and set to Idle.
/// </summary>
public override int ClearShowNextWave() {EodUITranscendWaveClearFX waveClearUI=EodUIManager.Get.GenerateUIUnit("TranscendDungeonClearFX",null) as EodUITranscendWaveClearFX;waveClearUI.SetWaveNumber(this.stage.WaveCount.ToString());waveClearUI.SetVisible(true);var nextWave=this.stage.GetNextWaveCount;if((GetMyEntity()!=null)){
GetMyEntity().GetComponent<EodEntityPlayerAIComponent>().StopState();
GetMyEntity().ChangeState(EodEntity.eState.Idle);
}
return nextWave;}
public override void AddWave() {this.stage.AddWave++;}
public override int GetAddWave() {return this.stage.AddWave;}
public override void AllMonsterGenGroupReset() {map.AllMonsterGenGroupReset();}
/// <summary>
/// Once cleared, the state is returned at once and never moves back.
/// </summary>
public override eStageClearState IsStageClear(bool bIsMaxGage=false) {if((this.eStageClearState==eStageClearState.eCleared)){
return this.eStageClearState;
}
switch (EodSceneManager.Get.m_eInGameMode){
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eHuntingDungeon:
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eEliteDungeon:
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eWeeklyRaid:
// Each clear start below happens only from eNone, so repeated polling does not restart clearing
// once it has begun.
if((
this.stage.IsInLastArea&&
this.IsLastTrigger()&&
this.IsNotAliveNextMonster()&&
(EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red)==0)&&
(this.eStageClearState==eStageClearState.eNone))){
this.eStageClearState=eStageClearState.eClearingStart;
this.m_bGameOverTime=true;
}
break;
// Guardian raid clears when the enemy intermediate-over list is empty.
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eGuardianRaid:
if(((EodEntityManager.Get.GetEnemyIntermediateOverList().Count==0)&&
(this.eStageClearState==eStageClearState.eNone))){
this.eStageClearState=eStageClearState.eClearingStart;
this.m_bGameOverTime=true;
}
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eRift:
// Rift clears in two steps: the first poll moves eNone to eClearingStart, and once the state has
// become eClearingEnd, a later poll moves it to eCleared. This case does not set m_bGameOverTime.
if(((EodSceneManager.Get.CurrentScene.IsAllWaveCompleted()&&
(EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red)==0)))){
if(((this.eStageClearState==eStageClearState.eNone))){
this.eStageClearState=eStageClearState.eClearingStart;
}
else {
if(((this.eStageClearState==eStageClearState.eClearingEnd))){
this.eStageClearState=eStageClearState.eCleared;
}
}
}
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eTranscendence:
// bIsMaxGage defaults to false, so a caller has to pass true for this mode ever to start clearing.
if((
(bIsMaxGage==true)&&
(this.stage.IsInLastArea==true)&&
(this.IsNotAliveNextMonster()==true)&&
(EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red)==0)&&
((this.eStageClearState==eStageClearState.eNone)))){
this.eStageClearState=eStageClearState.eClearingStart;
this.m_bGameOverTime=true;
EodPartyClientManager.Get.RemoveRegistryTranscendencePartyPlay();
var transcendentStage=EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(this.m_TypeCode);
if(EodSceneManager.Get.NetworkGameMode==ENetworkGameMode.eMulty_Transcendence){
// Only the party master sends the clear time and the party ranking.
if((EodPartyClientManager.Get.PartyMaster==true)){
EodPartyClientManager.Get.SendNetSetClearTime(GetGamePlayTime());
var socreData=new CPartyUserInfo();
var userList=EodPartyClientManager.Get.GetPartyUserDataList();
// socreData is one object that is overwritten for each non-master member, so after the loop it
// holds the last such member's values.
foreach (var v in userList){
if((v.m_bPartyMaster==true)){
continue;
}
socreData.nick=v.strName;
socreData.char_code=v.CharacterGeneralTypeCode;
socreData.lv=v.m_nLevel;
socreData.gd_lv=v.m_nGuardianLevel;
var charInfo=EodGameDatascriptManager.Get.CharacterTable.GetData(v.CharacterGeneralTypeCode);
if((charInfo!=null)){
socreData.char_class=((int)(charInfo.classType));
}
else{
// Returning here skips the ranking, but the state is already eClearingStart, so the clear still
// goes ahead.
return this.eStageClearState;
}
}
if((transcendentStage!=null)){
// Ranking is submitted only when play time is at most 300, while the time passed to ranking comes
// from GetTranscendencePlayTime.
if((GetGamePlayTime()<=300)){
EodRankServerManager.Get.SetTranscendencePartyRankingInfo(socreData,transcendentStage.stageNumberInAct,GetTranscendencePlayTime());
}
}
else{
return this.eStageClearState;
}
}
}
else{
if((transcendentStage!=null)){
if((GetGamePlayTime()<=300)){
EodRankServerManager.Get.SetTranscendenceSoloRankingInfo(transcendentStage.stageNumberInAct,GetTranscendencePlayTime());
}
}
else{
return this.eStageClearState;
}
}
}
break;
// Guild and arena go straight to eCleared when the map is completed, from either eNone or
// eClearedDelay.
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eGuild:
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eGuildWarEnemyTest:
if(this.map.IsMapCompleted){
if((this.eStageClearState==eStageClearState.eNone||
this.eStageClearState==eStageClearState.eClearedDelay)){
this.eStageClearState=eStageClearState.eCleared;
}
}
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eArena:
if(this.map.IsMapCompleted){
if((this.eStageClearState==eStageClearState.eNone||
this.eStageClearState==eStageClearState.eClearedDelay)){
this.eStageClearState=eStageClearState.eCleared;
}
}
break;
// Occupation never changes the clear state here.
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eOccupation:
break;
default:
// Other modes start clearing in the last area while the map is not yet marked completed and no
// Red-force entities remain.
if((
this.stage.IsInLastArea&&
(this.map.IsMapCompleted==false)&&
(EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red)==0))){
this.eStageClearState=eStageClearState.eClearingStart;
}
break;
}
return this.eStageClearState;}
/// <summary>
/// The map must already be loaded; the trigger is stored on it and marked as playing.
/// </summary>
public override void SetPlayTrigger(EodTrigger playtrigger) {this.map.PlayTrigger=playtrigger;this.map.PlayTrigger.UsedState=EodTrigger.E_TriggerState.e_Playing;}
private bool IsLastTrigger() {if((this.map.IsLastTrigger)){
return true;
}
return false;
}
private bool IsNotAliveNextMonster() {if((this.map.IsNotAliveNextMonster)){
return true;
}
return false;
}
protected override void OnDestroy() {
ReleaseCurrentMap();
base.OnDestroy();}
protected override void BuildTasks() {this.loadingTaskController.Add(LoadMap());}
/// <summary>
/// The monster gauge is reset before the coroutine, started by name, builds the stage.
/// </summary>
protected void LoadStage(int typeCode) {m_TypeCode=typeCode;EodSceneManager.Get.CurrentScene.MonsterGage=0;StartCoroutine("LoadStageCoroutine");}
IEnumerator LoadStageCoroutine() {
// Each mode builds its own Stage subclass from its own table. A mode not listed leaves stage as it
// was, and stage.First() below then runs on that value.
switch (EodSceneManager.Get.m_eInGameMode){
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eHuntingDungeon:{
var stageData=EodGameDatascriptManager.Get.StageTable.GetData(m_TypeCode);
stage=new StageNormal(stageData);
}
yield return null;
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eEliteDungeon:{
var stageData=EodGameDatascriptManager.Get.EliteStageTable.GetData(m_TypeCode);
stage=new StageStoryElite(stageData);
}
yield return null;
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eTranscendence:{
var stageData=EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(m_TypeCode);
if(EodSceneManager.Get.NetworkGameMode==ENetworkGameMode.eMulty_Transcendence){
// Multiplayer transcendence passes the party's scene index; solo play passes -1.
stage=new StageTranscendence(stageData,EodPartyClientManager.Get.TranscendenceSceneIndex);
}
else{
stage=new StageTranscendence(stageData,-1);
}
}
yield return null;
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eWeeklyRaid:{
var stageData=EodGameDatascriptManager.Get.WeeklyStageTable.GetData(m_TypeCode);
stage=new StageWeekly(stageData);
}
yield return null;
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eRift:{
var stageData=EodGameDatascriptManager.Get.RiftStageTable.GetData(m_TypeCode);
stage=new StageRift(stageData);
}
yield return null;
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eGuardianRaid:{
var stageData=EodGameDatascriptManager.Get.GuardianRaidTable.GetData(m_TypeCode);
stage=new StageGuardianRaid(stageData);
}
yield return null;
break;
// Guild modes break without yielding, unlike the other cases, so they do not wait an extra frame
// here.
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eGuild:
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eGuildWarEnemyTest:{
var stageData=EodGameDatascriptManager.Get.TownTable.GetData(m_TypeCode);
stage=new StageGuildwar(stageData);
}
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eArena:{
var stageData=EodGameDatascriptManager.Get.TownTable.GetData(m_TypeCode);
stage=new StageArena(stageData);
}
yield return null;
break;
case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eOccupation:{
var stageData=EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType(((int)(EodDataManager.Get.m_eOccupationWarMode)));
stage=new StageOccupation(stageData);
}
yield return null;
break;
}
// One frame passes after moving to the first area and another after StartLoad.
stage.First();yield return null;
StartLoad();yield return null;
}
protected void LoadNextStageArea() {if((stage.Next()==null)){
return;
}
}
protected IEnumerator LoadMap() {
// Entities from the previous area are cleared before the new map is loaded.
EodEntityManager.Get.Clear();

// The map is chosen from the current area's mapCode array by TriggerCountIndex.
int nMapCode=stage.Current.StageAreaData.mapCode[stage.Current.TriggerCountIndex];
var mapData=EodGameDatascriptManager.Get.MapTable.GetData(nMapCode);
if((mapData==null)){
yield break;
}
AssetBundle assetData=null;
// A bundle is loaded only when the map scene is not already inserted and data is not loaded from
// local resources. For fileName "X" the path is "GameData/Map/X/X".
if(EodGameManager.Get.IsMapSceneInsert==false&&EodGameManager.Get.DataDownLoadType!=eDataDownLoadType.LocalResourceLoad){
string strMapDataPath=string.Format("{0}{1}/{2}","GameData/Map/",mapData.fileName,mapData.fileName);
string strMapFullPath=EodBundleDownloadManager.Get.GetBundleFileSavePath(strMapDataPath);
assetData=EodBundleDownloadManager.Get.Load_AssetBundle(strMapFullPath);
}
AsyncOperation asyc=UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(mapData.fileName);
// Checks once per fixed update until the scene has finished loading.
while ((asyc.isDone==false)){
yield return new WaitForFixedUpdate();
}
// Unload(false) releases the bundle but keeps the objects already loaded from it.
if((assetData!=null)){
assetData.Unload(false);
}
var mapRoot=GameObject.Find("Map");
// If the scene has no "Map" object or it lacks EodMap, the coroutine ends without resetting the
// clear state or setting StageDataLoaded.
if((mapRoot==null)){
yield break;
}
this.map=mapRoot.GetComponent<EodMap>();
if((this.map==null)){
yield break;
}
this.map.MapData=mapData;
this.map.TriggerData=this.stage.Current.TriggerData;
this.map.LoadStageAreaContent();
EodCamera.Get.SetBloomIntensity(false,this.map._BloomIntensity,this.map._BloomThreshold);
// Clear state returns to eNone for the new area, and the data manager is told the stage data is
// ready.
this.eStageClearState=eStageClearState.eNone;EodDataManager.Get.StageDataLoaded=true;yield return null;
}
/// <summary>
/// These wrappers run the map's loaders as coroutines on this scene so callers can yield until they
/// finish.
/// </summary>
protected IEnumerator LoadMonsters() {yield return StartCoroutine(this.map.LoadMonsters());}
protected IEnumerator LoadPlayers() {yield return StartCoroutine(this.map.LoadPlayers());}
protected IEnumerator LoadGuardianRaidPlayers() {yield return StartCoroutine(this.map.LoadGuardianRaidPlayers());}
/// <summary>
/// Runs from OnDestroy before the base teardown; destroys the map's GameObject and drops the
/// reference so later calls see no map.
/// </summary>
void ReleaseCurrentMap() {
if((this.map!=null)){
Destroy(this.map.gameObject);
this.map=null;
}
}
}

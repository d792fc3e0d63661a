/*
 * Keeps the timed and permanent option effects on one entity, keyed by a running creation index,
 * and answers sum and presence queries over them by option type. Add and set methods reuse an
 * existing matching entry under its index or create one with the next index; table-driven groups
 * can block an option from applying or flag other options for removal first. Removal is two-phase:
 * RemoveEtcOption and the groups only set Remove, and Update_End later deletes flagged entries and
 * resets model visuals. Init must run before any other call because it creates the dictionary.
 */
using UnityEngine;
using PelveBex;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.Data {

    public class COptionManager
    {

        /// <summary>
        /// Next key for a new entry; starts at 1 and only grows, so deleted keys are never reused.
        /// </summary>
        private int _CreateIndex = 1;

        private EodEntity _OwnerEntity;
        public EodEntity OwnerEntity { get { return _OwnerEntity; } }

        /// <summary>
        /// Keyed by each entry's MakeIndex, so writing an entry back under its own index replaces
        /// it instead of duplicating it.
        /// </summary>
        Dictionary<int, COptionEntity> dic_OptionEntitys;


        #region DataStream


        #region public ..

        public COptionManager()
        {
            
        }
        /// <summary>
        /// Calling this again keeps the existing entries and only replaces the owner.
        /// </summary>
        public void Init(EodEntity pEntity)
        {
            if (dic_OptionEntitys == null)
                dic_OptionEntitys = new Dictionary<int, COptionEntity>();

            _OwnerEntity = pEntity;

        }

        /// <summary>
        /// Sums Value over every entry of this option type, including entries flagged Remove that
        /// Update_End has not deleted yet; with no entries the result is 0.
        /// </summary>
        public float GetOptionValue(EOptionBase optionEnum)
        {
            List<COptionEntity> vList = GetEnumOption(optionEnum);

            float vValue = 0;
            foreach (COptionEntity data in vList)
            {
                vValue += data.Value;
            }

            return vValue;
        }

        /// <summary>
        /// Only entries whose IsEventOn is set count; their values are summed into fValue, and the
        /// result is true if at least one counted.
        /// </summary>
        public bool IsOptionEventOn(EOptionBase optionEnum, out float fValue, out EodEntity pAttacker)
        {

            fValue = 0.0f;
            pAttacker = null;
            List<COptionEntity> vList = GetEnumOption(optionEnum);

            bool vOnAble = false;
            foreach (COptionEntity data in vList)
            {
                if (data.IsEventOn)
                {
                    fValue = fValue + data.Value;
                    vOnAble = true;
                    // With several matching entries, the attacker from the last non-null one in
                    // enumeration order wins.
                    if (data.Attacker != null)
                        pAttacker = data.Attacker;
                }
            }

            return vOnAble;
        }


        #endregion


        #region  private..

        /// <summary>
        /// Matches entries with attribute code 0 and returns the first in enumeration order, or
        /// null if none match.
        /// </summary>
        COptionEntity GetOnlyOption(EOptionBase optionEnum)
        {
            COptionEntity resultEntity = null;

            IEnumerable<COptionEntity> vEntity = dic_OptionEntitys.Values
                                                          .Where(data =>data.OptionEnum == optionEnum
                                                          && data.AttributeCode == 0);
            List<COptionEntity> vList = vEntity.ToList();
            if (vList.Count <= 0)
                return null;

            resultEntity = vList[0];

            return resultEntity;

        }

        /// <summary>
        /// Returns a new list, so callers can change entries or the dictionary while looping over
        /// it.
        /// </summary>
        List<COptionEntity> GetEnumOption(EOptionBase optionEnum)
        {
            IEnumerable<COptionEntity> vEntity = dic_OptionEntitys.Values
                                                          .Where(data => data.OptionEnum == optionEnum);

            List<COptionEntity> vList = vEntity.ToList();

            return vList;


        }

        /// <summary>
        /// True when any entry of this type exists, whatever its Remove flag.
        /// </summary>
        public bool IsEnumOption(EOptionBase optionEnum)
        {
            bool vOptionApply = false;
            List<COptionEntity> vList = GetEnumOption(optionEnum);
            if (vList.Count > 0)
                vOptionApply = true;



            return vOptionApply;
        }
        /// <summary>
        /// Looks up the immune group; if any option type listed in it is already present, the new
        /// option is blocked. A missing group returns false, so nothing is blocked.
        /// </summary>
        bool IsIgnoreOtpGroup(long ignoreOptGroupCode)
        {
            bool bApply = false;
            List<ImmuneOptionGroup.Unit> vListData = EodGameDatascriptManager.Get.ImmuneOptionGroupTable.GetListData(ignoreOptGroupCode);
            if (vListData == null)
                return bApply;

            foreach (ImmuneOptionGroup.Unit outData in vListData)
            {
                if (IsEnumOption((EOptionBase)outData.optionDivision) == true)
                {
                    bApply = true;
                    break;
                }
            }

            return bApply;
        }
        /// <summary>
        /// Same check as IsIgnoreOtpGroup, but against the guardian stone immune table.
        /// </summary>
        bool IsGuardinalStoneIgnoreOtpGroup(long ignoreOptGroupCode)
        {
            bool bApply = false;
            List<GuardianStoneImmuneOptGroup.Unit> vListData = EodGameDatascriptManager.Get.GuardianStoneImmuneOptGroupTable.GetListData(ignoreOptGroupCode);
            if (vListData == null)
                return bApply;

            foreach (GuardianStoneImmuneOptGroup.Unit outData in vListData)
            {
                if (IsEnumOption((EOptionBase)outData.optionDivision) == true)
                {
                    bApply = true;
                    break;
                }
            }

            return bApply;
        }

        /// <summary>
        /// Flags every option type listed in the group through RemoveEtcOption's default path, so
        /// only each type's attribute-code-1 entry is flagged; nothing is deleted until Update_End.
        /// </summary>
        void RemoveOptionAttributeProcess(long removeOptGroupCode)
        {
            List<RemoveOptionGroup.Unit> vListData = EodGameDatascriptManager.Get.RemoveOptionGroupTable.GetListData(removeOptGroupCode);
            if (vListData == null)
                return;

            foreach (RemoveOptionGroup.Unit outData in vListData)
            {
                RemoveEtcOption((EOptionBase)outData.optionDivision);
            }

        }
        void GuardianStoneRemoveOptionGroup(long removeOptGroupCode)
        {
            List<GuardianStoneRemoveOptionGroup.Unit> vListData = EodGameDatascriptManager.Get.GuardianStoneRemoveOptionGroupTable.GetListData(removeOptGroupCode);
            if (vListData == null)
                return;

            foreach (GuardianStoneRemoveOptionGroup.Unit outData in vListData)
            {
                RemoveEtcOption((EOptionBase)outData.optionDivision);
            }

        }




        /// <summary>
        /// Finds the entry for one attribute code and option type pair; this pair is the identity
        /// used to decide whether to update or create.
        /// </summary>
        COptionEntity GetAttributeOptionCode(long optionAttributeCode, EOptionBase optionCode)
        {

            IEnumerable<COptionEntity> vEntity = dic_OptionEntitys.Values
                                                         .Where(data => data.AttributeCode == optionAttributeCode
                                                         && data.OptionEnum == optionCode);
            List<COptionEntity> vList = vEntity.ToList();
            COptionEntity resultEntity = null;

            if (vList.Count > 0)
                resultEntity = vList[0];

            return resultEntity;
        }
        /// <summary>
        /// True if any entry of any type carries this attribute code.
        /// </summary>
        bool IsAttributeOption(long optionAttributeCode)
        {

            bool bIsApply = false;

            IEnumerable<COptionEntity> vEntity = dic_OptionEntitys.Values
                                                         .Where(data => data.AttributeCode == optionAttributeCode);
            List<COptionEntity> vList = vEntity.ToList();

            if (vList.Count > 0)
                bIsApply = true;

            return bIsApply;

        }

        /// <summary>
        /// Snapshot list, so Update_Start does not loop over the live dictionary.
        /// </summary>
        List<COptionEntity> GetUseUpdateOption()
        {
            IEnumerable<COptionEntity> vEntity = dic_OptionEntitys.Values
                                                          .Where(data =>
                                                          {
                                                              bool vB = true;
                                                              return data.UseUpdate == vB;
                                                          });

            List<COptionEntity> vList = vEntity.ToList();
            return vList;
        }
        /// <summary>
        /// The list must be a copy: IsRemoveOption deletes from the dictionary while looping over
        /// it, and looping over the live Values would throw.
        /// </summary>
        List<COptionEntity> GetRemoveOption()
        {
            IEnumerable<COptionEntity> vEntity = dic_OptionEntitys.Values
                                                         .Where(data =>
                                                         {
                                                             bool vB = true;
                                                             return data.Remove == vB;
                                                         });

            List<COptionEntity> vList = vEntity.ToList();
            return vList;
        }
        /// <summary>
        /// Counts only entries still live: ticking (UseUpdate) and not flagged Remove. A flagged
        /// entry that is being deleted is therefore ignored.
        /// </summary>
        bool IsRemainAliveTime(EOptionBase option)
        {
            bool vBool = false;

            IEnumerable<COptionEntity> vEntity = dic_OptionEntitys.Values
                                                         .Where(data => !data.Remove && data.UseUpdate
                                                                && data.OptionEnum == option);

            List<COptionEntity> vList = vEntity.ToList();
            if (vList.Count > 0)
                vBool = true;


            return vBool;
        }

        float GetRangeValue(float nMin, float nMax)
        {
            return RandomGenerator.Range(nMin, nMax);
        }




        /// <summary>
        /// Accumulates into the single attribute-code-0 entry of this type: two calls with 5 and 3
        /// leave Value 8. The entry is marked not ticking.
        /// </summary>
        public void AddItemOptionEntity(EOptionBase optionEnum, float fAbilityValue)
        {
            COptionEntity optEntity = null;

            optEntity = GetOnlyOption(optionEnum);

            int nIndex = 0;
            if (optEntity == null)
            {
                optEntity = new COptionEntity();
                optEntity.Value = 0.0f;
                nIndex = _CreateIndex++;
            }
            else
            {
                nIndex = optEntity.MakeIndex;
            }

            optEntity.OptionEnum = optionEnum;
            optEntity.UseUpdate = false;
            optEntity.Value += fAbilityValue;
            optEntity.MakeIndex = nIndex;

            dic_OptionEntitys[nIndex] = optEntity;

        }

        /// <summary>
        /// Unlike AddItemOptionEntity this overwrites: calls with 5 then 3 leave Value 3.
        /// </summary>
        public void SetOnlyOptionEntity(EOptionBase optionEnum, float fAbilityValue)
        {

            COptionEntity optEntity = null;

            optEntity = GetOnlyOption(optionEnum);

            int nIndex = 0;
            if (optEntity == null)
            {
                optEntity = new COptionEntity();
                nIndex = _CreateIndex++;
            }
            else
            {
                nIndex = optEntity.MakeIndex;
            }

            optEntity.OptionEnum = optionEnum;
            optEntity.Value = fAbilityValue;
            optEntity.MakeIndex = nIndex;
            optEntity.UseUpdate = false;

            dic_OptionEntitys[nIndex] = optEntity;

        }

        /// <summary>
        /// Without IsAll only the attribute-code-1 entry (the one SetEctOption writes) is flagged;
        /// with IsAll every entry of the type is. Entries stay in place until Update_End.
        /// </summary>
        public void RemoveEtcOption(EOptionBase optionEnum, bool IsAll=false)
        {

            COptionEntity optEntity = null;
            if (IsAll == false)
            {
                optEntity = GetAttributeOptionCode(1, optionEnum);

                if (optEntity != null)
                {
                    optEntity.Remove = true;
                }
            }
            else
            {
                List<COptionEntity> vList = GetEnumOption(optionEnum);

                foreach (COptionEntity vEntity in vList)
                {
                    vEntity.Remove = true; ;
                }

            }


        }

        //지오스톤 같은것.. 
        public bool SetEctOption(GuardianStone pTable, EOptionBase optionEnum,
                                  float fAbilitValue, float fDuration, bool bBase, bool bUpdateUse = true, int nTickCount = 0, EodEntity pAttacker = null)
        {

	       // Applies a guardian stone option through the attribute-code-1 slot. Returns false only
	       // when an immune group blocks it, and then nothing is changed.
	       bool bEnable = false;
	
	        if (pTable != null)
	        {
		        // bBase picks which pair of table fields is used: the base ignore and remove
		        // groups, or the precondition ones.
		        if (bBase == true)
		        {
                    // A group code of 0 skips the immune check.
                    if (pTable.baseIgnoreOptionGroup != 0)
                    {
                        if(IsGuardinalStoneIgnoreOtpGroup(pTable.baseIgnoreOptionGroup) == true )
                        {
                            return false;
                        }
                    }
                    GuardianStoneRemoveOptionGroup(pTable.baseRemoveOptionGroup);
		        }
		        else
		         {

                    if (pTable.preconIgnoreOptionGroup != 0)
                    {
                        if (IsGuardinalStoneIgnoreOtpGroup(pTable.preconIgnoreOptionGroup) == true) 
                        {
                            return false;
                        }
                    }
                    GuardianStoneRemoveOptionGroup(pTable.preconRemoveOptionGroup);
                }

	        }


            COptionEntity optEntity = null;

            int nIndex = 0;


            // Every option set here shares attribute code 1, so a repeat call for the same type
            // refreshes the same entry.
            optEntity = GetAttributeOptionCode(1, optionEnum);

            if (optEntity == null)
            {
                optEntity = new COptionEntity();
                nIndex = _CreateIndex++;

            }
            else
            {
                nIndex = optEntity.MakeIndex;

                // Keeps the longer duration: an existing LifeCheckTime of 5 with a new fDuration
                // of 3 stays 5, while a new 8 replaces it.
                if (fDuration < optEntity.LifeCheckTime)
                {
                    fDuration = optEntity.LifeCheckTime;

                }

            }

	        bEnable = true;
	        // 3.19.. 스테이트 적용시 ..
	        if ( optionEnum == EOptionBase.Poison_State)
	        {

                // The visual is turned on only if the owner has a model component; it is turned
                // off again in IsRemoveOption.
                if (this.OwnerEntity.transform.GetComponent<EodEntityModelComponent>() != null)
                {
                    this.OwnerEntity.transform.GetComponent<EodEntityModelComponent>().SetPoisonState(true);
                }
            }
            // A null attacker leaves any attacker stored earlier on a reused entry.
            if (pAttacker != null)
                optEntity.Attacker = pAttacker;

            optEntity.SetOptionInfo(nIndex, optionEnum, 1, fAbilitValue, fDuration, nTickCount, bUpdateUse);

            dic_OptionEntitys[nIndex] = optEntity;

	        return bEnable;
	
        }

        void AddAttributeOptionEntity(OptionAttribute pOptAtt, EodEntity optTargetEntity, EodEntity otpMakerEntity)
        {
            // apply_rate..   1 ~ 100                
            int nRand = UnityEngine.Random.Range(0, 100);
            // Random.Range(0, 100) yields 0 to 99, so the option applies when nRand is at most
            // rate minus 1: a rate of 30 applies for 30 of the 100 outcomes, 100 always applies
            // and 0 never does.
            if (pOptAtt.optionApplyRate - 1 < nRand)
                return;//적용 받지 않음..


            COptionEntity optEntity = null;

            //옵션 어떠한.. 속성이 있어야...추가.. 적용받을수 있음. ..
            if (pOptAtt.optionCondition != 0)
            {
           
                // The condition is an attribute code; some entry with that code must already
                // exist.
                if (IsAttributeOption(pOptAtt.optionCondition) == false)
                    return;
            }


            if ( pOptAtt.optionOverlab != 0 )
            {
                bool bOptionOverlab = IsEnumOption((EOptionBase)pOptAtt.optionOverlab);
                //이미...적용되고 있으므로.... 이옵션을 
                //받지 앖음..
                if (bOptionOverlab)
                    return;
            }

            if ( pOptAtt.ignoreOptionGroup != 0 )
            {
                if (IsIgnoreOtpGroup(pOptAtt.ignoreOptionGroup) == true)
                    return;
            }

            // Listed options are flagged before the new entry is written, so the new entry is not
            // among those flagged here.
            if (pOptAtt.removeOptionGroup != 0)
                RemoveOptionAttributeProcess(pOptAtt.removeOptionGroup);

   
            int nIndex = 0;
            // Updates the entry for this attribute code and type in place, keeping its index, or
            // creates a new one.
            optEntity = GetAttributeOptionCode(pOptAtt.optionAttributeId, 
                            (EOptionBase) pOptAtt.optionDivision);

            if (optEntity != null)
            {
                nIndex = optEntity.MakeIndex;
            }
            else
            {
                optEntity = new COptionEntity();
                nIndex = _CreateIndex++;
            }


            // The value is drawn at random between the table's minimum and maximum on every apply,
            // so reapplying replaces the earlier value instead of adding to it.
            optEntity.SetOptionInfo(nIndex,
                            (EOptionBase)pOptAtt.optionDivision,
                            pOptAtt.optionAttributeId,
                            GetRangeValue(pOptAtt.optionValueMin, pOptAtt.optionValueMax),
                            pOptAtt.optTimer,
                            pOptAtt.appplyHitTimes,
                            true);

            // Provoke and fear also record the maker's entity key on the target so the target
            // knows whom it reacts to.
            if(pOptAtt.optionDivision == (int)EOptionBase.Prvk_Factor )
            {
                optTargetEntity.OjectProvokeKey = otpMakerEntity._EntityKey;
            }
            else if (pOptAtt.optionDivision == (int)EOptionBase.Fear_Factor)
            {
                optTargetEntity.ObjectFearKey = otpMakerEntity._EntityKey;
            }
          

            dic_OptionEntitys[nIndex] = optEntity;

        }


        public void AddOptionGroupEntity(long OptionGroupID, EOptionTarget eTarget,
                      EodEntity ownerEntity,
                      EodEntity makerEntity)
        {

            // An unknown group id returns without changes.
            List<OptionGroup.Unit> vList = EodGameDatascriptManager.Get.OptionGroupTable.GetOptGroupList(OptionGroupID);
            if (vList == null)
            {
                return;
            }
        
            foreach ( OptionGroup.Unit vUnit in vList )
            {
              

                // Only rows whose target group matches eTarget are applied; the others are for
                // other targets of the same group.
                if (eTarget == (EOptionTarget)vUnit.optionTargetGroup )
                {
                    OptionAttributeTable optAttTbl = EodGameDatascriptManager.Get.OptionAttributeTable;
                    OptionAttribute optAtt = optAttTbl.GetData(vUnit.optionAttributeId);
                    if (optAtt != null)
                    {
                        AddAttributeOptionEntity(optAtt, ownerEntity, makerEntity);


                        // Runs after every row with a valid attribute, even when the apply-rate
                        // roll or a condition left the options unchanged.
                        ownerEntity.GetCombateAblility().RefreshUpdate();

                    }

                }
            }

        }



        #endregion


        #region  Update & Remove
        /// <summary>
        /// Ticks entries that have UseUpdate set; item and set-only entries are excluded because
        /// those setters clear the flag.
        /// </summary>
        public void Update_Start()
        {
            List<COptionEntity> vList = GetUseUpdateOption();
            if (vList.Count == 0)
                return;

            foreach (COptionEntity vEntity in vList)
            {
                vEntity.Update();
            }
        }
        /// <summary>
        /// Returns true when at least one flagged entry was deleted this call.
        /// </summary>
        public bool Update_End()
        {
            return IsRemoveOption();
        }
        /// <summary>
        /// Deletes each flagged entry and undoes its visual side effects; returns whether anything
        /// was flagged.
        /// </summary>
        bool IsRemoveOption()
        {
            bool bRemove = false;
            List<COptionEntity> vList = GetRemoveOption();

            if (vList.Count > 0)
                bRemove = true;


            // 애니메이션과 같은.. Alive에 영향을 받는.. 그런애들은.. 특별처리..를 한다.. 
        
            foreach (COptionEntity vEntity in vList)
            {
                // 3,19 삭제 예약..
                if (vEntity.OptionEnum == EOptionBase.Stealth_State)
                {
                    // Stealth and invincibility share the dark visual, so it is cleared only when
                    // the other state is not still live.
                    if (IsRemainAliveTime(EOptionBase.Invincible_State) == false)
                    {
                        if (this.OwnerEntity.transform.GetComponent<EodEntityModelComponent>() != null)
                        {
                            this.OwnerEntity.transform.GetComponent<EodEntityModelComponent>().SetDarkState(0);
                        }
                    }
                }
                if (vEntity.OptionEnum == EOptionBase.Invincible_State)
                {
                    if (IsRemainAliveTime(EOptionBase.Stealth_State) == false)
                    {
                        if (this.OwnerEntity.transform.GetComponent<EodEntityModelComponent>() != null)
                        {
                            this.OwnerEntity.transform.GetComponent<EodEntityModelComponent>().SetDarkState(0);
                        }
                    }


                }
                if (vEntity.OptionEnum == EOptionBase.Poison_State)
                {

                    // The entry being deleted is flagged and so not counted; another live poison
                    // entry keeps the poison visual on.
                    if (IsRemainAliveTime(EOptionBase.Poison_State) == false)
                    {
                        if (this.OwnerEntity.transform.GetComponent<EodEntityModelComponent>() != null)
                        {
                            this.OwnerEntity.transform.GetComponent<EodEntityModelComponent>().SetPoisonState(false);
                        }
                    }
                }
                // Movement speed is derived from options, so combat values are refreshed when its
                // entry goes away.
                if (vEntity.OptionEnum == EOptionBase.MvSpd_Factor)
                {
                    OwnerEntity.GetCombateAblility().RefreshUpdate();
                }




                // Deleting by MakeIndex works because every entry is stored under its own
                // MakeIndex.
                dic_OptionEntitys.Remove(vEntity.MakeIndex);
            }

            return bRemove;
        }

        #endregion


        #endregion




    }

}

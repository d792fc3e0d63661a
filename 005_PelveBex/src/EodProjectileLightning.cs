using PelveBex.EvilOfDarkness.Client;
using System.Collections;
using UnityEngine;

/// <summary>
/// Hits the nearest enemy and then jumps to enemies near it, one hop every nextDelay seconds.
/// </summary>
public sealed class EodProjectileLightning : EodProjectile 
{
    private bool finished;
    public float nextDelay = 0.2f;//각 단계별 기다리는 시간 
    public float radius = 3f;//얼마나 타겟에서 떨어진 agent를 검출할것인가에 대한 정보
 
    public EodProjectileLightning()
	{
	}
 
	public override void Activate()
	{
		 Initialize();
         _SpecialOptionUse = eAbilityOption.LightningJumping; 

		 base.gameObject.SetActive(true);
		 StartCoroutine(Process());
	}

    protected override void LateUpdate()
    {
        // The release is done in LateUpdate and not inside the coroutine, so it happens after the
        // coroutine has finished its step.
        if (finished == true)
        {
            this.Release();
        }
    }
	private IEnumerator Process()
	{
		finished = false;

		//타겟 리스트를 일단 가져온다 
		var rangeList = EodEntityManager.Get.GetSortedEnemiesInRange(this, false);
		if (rangeList.Count == 0){
			finished = true;
			yield break;
		}

		EodEntity nearEnemy = rangeList.Values[0];

		var targets = EodEntityManager.Get.GetEnemiesAroundEnemyByDistance(nearEnemy, radius);

		//가장 가까운 적을 넣어준다.
		targets.Add(0, nearEnemy);

		//시작점 생성 / 소켓이 지정되어 있으면 Owner의 소켓을, 아니면 Owner의 transform을 사용한다.
		Transform startTransform = GetStartTransform();

		foreach (var target in targets.Values)
		{
			//히트된 수만큼 체크
			collisionCount += 1;

			//적에게 프로젝틀이 히트한 경우 호출된다. 
			target.OnCollideProjectile(this);

			//데미지는 주체가되는 Entity (변신한 플레이어, 변신한 몬스터 등)이 체크
			owner.OnHit(target);

			//HP Socket이 있으면 거기, 없으면 그냥 기본 transform
			Transform targetTransform = GetHitTransform(target);

			//주체가 되는 Entity
			EodEntity mySelfEntity = owner;

			//이펙트
			CreateLightningEffect(mySelfEntity, startTransform, targetTransform);

			//더이상 판정할 것이 없는지
			CheckHitProjectile(target);

			// The chain stops as soon as the projectile has no hits left, even if targets remain.
			if (IsOutOfPower)
			{
				finished = true;
				yield break;
			}

			//다음 타겟이 선정된 것 처럼, startTransform을 타겟에 넣어준다.
			startTransform = targetTransform;

			//딜레이를 넣어준다.
			yield return new UnityEngine.WaitForSeconds(nextDelay);
		}

		//공격 종료
		finished = true;
	}

	private Transform GetStartTransform()
	{
		if (string.IsNullOrEmpty(m_strSocket) == false)
			return Owner.GetSocketTransform(m_strSocket);

		return Owner.transform;
	}

	//대상의 transform을 가져옴
	private Transform GetHitTransform(EodEntity target)
	{
		var anchor = target.GetSocketTransform("HitPoint");
		if (anchor != null)
			return anchor;
                	
		return target.transform;
	}
    
    //이펙트 생성하는 코드
    private void CreateLightningEffect(EodEntity mySelfEntity, UnityEngine.Transform startTrans, UnityEngine.Transform target){
		var effect = EodEffectManager.Get.GenerateEffect(data.bodyEffect) as EodEffectLightning;
		if (effect == null) return;

		effect.OwnerEntity = mySelfEntity;
		effect.Owners = startTrans;

		// A duration of 0 is used here, so the manager's own timing is not applied to this bolt.
		effect.EffectDuration = 0f; 
		effect.Initialize(true);
		effect.transform.position = startTrans.position;
		effect.Show(target);
	}

}

/*
 * Entity message kinds, numbered from 0 upward in declaration order, plus markers for the range.
 */
namespace PelveBex.EvilOfDarkness.Client.Entity
{
	public enum eType
	{
		OnDataLoaded,
		OnModelLoaded,
		ActivateEntity,
		PerformanceLog,
		OnUpdateMeasuringStatus,
		DoBaseAttack,
		DoAttack,
		OnSkillUsed,
		GetEquipSkills,
		FindUsableSkill,
		FindUsableDashSkill,
		FindUsableBaseSkill,
		GetUsableSkill,
		MoveForward,
		MoveDirection,
		NormalMove,
        RotateDirection,
        RotateToNearestTarget,

		UpdateMoveForward,
		UpdateJoysticSkillMove,
		UpdateTeleport,
		UpdatePushMove,
		OnHit,
		OnCollideProjectile,
		OnDamaged,
		IsReachableDestination,
		GetSocketTransform,
		OnGameStarted,
		UseAI,
		UseCameraEnterAI,
		InputChanged,
		ShakeCamera,
		DoSetupInventory,
		EquipItems,
		ContentsGo,
		ContentsUIReset,

		/// <summary>
		/// Length is 35 - 0 + 1 = 36. A member added after ContentsUIReset falls outside
		/// First..Last unless Last moves with it.
		/// </summary>
		Invalid = -1,
		First = OnDataLoaded,
		Last = ContentsUIReset,
		Length = Last - First + 1,
	}
}

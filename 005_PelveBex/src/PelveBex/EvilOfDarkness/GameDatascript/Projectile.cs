/*
 * Holds one projectile definition: shape sizes, spawn and random offsets, movement, lifetime,
 * pierce count, splash values and the names of effects, sockets and sounds. Numeric fields follow
 * the pattern of the other data classes, a plain field plus a DataPacking.Packing copy that
 * DataPacking.IsHacking checks on each read, while strings, bools and TableEnum values are stored
 * plainly with no check. The members at the end read through the checked getters, so IsOutOfPower,
 * CreatedOffset and RandomOffset run the check for every field they use.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[global::System.Serializable]
	public sealed class Projectile
	{
		/// <summary>
		/// Equals the 38 stored properties; NoLimit, IsOutOfPower, CreatedOffset, RandomOffset and
		/// HasSocket are not counted.
		/// </summary>
		public const int MemberCount = 38;

		/// <summary>
		/// The pierceCount value that means no limit; IsOutOfPower compares against the literal -1,
		/// which is the same value.
		/// </summary>
		public const int NoLimit = -1;

		/// <summary>
		/// keyName, resource and hitEffect are plain strings with no second copy; null is stored
		/// and returned as given.
		/// </summary>
		private string keyName_Original;

		private string resource_Original;

		private string hitEffect_Original;

		/// <summary>
		/// Enum fields such as shapeType have only a plain field, so reads of them never call
		/// IsHacking.
		/// </summary>
		private TableEnum.eShapeType shapeType_Original;

		/// <summary>
		/// First packed pair here; every float pair in this class stores the Packing result as a
		/// float.
		/// </summary>
		private float shapeSize_Original;

		private float shapeSize_Packing;

		private float sphereAngle_Original;

		private float sphereAngle_Packing;

		private float lineWidth_Original;

		private float lineWidth_Packing;

		private float lineLength_Original;

		private float lineLength_Packing;

		private float createdOffsetX_Original;

		private float createdOffsetX_Packing;

		private float createdOffsetY_Original;

		private float createdOffsetY_Packing;

		private float createdOffsetZ_Original;

		private float createdOffsetZ_Packing;

		private TableEnum.eAffectMoveType affectMoveType_Original;

		private float affectMoveDuration1_Original;

		private float affectMoveDuration1_Packing;

		private float affectMoveSpeed1_Original;

		private float affectMoveSpeed1_Packing;

		private float affectMoveDuration2_Original;

		private float affectMoveDuration2_Packing;

		private float affectMoveSpeed2_Original;

		private float affectMoveSpeed2_Packing;

		private TableEnum.eMoveType moveType_Original;

		private float lifeTimeMoveLength_Original;

		private float lifeTimeMoveLength_Packing;

		private float lifeTime_Original;

		private float lifeTime_Packing;

		private float checkDelay_Original;

		private float checkDelay_Packing;

		/// <summary>
		/// pierceCount and projectileOptionDivision are the only int pairs; all other packed pairs
		/// in this class are float.
		/// </summary>
		private int pierceCount_Original;

		private int pierceCount_Packing;

		private TableEnum.eHitType hitType_Original;

		private bool isContinuous_Original;

		private TableEnum.eSpawnType spawnType_Original;

		private float randomOffsetX_Original;

		private float randomOffsetX_Packing;

		private float randomOffsetY_Original;

		private float randomOffsetY_Packing;

		private float randomOffsetZ_Original;

		private float randomOffsetZ_Packing;

		private bool hasSplashDamage_Original;

		private float splashDamageRatio_Original;

		private float splashDamageRatio_Packing;

		private float splashRange_Original;

		private float splashRange_Packing;

		private string bodyEffect_Original;

		private string splashHitEffect_Original;

		private string hitProjectile_Original;

		private string socket_Original;

		private string hitedShake_Original;

		private string hitSound_Original;

		private string hitTargetAttatchHeadEffect_Original;

		private int projectileOptionDivision_Original;

		private int projectileOptionDivision_Packing;

		public string keyName
		{
			get
			{
				return this.keyName_Original;
			}
			set
			{
				this.keyName_Original = value;
			}
		}

		public string resource
		{
			get
			{
				return this.resource_Original;
			}
			set
			{
				this.resource_Original = value;
			}
		}

		public string hitEffect
		{
			get
			{
				return this.hitEffect_Original;
			}
			set
			{
				this.hitEffect_Original = value;
			}
		}

		public TableEnum.eShapeType shapeType
		{
			get
			{
				return this.shapeType_Original;
			}
			set
			{
				this.shapeType_Original = value;
			}
		}

		public float shapeSize
		{
			get
			{
				// shapeSize, sphereAngle, lineWidth and lineLength are all kept whatever shapeType
				// is; nothing here ties which of them apply to which shape.
				if (global::DataPacking.IsHacking(this.shapeSize_Original, this.shapeSize_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.shapeSize_Original;
			}
			set
			{
				this.shapeSize_Original = value;
				this.shapeSize_Packing = global::DataPacking.Packing(this.shapeSize_Original);
			}
		}

		public float sphereAngle
		{
			get
			{
				if (global::DataPacking.IsHacking(this.sphereAngle_Original, this.sphereAngle_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.sphereAngle_Original;
			}
			set
			{
				this.sphereAngle_Original = value;
				this.sphereAngle_Packing = global::DataPacking.Packing(this.sphereAngle_Original);
			}
		}

		public float lineWidth
		{
			get
			{
				if (global::DataPacking.IsHacking(this.lineWidth_Original, this.lineWidth_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.lineWidth_Original;
			}
			set
			{
				this.lineWidth_Original = value;
				this.lineWidth_Packing = global::DataPacking.Packing(this.lineWidth_Original);
			}
		}

		public float lineLength
		{
			get
			{
				if (global::DataPacking.IsHacking(this.lineLength_Original, this.lineLength_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.lineLength_Original;
			}
			set
			{
				this.lineLength_Original = value;
				this.lineLength_Packing = global::DataPacking.Packing(this.lineLength_Original);
			}
		}

		public float createdOffsetX
		{
			get
			{
				// Each offset axis is checked on its own; CreatedOffset reads all three and so
				// runs three checks.
				if (global::DataPacking.IsHacking(this.createdOffsetX_Original, this.createdOffsetX_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.createdOffsetX_Original;
			}
			set
			{
				this.createdOffsetX_Original = value;
				this.createdOffsetX_Packing = global::DataPacking.Packing(this.createdOffsetX_Original);
			}
		}

		public float createdOffsetY
		{
			get
			{
				if (global::DataPacking.IsHacking(this.createdOffsetY_Original, this.createdOffsetY_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.createdOffsetY_Original;
			}
			set
			{
				this.createdOffsetY_Original = value;
				this.createdOffsetY_Packing = global::DataPacking.Packing(this.createdOffsetY_Original);
			}
		}

		public float createdOffsetZ
		{
			get
			{
				if (global::DataPacking.IsHacking(this.createdOffsetZ_Original, this.createdOffsetZ_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.createdOffsetZ_Original;
			}
			set
			{
				this.createdOffsetZ_Original = value;
				this.createdOffsetZ_Packing = global::DataPacking.Packing(this.createdOffsetZ_Original);
			}
		}

		public TableEnum.eAffectMoveType affectMoveType
		{
			get
			{
				return this.affectMoveType_Original;
			}
			set
			{
				this.affectMoveType_Original = value;
			}
		}

		public float affectMoveDuration1
		{
			get
			{
				// The two duration and speed pairs are separate properties; nothing in this class
				// orders them or relates them to affectMoveType.
				if (global::DataPacking.IsHacking(this.affectMoveDuration1_Original, this.affectMoveDuration1_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.affectMoveDuration1_Original;
			}
			set
			{
				this.affectMoveDuration1_Original = value;
				this.affectMoveDuration1_Packing = global::DataPacking.Packing(this.affectMoveDuration1_Original);
			}
		}

		public float affectMoveSpeed1
		{
			get
			{
				if (global::DataPacking.IsHacking(this.affectMoveSpeed1_Original, this.affectMoveSpeed1_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.affectMoveSpeed1_Original;
			}
			set
			{
				this.affectMoveSpeed1_Original = value;
				this.affectMoveSpeed1_Packing = global::DataPacking.Packing(this.affectMoveSpeed1_Original);
			}
		}

		public float affectMoveDuration2
		{
			get
			{
				if (global::DataPacking.IsHacking(this.affectMoveDuration2_Original, this.affectMoveDuration2_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.affectMoveDuration2_Original;
			}
			set
			{
				this.affectMoveDuration2_Original = value;
				this.affectMoveDuration2_Packing = global::DataPacking.Packing(this.affectMoveDuration2_Original);
			}
		}

		public float affectMoveSpeed2
		{
			get
			{
				if (global::DataPacking.IsHacking(this.affectMoveSpeed2_Original, this.affectMoveSpeed2_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.affectMoveSpeed2_Original;
			}
			set
			{
				this.affectMoveSpeed2_Original = value;
				this.affectMoveSpeed2_Packing = global::DataPacking.Packing(this.affectMoveSpeed2_Original);
			}
		}

		public TableEnum.eMoveType moveType
		{
			get
			{
				return this.moveType_Original;
			}
			set
			{
				this.moveType_Original = value;
			}
		}

		public float lifeTimeMoveLength
		{
			get
			{
				if (global::DataPacking.IsHacking(this.lifeTimeMoveLength_Original, this.lifeTimeMoveLength_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.lifeTimeMoveLength_Original;
			}
			set
			{
				this.lifeTimeMoveLength_Original = value;
				this.lifeTimeMoveLength_Packing = global::DataPacking.Packing(this.lifeTimeMoveLength_Original);
			}
		}

		/// <summary>
		/// Any float is stored as given, including zero or negative values; nothing here relates
		/// lifeTime to lifeTimeMoveLength or checkDelay.
		/// </summary>
		public float lifeTime
		{
			get
			{
				if (global::DataPacking.IsHacking(this.lifeTime_Original, this.lifeTime_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.lifeTime_Original;
			}
			set
			{
				this.lifeTime_Original = value;
				this.lifeTime_Packing = global::DataPacking.Packing(this.lifeTime_Original);
			}
		}

		public float checkDelay
		{
			get
			{
				if (global::DataPacking.IsHacking(this.checkDelay_Original, this.checkDelay_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.checkDelay_Original;
			}
			set
			{
				this.checkDelay_Original = value;
				this.checkDelay_Packing = global::DataPacking.Packing(this.checkDelay_Original);
			}
		}

		public int pierceCount
		{
			get
			{
				// Any int is accepted, including NoLimit and other negative numbers; IsOutOfPower
				// defines how they behave.
				if (global::DataPacking.IsHacking(this.pierceCount_Original, this.pierceCount_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.pierceCount_Original;
			}
			set
			{
				this.pierceCount_Original = value;
				this.pierceCount_Packing = global::DataPacking.Packing(this.pierceCount_Original);
			}
		}

		public TableEnum.eHitType hitType
		{
			get
			{
				return this.hitType_Original;
			}
			set
			{
				this.hitType_Original = value;
			}
		}

		/// <summary>
		/// isContinuous and hasSplashDamage are plain bools with no packed copy.
		/// </summary>
		public bool isContinuous
		{
			get
			{
				return this.isContinuous_Original;
			}
			set
			{
				this.isContinuous_Original = value;
			}
		}

		public TableEnum.eSpawnType spawnType
		{
			get
			{
				return this.spawnType_Original;
			}
			set
			{
				this.spawnType_Original = value;
			}
		}

		public float randomOffsetX
		{
			get
			{
				if (global::DataPacking.IsHacking(this.randomOffsetX_Original, this.randomOffsetX_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.randomOffsetX_Original;
			}
			set
			{
				this.randomOffsetX_Original = value;
				this.randomOffsetX_Packing = global::DataPacking.Packing(this.randomOffsetX_Original);
			}
		}

		public float randomOffsetY
		{
			get
			{
				if (global::DataPacking.IsHacking(this.randomOffsetY_Original, this.randomOffsetY_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.randomOffsetY_Original;
			}
			set
			{
				this.randomOffsetY_Original = value;
				this.randomOffsetY_Packing = global::DataPacking.Packing(this.randomOffsetY_Original);
			}
		}

		public float randomOffsetZ
		{
			get
			{
				if (global::DataPacking.IsHacking(this.randomOffsetZ_Original, this.randomOffsetZ_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.randomOffsetZ_Original;
			}
			set
			{
				this.randomOffsetZ_Original = value;
				this.randomOffsetZ_Packing = global::DataPacking.Packing(this.randomOffsetZ_Original);
			}
		}

		public bool hasSplashDamage
		{
			get
			{
				return this.hasSplashDamage_Original;
			}
			set
			{
				this.hasSplashDamage_Original = value;
			}
		}

		public float splashDamageRatio
		{
			get
			{
				// splashDamageRatio and splashRange return their values whether hasSplashDamage is
				// true or false; the flag does not gate these getters.
				if (global::DataPacking.IsHacking(this.splashDamageRatio_Original, this.splashDamageRatio_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.splashDamageRatio_Original;
			}
			set
			{
				this.splashDamageRatio_Original = value;
				this.splashDamageRatio_Packing = global::DataPacking.Packing(this.splashDamageRatio_Original);
			}
		}

		public float splashRange
		{
			get
			{
				if (global::DataPacking.IsHacking(this.splashRange_Original, this.splashRange_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.splashRange_Original;
			}
			set
			{
				this.splashRange_Original = value;
				this.splashRange_Packing = global::DataPacking.Packing(this.splashRange_Original);
			}
		}

		public string bodyEffect
		{
			get
			{
				return this.bodyEffect_Original;
			}
			set
			{
				this.bodyEffect_Original = value;
			}
		}

		public string splashHitEffect
		{
			get
			{
				return this.splashHitEffect_Original;
			}
			set
			{
				this.splashHitEffect_Original = value;
			}
		}

		public string hitProjectile
		{
			get
			{
				return this.hitProjectile_Original;
			}
			set
			{
				this.hitProjectile_Original = value;
			}
		}

		/// <summary>
		/// Read by HasSocket, which treats null and empty the same.
		/// </summary>
		public string socket
		{
			get
			{
				return this.socket_Original;
			}
			set
			{
				this.socket_Original = value;
			}
		}

		public string hitedShake
		{
			get
			{
				return this.hitedShake_Original;
			}
			set
			{
				this.hitedShake_Original = value;
			}
		}

		public string hitSound
		{
			get
			{
				return this.hitSound_Original;
			}
			set
			{
				this.hitSound_Original = value;
			}
		}

		public string hitTargetAttatchHeadEffect
		{
			get
			{
				return this.hitTargetAttatchHeadEffect_Original;
			}
			set
			{
				this.hitTargetAttatchHeadEffect_Original = value;
			}
		}

		public int projectileOptionDivision
		{
			get
			{
				// The setter does not run IsHacking, so writing here replaces a mismatched pair
				// without HackingQuitApplication being called.
				if (global::DataPacking.IsHacking(this.projectileOptionDivision_Original, this.projectileOptionDivision_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.projectileOptionDivision_Original;
			}
			set
			{
				this.projectileOptionDivision_Original = value;
				this.projectileOptionDivision_Packing = global::DataPacking.Packing(this.projectileOptionDivision_Original);
			}
		}

		public bool IsOutOfPower(int collisionCount)
		{
			// False whenever pierceCount is -1, whatever collisionCount is; otherwise true once
			// collisionCount reaches pierceCount. With pierceCount 2, a count of 1 gives false and
			// 2 gives true; with pierceCount 0, and with any negative value other than -1, every
			// count of zero or more gives true.
			return this.pierceCount != -1 && collisionCount >= this.pierceCount;
		}

		public Vector3 CreatedOffset
		{
			get
			{
				// Builds a new Vector3 on every read from three checked getters, so each access
				// runs three IsHacking calls; keeping the result in a local avoids repeating them.
				return new Vector3(this.createdOffsetX, this.createdOffsetY, this.createdOffsetZ);
			}
		}

		public Vector3 RandomOffset
		{
			get
			{
				// Built from the three stored randomOffset values just like CreatedOffset; no
				// random value is drawn here, the vector is returned as stored.
				return new Vector3(this.randomOffsetX, this.randomOffsetY, this.randomOffsetZ);
			}
		}

		public bool HasSocket
		{
			get
			{
				// False for both null and empty socket, so an empty string in the data counts as
				// having no socket.
				return !string.IsNullOrEmpty(this.socket);
			}
		}
	}
}

/*
 * Holds bombbit rows keyed by generalTypeCode, filled by PostParse from the SCSV loader. It can
 * also pick a random row, and it computes the lowest and the highest damage value across all rows
 * for an enchant level. Each row gives its base plus its per-level gain, capped by its limit
 * through GetLimiteValue.
 */
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class BombbitTable : DataTable
	{
		private BombbitLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, Bombbit> datas = new Dictionary<int, Bombbit>();
		
		public BombbitTable()
		{}
		
		public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}
		
		protected override void LoadBySCSV(string filePath)
		{
			if (null == loaderSCSV) 
			{
				loaderSCSV = new BombbitLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, Bombbit data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		/// <summary>
		/// Copies the codes into a list so that a random index can address them.
		/// UnityEngine.Random.Range with int arguments excludes the upper bound, so the index lies
		/// in 0..nCount-1. The lookup by code relies on each row being keyed by its own
		/// generalTypeCode, as PostParse does.
		/// </summary>
		public Bombbit GetRandomBombbit()
		{
			Bombbit bombbit = null;
			int nCount = datas.Count;
			if (nCount == 0)
				return null;
			List<int> s32DataKeys = new List<int>();
			foreach (Bombbit item in datas.Values)
			{
				s32DataKeys.Add(item.generalTypeCode);
			}
			int s32RandomPosition = UnityEngine.Random.Range(0, nCount);
			int s32DataCode = s32DataKeys[s32RandomPosition];
			bombbit = datas[s32DataCode];
			return bombbit;
		}

		/// <summary>
		/// A zero limit means no cap; otherwise the value is clamped from above, so 20 with a limit
		/// of 15 gives 15.
		/// </summary>
		float GetLimiteValue(float fValue, float fLimite)
		{
			if (fLimite == 0)
				return fValue;

			if (fValue > fLimite)
				fValue = fLimite;

			return fValue;
		}

		/// <summary>
		/// For example, base 10, per level 2 and enchant level 5 give 20, which a limit of 15 caps
		/// to 15. The minimum starts at 1e8, and that is what an empty table returns.
		/// </summary>
		public float GetLowDamagePercent(int nEnchantLevel)
		{
			float fLowDamage = 0.0f;
			float fLimiteMinValue = (float)1e8;

			foreach(Bombbit item in datas.Values)
			{
				float fResult = 0.0f;
				float fLimiteValue = 0.0f;
				
				fLimiteValue = item.limitBombbitAbility;
				fResult = item.bombbitBalseAbility + item.levelPerBombbitAbility * nEnchantLevel;

				fResult = GetLimiteValue(fResult, fLimiteValue);

				if(fResult <= fLimiteMinValue)
				{
					fLimiteMinValue = fResult;
				}
				
			}

			fLowDamage = fLimiteMinValue;

			return fLowDamage;
		}

		/// <summary>
		/// The maximum starts at 0, so an empty table, or one where every result is negative,
		/// returns 0.
		/// </summary>
		public float GetMaxDamagePercent(int nEnchantLevel)
		{
			float fMaxDamage = 0.0f;
			float fLimiteMaxValue = 0.0f;

			foreach(Bombbit item in datas.Values)
			{
				float fResult = 0.0f;
				float fLimiteValue = 0.0f;
				
				fLimiteValue = item.limitBombbitAbility;
				fResult = item.bombbitBalseAbility + item.levelPerBombbitAbility * nEnchantLevel;

				fResult = GetLimiteValue(fResult, fLimiteValue);

				if(fResult >= fLimiteMaxValue)
				{
					fLimiteMaxValue = fResult;
				}
				
			}

			fMaxDamage = fLimiteMaxValue;

			return fMaxDamage;
		}


		public Bombbit GetData(int generalTypeCode)
		{
			Bombbit data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}
		
		public int Count
		{
			get { return datas.Count; }
		}
		
		private void PostParse(List<Bombbit> container)
		{
			foreach (Bombbit data in container)
			{
				datas.Add(data.generalTypeCode, data);
			}
		}
	}
}

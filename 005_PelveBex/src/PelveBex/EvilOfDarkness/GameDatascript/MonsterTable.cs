namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
	using UnityEngine;
    using System.Linq;

	public sealed class MonsterTable : DataTable
	{
		private Dictionary<int, Monster> datas = new Dictionary<int, Monster>();
		private MonsterLoaderScsv loaderSCSV;

		public MonsterTable()
		{
		}

        public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}

		protected override void LoadBySCSV(string filePath)
		{
			if (loaderSCSV == null)
			{
				loaderSCSV = new MonsterLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        public void AddData(int generalTypeCode, Monster data)
		{
            datas.Add(generalTypeCode, data);
		}

        public Monster GetData(int generalTypeCode)
		{
            Monster data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
		}
        
        /// <summary>
        /// Walks the rows and returns the one at position index, counting from 0. A negative index
        /// returns the first row, and an index at or past Count, or an empty table, returns null.
        /// </summary>
        public Monster GetDataByIndex(int index)
        {
            int index2 = 0;
            foreach(var item in datas)
            {
                if( index2 >= index)
                {
                    return item.Value;
                }
                ++index2;
            }
            return null;
        }

        public List<Monster> GetRandomMonsters(TableEnum.eMonsterGrade grade, int randomLevelPart_1 , int randomLevelPart_2)
        {
            // A row passes when its grade equals grade and its randomMonsterLevelPart equals
            // either part. For parts 2 and 3, the rows of that grade with part 2 or part 3 are
            // kept, and passing the same part twice checks only that one part.
            List<Monster> monsters = datas.Values.Where(data =>
            {
                bool sameGrade = data.monsterGradeType == grade ? true : false;
                bool samePart1 = data.randomMonsterLevelPart == randomLevelPart_1 ? true : false;
                bool samePart2 = data.randomMonsterLevelPart == randomLevelPart_2 ? true : false;

                return sameGrade && (samePart1 || samePart2);
            }
            ).ToList();
            return monsters;
        }
        public List<Monster> GetParticularGradeMonsters(TableEnum.eMonsterGrade grade)
        {
            return datas.Values.Where(data => data.monsterGradeType == grade).ToList();
        }
        /// <summary>
        /// A linear scan that gives the position GetDataByIndex uses for this code, or -1 when the
        /// code is absent.
        /// </summary>
        public int GetIndexOfData(int generalTypeCode)
        {
            int index = 0;
            foreach(var item in datas)
            {
                if(item.Value.generalTypeCode == generalTypeCode)
                {
                    return index;
                }
                ++index;
            }
            return -1;
        }
        public int Count
		{
			get { return datas.Count; }
        }

        public int MaxRandomMonsterLevelPart
        {
            get
            {
                // Because the maximum starts at 0, an empty table, or one whose parts are all 0 or
                // below, reports 0.
                int maxPart = 0;
                foreach(var item in datas)
                {
                    Monster monster = item.Value;
                    if(monster.randomMonsterLevelPart > maxPart)
                    {
                        maxPart = monster.randomMonsterLevelPart;
                    }
                }
                return maxPart;
            }
        }
		private void PostParse(List<Monster> container)
		{
			foreach (var value in container)
			{
                datas.Add(value.generalTypeCode, value);
			}
		}

    }
}

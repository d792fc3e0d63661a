/*
 * Holds one float per damage type in seven named fields. An integer indexer addresses them, so
 * scaling, division and summing can loop over indices 0 to 6 instead of naming each field.
 */
namespace PelveBex.EvilOfDarkness
{
    public struct DamageInfo
    {
        /// <summary>
        /// Must equal the number of indexer cases. The loops below stop at this count, so a field
        /// added without raising it is skipped by the operators and by SumOfDamage.
        /// </summary>
        private const int DamageTypeCount = 7;

        private float damageUniversal;
        private float damagePhysical;
        private float damageMagical;
        private float damageFire;
        private float damageIce;
        private float damageLightning;
        private float damagePoison;

        /// <summary>
        /// Index 0 is universal and 6 is poison. Any other index reads 0, and a write to it is
        /// dropped without an exception.
        /// </summary>
        public float this[int damagetype]
        {
            get
            {
                var damage = 0f;
                switch (damagetype)
                {
                    case 0:
                        damage = damageUniversal;
                        break;
                    case 1:
                        damage = damagePhysical;
                        break;
                    case 2:
                        damage = damageMagical;
                        break;
                    case 3:
                        damage = damageFire;
                        break;
                    case 4:
                        damage = damageIce;
                        break;
                    case 5:
                        damage = damageLightning;
                        break;
                    case 6:
                        damage = damagePoison;
                        break;
                }
                return damage;
            }
            set
            {
                switch (damagetype)
                {
                    case 0:
                        damageUniversal = value;
                        break;
                    case 1:
                        damagePhysical = value;
                        break;
                    case 2:
                        damageMagical = value;
                        break;
                    case 3:
                        damageFire = value;
                        break;
                    case 4:
                        damageIce = value;
                        break;
                    case 5:
                        damageLightning = value;
                        break;
                    case 6:
                        damagePoison = value;
                        break;
                }
            }
        }

        public static DamageInfo operator *(DamageInfo info, float factor)
        {
            // DamageInfo is a struct, so this assignment copies all seven fields and the caller's
            // value is left alone. For example, physical 10 and fire 5 multiplied by 2 give 20 and
            // 10.
            var result = info;
            for (var i = 0; i < DamageTypeCount; ++i)
            {
                result[i] *= factor;
            }
            return result;
        }

        public static DamageInfo operator /(DamageInfo info, float factor)
        {
            var result = info;
            for (var i = 0; i < DamageTypeCount; ++i)
            {
                // When Utility.EqualEpsilon reports the factor equal to zero within float.Epsilon,
                // each slot is set to 0 instead of being divided.
                if (Utility.EqualEpsilon(factor, 0f, float.Epsilon))
                    result[i] = 0f;
                else
                    result[i] /= factor;
            }
            return result;
        }

        public float GetSomeTypeDamage(int damageType) { return this[damageType]; }
        public void SetSomeTypeDamage(int damageType, float damageValue) { this[damageType] = damageValue; }

        /// <summary>
        /// Adds all seven slots, so physical 10 plus fire 5 gives 15. A universal value is counted
        /// alongside the typed ones, not in place of them.
        /// </summary>
        public float SumOfDamage
        {
            get
            {
                var sum = 0f;
                for (var i = 0; i < DamageTypeCount; ++i)
                {
                    sum += this[i];
                }
                return sum;
            }
        }
    }
}

/*
 * Five int fields, one per equipment position; a default value holds zero in each.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    [System.Serializable]
    public struct EquipmentSetInfo
    {
        public int head;
        public int body;
        public int special;
        public int weapon;
        public int subWeapon;
    }
}

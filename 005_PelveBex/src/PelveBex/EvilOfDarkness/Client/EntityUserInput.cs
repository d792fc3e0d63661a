/*
 * Per-frame input record handed to characters: movement vectors, base attack, skill slots and
 * related numbers. Initialize clears only movement, the base attack and the skill flags;
 * presTeerNumber, _LastKeyNumber, m_fUseSkillStamina and _SkillType keep their values.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    // 캐릭터에 전달되는 입력 (방향, 공격, 스킬)
    public sealed class EntityUserInput
    {
        public const int SkillButtonCount = 6;
        public const int SubSkillButtonCount = 4;

        public Vector2 direction;
        public Vector2 inputDirection;
        public bool pressedBaseAttack;
        public float m_fUseSkillStamina;

        /// <summary>
        /// Six slots, indexed the same way as presTeerNumber.
        /// </summary>
        public bool[] pressedSkills = new bool[SkillButtonCount];
        public int[] presTeerNumber = new int[SkillButtonCount];
        public int[] _LastKeyNumber = new int[2];
        public int _SkillType = 1;

        public EntityUserInput() { }

        /// <summary>
        /// Reads and writes only element 0 of the two-element _LastKeyNumber.
        /// </summary>
        public int LastKeyNumber
        {
            get { return _LastKeyNumber[0]; }
            set { _LastKeyNumber[0] = value; }
        }

        public void Initialize()
        {
            direction = Vector2.zero;
            inputDirection = Vector2.zero;
            pressedBaseAttack = false;

            for (int i = 0; i < pressedSkills.Length; i++)
            {
                pressedSkills[i] = false;
            }
        }

        public bool HasAttack()
        {
            if (pressedBaseAttack)
            {
                return true;
            }

            foreach (bool pressed in pressedSkills)
            {
                if (pressed)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests direction, not inputDirection. A non-zero inputDirection with zero direction and
        /// no attack therefore reports no input.
        /// </summary>
        public bool HasAnyInput()
        {
            if (direction != Vector2.zero)
            {
                return true;
            }

            if (HasAttack())
            {
                return true;
            }
            return false;
        }
    }
}

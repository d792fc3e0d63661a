/*
 * Abstract base for client-side item options. Each subclass passes its category to the protected
 * constructor, and Type then reports it read-only.
 */
using UnityEngine;
using System;

namespace PelveBex.EvilOfDarkness.Client
{
    // 클라이언트 로직에 적용되는 옵션 정보
    public abstract class ItemOption
    {


        // 옵션 타입
        public enum eType
        {
            Invalid = -1,
            GameStatus = 0,
            Skill = 1,
        }
        public eType Type { get { return this.type; } }

        // 생성자 보호
        protected ItemOption(eType type)
        {
            this.type = type;
        }


        private eType type = eType.Invalid;
    }




}

using System;
using ProtoBuf;
using Newtonsoft.Json;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 아이템 옵션
	// </summary>
    [ProtoContract]
    public class ItemOption
	{
		// <summary>
		// 분류 식별자
		// </summary>
		[ProtoMember(1, IsRequired = true)]
		public Int32 divisionCode;
		
		// <summary>
		// 옵션 수치 유형
		// </summary>
		[ProtoMember(2, IsRequired = true)]
		public SByte dataType;

		// <summary>
		// 값
		// </summary>
		[ProtoMember(3, IsRequired = true)]
		public Single value;

        #region ..Json..

        // <summary>
        // JSON 직렬화
        // </summary>
        public static String Serialize(ItemOption[] itemOptions)
        {
            // Json.NET writes a null array as the text null, and a non-null array as an array of
            // objects with divisionCode, dataType and value.
            return JsonConvert.SerializeObject(itemOptions);
        }

        // <summary>
        // JSON 역직렬화
        // </summary>
        public static ItemOption[] Deserialize(String itemOptionsJson)
        {
            // Json.NET returns null for the input text null. Malformed JSON throws instead of
            // returning an empty array.
            return JsonConvert.DeserializeObject<ItemOption[]>(itemOptionsJson);
        }

        #endregion

        // <summary>
        // 기본 생성자
        // </summary>
        public ItemOption() { }

        // <summary>
        // 생성자
        // </summary>
        public ItemOption(
			Int32 divisionCode,
			SByte dataType,
			Single value
            )
        {
            // dataType is an SByte code, and value is a Single, so values carry float precision
            // only.
            this.divisionCode = divisionCode;
            this.dataType = dataType;
            this.value = value;
        }
	}
}

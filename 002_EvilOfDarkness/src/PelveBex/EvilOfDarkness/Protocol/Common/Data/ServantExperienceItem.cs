using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 하인 경험치 아이템
	// </summary>
    public class ServantExperienceItem
	{
		// <summary>
		// 가치
		// </summary>
		public Worth worth;

        // <summary>
        // 기본 생성자
        // </summary>
        public ServantExperienceItem() : this(null) {}

        // <summary>
        // 생성자
        // </summary>
        public ServantExperienceItem(
			Worth worth
            )
        {
            // worth is stored by reference, and null is accepted. The parameterless constructor
            // passes null here.
            this.worth = worth;
        }

        // <summary>
        // 생성자
        // </summary>
        public ServantExperienceItem(
			Int32 worthCode,
			Int32 amount
            )
        {
            // The field is still null when this constructor starts, so a new Worth is always
            // created here.
            if (worth == null)
            {
                worth = new Worth(
					worthCode,
					amount
                );
            }
        }
	}
}

using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 재료
	// </summary>
    public sealed class Material
	{
		// <summary>
		// 가치
		// </summary>
		public Worth worth;

        // <summary>
        // 기본 생성자
        // </summary>
        public Material() { }

        // <summary>
        // 생성자
        // </summary>
        public Material(
			Worth worth
            )
        {
            // worth is kept by reference. The (code, amount) overload builds a fresh Worth and
            // routes through here.
            this.worth = worth;
        }

        // <summary>
        // 생성자
        // </summary>
        public Material(
			Int32 worthCode,
			Int32 amount
            ) : this(
			new Worth(
				worthCode,
				amount
            )) {}
	}
}

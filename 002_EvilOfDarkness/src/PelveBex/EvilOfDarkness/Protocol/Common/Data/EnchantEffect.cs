using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 마법부여 효과
	// </summary>
    public class EnchantEffect
	{
        // <summary>
        // 기본 생성자
        // </summary>
        public EnchantEffect() { }
	}
}

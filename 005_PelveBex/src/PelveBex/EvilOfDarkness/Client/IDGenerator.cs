using PelveBex.EvilOfDarkness;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
	/// <summary>
	/// Min and Max bound the ID range. Invalid is -1 and MyCharacterID is 0, both outside that
	/// range.
	/// </summary>
	public class IDGenerator
	{
		public static class ID
		{
			public	const int Invalid = -1;	///< 잘못됨

			public	const int Min = 1000000; ///< 작은 ID
			public	const int Max = 99999999;	///< 가장 큰 ID

			public const int MyCharacterID = 0;	///<  플레이하는 본 캐릭터

		}

		int			allAllocatedIDCount;	///<  0부터 증가하여, 모두 할당한 갯수를 나타냄.

		//생성자
		public	IDGenerator()
		{
		}

		public	static	IDGenerator	Singleton
		{
			// Always returns null.
			get{return null;}
		}
	}
}

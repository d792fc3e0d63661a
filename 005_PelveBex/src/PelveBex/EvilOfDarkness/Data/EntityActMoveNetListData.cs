namespace PelveBex.EvilOfDarkness.Data
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// [ 이동 동기화 용 리스트 ] - 동일한 위치에 있는 경우 네트웍 부하를 위해 merge 해서 한번에 전송 함
	/// </summary>
	[Serializable]
	public sealed class EntityActMoveNetListData
	{
		// 리스트 데이터
		public  List<EntityActMoveNetData>		lstData;
	}
}

namespace PelveBex.EvilOfDarkness.Data
{
    using static TableEnum;

    /// <summary>
    /// 연출 이벤트
    /// </summary>
    [System.Serializable]
    public sealed class ActionEvent
    {
		#region PublicVariable
		// 이벤트 타입
		public eActionEventType		EventType	{ get; set; }
		// 시작 시간
		public float				StartTime	{ get; set; }
		// 유효 시간
		public float				Duration	{ get; set; }
		// 파라미터1
		public string				Param1		{ get; set; }
		#endregion
    }
}

/// <summary>
/// Normal is 0. The Ad and Ap methods follow.
/// </summary>
public enum eOptionMethod
{
	Normal = 0,		// (Namal) 서버만 => Response로만 클라이언트에 반영
	AdMethod,		// (AD)	+	스킬만 (SkillDetail 테이블에서만 참조) => 스킬 사용시 해당 스킬에 대한 옵션만 Request에 같이 전송
	ApMethod		// (AP)	+	스킬만 (SkillDetail 테이블에서만 참조) => 스킬 사용시 해당 스킬에 대한 옵션만 Request에 같이 전송
}

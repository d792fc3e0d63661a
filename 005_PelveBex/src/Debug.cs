using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// 디버그 전용 클래스. 게임에서 Debug.Log 대신 사용해 주세요.
/// </summary>
public static class Debug
{
	/// <summary>
	/// 현재 디버그 빌드인지 반환
	/// </summary>
	public static bool		isDebugBuild
	{
		// Reports Unity's build flag. It does not depend on the DEBUG symbol that gates the
		// methods below.
		get{return UnityEngine.Debug.isDebugBuild;}
	}

	public static ILogger		logger { get { return UnityEngine.Debug.logger; } }

	/// <summary>
	/// 메시지 로그 남기기
	/// </summary>
	/// <param name="message"></param>
	[Conditional("DEBUG")]
	public static void		Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}
	/// <summary>
	/// With [Conditional("DEBUG")] the compiler drops each call, and its argument expressions, in
	/// builds without DEBUG.
	/// </summary>
	[Conditional("DEBUG")]
	public static void		Log(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.Log(message, context);
	}

	/// <summary>
	/// 에러 로그 남기기
	/// </summary>
	/// <param name="message"></param>
	[Conditional("DEBUG")]
	public static void		LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}
	[Conditional("DEBUG")]
	public static void		LogError(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogError(message, context);
	}

	/// <summary>
	/// 경고 로그 남기기
	/// </summary>
	/// <param name="message"></param>
	[Conditional("DEBUG")]
	public static void		LogWarning(object message)
	{
		// Calls ToString on the message, so a null message throws here, while Log and LogError
		// pass the object as it is.
		UnityEngine.Debug.LogWarning(message.ToString());
	}
	[Conditional("DEBUG")]
	public static void		LogWarning(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogWarning(message.ToString(), context);
	}

	/// <summary>
	/// 씬 위에 디버깅용 선 그리기. 씬 뷰만 유니티 에디터 오른쪽 위 'Gizmos' 버튼을 눌러야 보입니다.
	/// </summary>
	[Conditional("DEBUG")]
	public static void		DrawLine(Vector3 start, Vector3 end, Color color = new Color(), float duration = 0f, bool depthTest = true)
	{
		UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
	}

	/// <summary>
	/// 씬 위에 디버깅용 줄 그리기. 씬 뷰만 유니티 에디터 오른쪽 위 'Gizmos' 버튼을 눌러야 보입니다.
	/// </summary>
	[Conditional("DEBUG")]
	public static void		DrawRay(Vector3 start, Vector3 dir, Color color = new Color(), float duration = 0f, bool depthTest = true)
	{
		UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
	}

	//	디버그=========================================================================
	/// <summary>
	/// 논리적 증명법 - 증명하고자 하는 조건이 'false' 상태이면 예외를 발생시킴
	/// </summary>
	/// <param name="condition"></param>
	[Conditional("DEBUG")]
	public static void		Assert(bool condition)
	{
		// Throws a bare Exception with no message when the condition is false, and only in DEBUG
		// builds.
		if (!condition)
			throw new Exception();
	}

	/// <summary>
	/// 예외 로그 남기기
	/// </summary>
	/// <param name="exception"></param>
	[Conditional("DEBUG")]
	public static void		LogException(Exception exception)
	{
		// Builds an Exception and discards it. The exception passed in is not logged or thrown.
		new Exception();
	}

	/// <summary>
	/// 예외 로그 남기기
	/// </summary>
	/// <param name="exception"></param>
	[Conditional("DEBUG")]
	public static void		LogException(Exception exception, object message)
	{
		// Only the message is logged; the exception argument is not used.
		UnityEngine.Debug.LogError(message);
		new Exception();
	}
}

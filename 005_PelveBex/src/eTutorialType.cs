public enum eTutorialType
{
    /// <summary>
    /// eNone is -1 so the real kinds count from 0, e.g. eInGame 0, eTalk 1.
    /// </summary>
    eNone = -1,
    eInGame,    // 인게임 튜토리얼
    eTalk,      // 인게임 이전 대화
    eMove,      // 화살표 이동 튜토리얼
    eButton,    // 버튼 누를위치 튜토리얼
    eInGameStart,    // 인게임 시작.
    eInGameEnd,    // 인게임 끝.
}

/*
 * Numbers the program's modules from 0 to 4, with None as -1.
 */
namespace PelveBex.EvilOfDarkness.Define
{
    public static class Service
    {
        public enum eModule
        {
            Common = 0,             // 공통(GameCommon)
            Server = 1,             // 서버(GameServer)
            Client = 2,             // 클라이언트(GameClient)
            Tool = 3,               // 툴(GameTool)
            Test = 4,               // 테스트(Tester)


            /// <summary>
            /// Kept below zero, outside the modules' range.
            /// </summary>
            None = -1,
        }
    }
}

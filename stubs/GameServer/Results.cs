// Stands in for the game's servers: the result codes it answers with (0 = success, eResultCode where
// one fits, and the numbers the client's login windows test for).
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace GameServer
{
    public static class Results
    {
        public const int Success = (int)eResultCode.R_SUCCESS;
        public const int DuplicateAccount = 1001;       // EodUILoginPC.ResultDuplicationAccount
        public const int InvalidAccount = 1011;         // EodUILoginAndroid.ResultInvalidAccount
        public const int InvalidAuth = (int)eResultCode.X1024_EODE_INVALID_AUTH;
        public const int CharacterNotFound = (int)eResultCode.E_DATABASE_GET_CACHE_CHARACTER;
        public const int BadParameter = (int)eResultCode.RESULT_CODE_NOT_ENOUGH_PARAMETER;
        public const int NotEnoughPoint = (int)eResultCode.NOT_ENOUGH_POINT;
        public const int NotEnoughAdmission = PelveBex.EvilOfDarkness.Result.Game.NotEnoughAdmission; // the stage windows test it
        public const int ItemNotFound = (int)eResultCode.RESULT_ERROR_ENHANCE_ITEM_NOT_FOUND;
        public const int NotEnoughMoney = (int)eResultCode.RESULT_ERROR_ENHANCE_ITEM_INVALID_MONEY;
        public const int InvalidStage = (int)eResultCode.RESULT_ERROR_ENTER_STAGE_NORMAL_INVALID_STAGE;
        public const int GuildNameTaken = 1106;         // EodUIGuildCreateWindow.RESULT_ALREADY_EXIST_GUILD_NAME
        public const int FriendsFull = (int)eResultCode.ERROR_ACCEPT_FRIEND_FAIL_FOR_FULL_FRIEND_COUNT;
        // Own numbers of the stand-in: a protocol it has no handler for, a store purchase it cannot verify.
        public const int UnknownProtocol = 9000;
        public const int PurchaseUnpaid = 9001;
    }

    public sealed class Fail : System.Exception
    {
        public readonly int Code;
        public Fail(int code) : base("result " + code) { Code = code; }
    }
}

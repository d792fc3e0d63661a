/*
 * Client result codes as int constants within the 20001 to 30000 band given by Min and Max,
 * grouped by feature into blocks of hundreds: scenes in 21000s, options from 22501, data scripts
 * from 22601, entities from 23001, money from 24001, GUI from 24300 and triggers from 24400.
 */
namespace PelveBex.EvilOfDarkness.Result
{
	public static class Client
	{
		/// <summary>
		/// Every code declared here lies between these bounds, from 21001 up to 24404.
		/// </summary>
		public const int Min = 20001;
		public const int Max = 30000;

		public const int InvalidScene = 21001;
		public const int SceneRegisteredAlready = 21010;

		public const int LobbySomething = 21501;

        public const int MarketSomething = 22001;

        /// <summary>
        /// Option codes run in sequence from 22501 to 22506.
        /// </summary>
        public const int OptionReadFailed = 22501;
        public const int OptionWriteFailed = 22502;
        public const int OptionCheckDataFieldFailed = 22503;
        public const int OptionCheckVersionFieldFailed = 22504;
        public const int OptionVersionIsInvalid = 22505;
        public const int OptionVersionMigrationFailed = 22506;

        /// <summary>
        /// Data script codes run from 22601 to 22606, split by a blank line after 22602.
        /// </summary>
        public const int GameDataScriptLoadingFailed = 22601;
        public const int GameDataScriptIsNotExist = 22602;
 
        public const int GameDataScriptFieldKeyNotFound = 22603;
        public const int GameDataScriptFieldValueIsInvalid = 22604;
        public const int GameDataScriptRecordObjectIsNotExist = 22605;
        public const int GameDataFromTableScriptIsNotExist = 22606;

        public const int GameResourceLoadingFailed = 22701;
        public const int GameResourceDataIsInvalid = 22702;

		/// <summary>
		/// Entity codes run without gaps from 23001 to 23010.
		/// </summary>
		public const int EntityIsNULL = 23001;
		public const int EntityIsInvalid = 23002;
		public const int EntityInitializeError = 23003;
		public const int EntityUpdateError = 23004;
		public const int EntityReleaseError = 23005;
		public const int EntityModelResourceError = 23006;
		public const int EntityAnimationDataError = 23007;
		public const int EntityPropertyError = 23008;
		public const int EntityClassIsInvalid = 23009;
		public const int EntityLevelIsInvalid = 23010;

		public const int SkillSomething = 23201;

		public const int ItemSomething = 23401;

		/// <summary>
		/// Continues the item block after ItemSomething, from 23402 to 23405.
		/// </summary>
		public const int ItemLevelIsInvalid = 23402;
		public const int CannotFindItemInformation = 23403;
		public const int ItemStatusInvalid = 23404;
		public const int ItemVisualInvalid = 23405;

		public const int Something = 23601;

		/// <summary>
		/// Play money and cash money share the 24000 block: odd codes for below zero, even codes
		/// for over the limit.
		/// </summary>
		public const int GamePlayMoneyLessThanZero = 24001;
		public const int GamePlayMoneyIsOverLimit = 24002;

		public const int GameCashMoneyLessThanZero = 24003;
		public const int GameCashMoneyIsOverLimit = 24004;

		public const int RewardSomething = 24201;

		public const int RewardItemStatusDataNotFound = 24202;
		public const int RewardItemVisualDataNotFound = 24203;

        /// <summary>
        /// GUI and trigger codes start at the round hundred itself, 24300 and 24400, unlike the
        /// blocks above, which start one past it.
        /// </summary>
        public const int GUIIsInvalid = 24300;
        public const int GUICodeIsInvalid = 24301;
        public const int GUIIsNotExist = 24302;

        public const int TriggerIsInvalid = 24400;
        public const int TriggerIsUsing = 24401;
        public const int TriggerIsNotUsing = 24402;
        public const int TriggerIsActivatedYet = 24403;
        public const int TriggerIsDeactivtedYet = 24404;
	}
}

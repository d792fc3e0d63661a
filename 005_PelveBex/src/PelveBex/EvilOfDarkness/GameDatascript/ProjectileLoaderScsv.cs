/*
 * Reads Projectile definitions, one per semicolon-separated line with 38 columns, and passes the
 * resulting list to the callback given at construction. Parse trims the text, splits it on line
 * feeds and sends each trimmed row to ParseRow. ParseRow fills one Projectile per valid row,
 * reading columns by position. The callback is invoked once after every row is handled.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class ProjectileLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<Projectile> container);

        private ProjectileLoaderScsv.ParseCallback postCallback;

        public ProjectileLoaderScsv(ProjectileLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty text returns early, skipping the callback.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<Projectile> container = new System.Collections.Generic.List<Projectile>(rows.Length);

            foreach (string item in rows) {
                // Trimming each row drops a trailing '\r' from CRLF text, and empty rows are
                // skipped in ParseRow.
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<Projectile> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // All 38 columns must be present. A row with fewer is dropped whole, and anything
            // after the 38th is ignored.
            if (splittedText.Length < 38) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 38 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            // The cursor advances once per assignment below, so adding or moving a column means
            // changing both the count check and this sequence.
            int index = 0;
            Projectile parseObject = new Projectile();
            parseObject.keyName = ParseString(splittedText[index++]);
            parseObject.resource = ParseString(splittedText[index++]);
            parseObject.hitEffect = ParseString(splittedText[index++]);
            // Enum columns go through ParseEnum with the matching TableEnum type, and the result
            // is cast back.
            parseObject.shapeType = (TableEnum.eShapeType)ParseEnum(splittedText[index++], typeof(TableEnum.eShapeType));
            parseObject.shapeSize = ParseSingle(splittedText[index++]);
            parseObject.sphereAngle = ParseSingle(splittedText[index++]);
            parseObject.lineWidth = ParseSingle(splittedText[index++]);
            parseObject.lineLength = ParseSingle(splittedText[index++]);
            parseObject.createdOffsetX = ParseSingle(splittedText[index++]);
            parseObject.createdOffsetY = ParseSingle(splittedText[index++]);
            parseObject.createdOffsetZ = ParseSingle(splittedText[index++]);
            parseObject.affectMoveType = (TableEnum.eAffectMoveType)ParseEnum(splittedText[index++], typeof(TableEnum.eAffectMoveType));
            parseObject.affectMoveDuration1 = ParseSingle(splittedText[index++]);
            parseObject.affectMoveSpeed1 = ParseSingle(splittedText[index++]);
            parseObject.affectMoveDuration2 = ParseSingle(splittedText[index++]);
            parseObject.affectMoveSpeed2 = ParseSingle(splittedText[index++]);
            parseObject.moveType = (TableEnum.eMoveType)ParseEnum(splittedText[index++], typeof(TableEnum.eMoveType));
            parseObject.lifeTimeMoveLength = ParseSingle(splittedText[index++]);
            parseObject.lifeTime = ParseSingle(splittedText[index++]);
            parseObject.checkDelay = ParseSingle(splittedText[index++]);
            parseObject.pierceCount = ParseInt(splittedText[index++]);
            parseObject.hitType = (TableEnum.eHitType)ParseEnum(splittedText[index++], typeof(TableEnum.eHitType));
            // Boolean columns use ParseBool; the accepted spellings depend on that helper.
            parseObject.isContinuous = ParseBool(splittedText[index++]);
            parseObject.spawnType = (TableEnum.eSpawnType)ParseEnum(splittedText[index++], typeof(TableEnum.eSpawnType));
            parseObject.randomOffsetX = ParseSingle(splittedText[index++]);
            parseObject.randomOffsetY = ParseSingle(splittedText[index++]);
            parseObject.randomOffsetZ = ParseSingle(splittedText[index++]);
            parseObject.hasSplashDamage = ParseBool(splittedText[index++]);
            parseObject.splashDamageRatio = ParseSingle(splittedText[index++]);
            parseObject.splashRange = ParseSingle(splittedText[index++]);
            parseObject.bodyEffect = ParseString(splittedText[index++]);
            parseObject.splashHitEffect = ParseString(splittedText[index++]);
            // These trailing string columns are kept as given by ParseString, with no lookup
            // performed here.
            parseObject.hitProjectile = ParseString(splittedText[index++]);
            parseObject.socket = ParseString(splittedText[index++]);
            parseObject.hitedShake = ParseString(splittedText[index++]);
            parseObject.hitSound = ParseString(splittedText[index++]);
            parseObject.hitTargetAttatchHeadEffect = ParseString(splittedText[index++]);
            parseObject.projectileOptionDivision = ParseInt(splittedText[index++]);
            // Rows are appended without checking for repeated keyName values, so duplicates stay
            // in file order.
            container.Add(parseObject);
        }
    }
}

/*
 * Defines four serializable shop record types (gem charge, gold exchange, guild, and level-up
 * package), each a flat bag of properties with no methods beyond an empty constructor. Most
 * numeric properties keep two private fields: a plain value and a copy produced by
 * DataPacking.Packing. Every setter writes both. Every getter first asks DataPacking.IsHacking
 * whether the pair still agrees, and on a reported mismatch calls
 * EodGameManager.Get.HackingQuitApplication before returning the plain value. Strings, eEquipType
 * values and bools are stored as single fields and are never checked.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// ShopGemCharge holds one gem-charge shop entry. Apart from the empty constructor, it only
    /// exposes properties, so every value reaches it through a setter and leaves it through a
    /// getter. Nothing here validates ranges, links fields to each other, or computes derived
    /// totals.
    /// </summary>
    [System.Serializable]
    public sealed class ShopGemCharge
    {
        /// <summary>
        /// Equals the number of public properties declared below. That is nine code properties
        /// (generalTypeCode through popupImageCode), plus priceType and price (11), plus
        /// chargeTypeCode, chargeAmount and addAmount (14), plus five bonus type/amount pairs (24),
        /// plus isPopupShow and isShopShow (26). Adding or removing a property without updating
        /// this constant breaks that equality.
        /// </summary>
        public const int MemberCount = 26;

        /// <summary>
        /// Leaves every field at its default value. Only the setters derive the packed copies, so a
        /// property that is never assigned compares two untouched defaults on its first read, and
        /// DataPacking alone decides how that pair is judged.
        /// </summary>
        public ShopGemCharge()
        {
        }

        /// <summary>
        /// The _Original field holds the value callers see. The _Packing field holds
        /// DataPacking.Packing of that value. The pair is consistent only when both are written
        /// together by the setter below, and nothing else in the class writes either field.
        /// </summary>
        int generalTypeCode_Original;
        int generalTypeCode_Packing;
        public int generalTypeCode
        {
            get
            {
                // Runs on every read, so each access costs an IsHacking call. EodGameManager.Get
                // is evaluated only when IsHacking returns true, and the call receives
                // string.Empty.
                if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                // The getter returns the plain field whatever the check found. Any stop or exit
                // after a mismatch has to come from HackingQuitApplication itself, not from this
                // getter.
                return generalTypeCode_Original;
            }

            set
            {
                // The plain value is stored first so the next line can derive the packed copy from
                // the field just written. If a new setter or a direct field write skips the
                // Packing line, the two copies drift apart, and the next get takes the
                // HackingQuitApplication path.
                generalTypeCode_Original = value;
                // The packed copy is recomputed on every assignment, even when the same value is
                // assigned again, so repeated sets always leave the pair matched.
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }

        /// <summary>
        /// productId has no packed twin and no check. Any string, null included, is stored as given
        /// and returned unchanged.
        /// </summary>
        string productId_Original;
        public string productId
        {
            get 
            {
                return productId_Original;
            }

            set
            {
                productId_Original = value;
            }
        }

        /// <summary>
        /// clientKey, and each int property after it, repeats the generalTypeCode pattern exactly.
        /// A new checked property needs both private fields, the IsHacking test in its getter, and
        /// both assignment lines in its setter.
        /// </summary>
        int clientKey_Original;
        int clientKey_Packing;
        public int clientKey
        {
            get
            {
                if (DataPacking.IsHacking(this.clientKey_Original, this.clientKey_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return clientKey_Original;
            }

            set
            {
                clientKey_Original = value;
                clientKey_Packing = DataPacking.Packing(clientKey_Original);
            }
        }

        /// <summary>
        /// marketType is stored as a raw int rather than an enum, so any int round-trips through
        /// the pair. Neither accessor restricts it to known market values.
        /// </summary>
        int marketType_Original;
        int marketType_Packing;
        public int marketType
        {
            get
            {
                if (DataPacking.IsHacking(this.marketType_Original, this.marketType_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return marketType_Original;
            }

            set
            {
                marketType_Original = value;
                marketType_Packing = DataPacking.Packing(marketType_Original);
            }
        }

        /// <summary>
        /// nameTextKey is only an int key held here. Looking up text for it happens outside this
        /// class, and no lookup happens on get or set.
        /// </summary>
        int nameTextKey_Original;
        int nameTextKey_Packing;
        public int nameTextKey
        {
            get
            {
                if (DataPacking.IsHacking(this.nameTextKey_Original, this.nameTextKey_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return nameTextKey_Original;
            }

            set
            {
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
            }
        }

        /// <summary>
        /// descriptionTextCode and description2TextCode are independent pairs. Setting one never
        /// touches or rechecks the other.
        /// </summary>
        int descriptionTextCode_Original;
        int descriptionTextCode_Packing;
        public int descriptionTextCode
        {
            get
            {
                if (DataPacking.IsHacking(this.descriptionTextCode_Original, this.descriptionTextCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return descriptionTextCode_Original;
            }

            set
            {
                descriptionTextCode_Original = value;
                descriptionTextCode_Packing = DataPacking.Packing(descriptionTextCode_Original);
            }
        }

        /// <summary>
        /// The second description code has its own packed copy, so a mismatch in either description
        /// pair is caught only when that specific property is read.
        /// </summary>
        int description2TextCode_Original;
        int description2TextCode_Packing;
        public int description2TextCode
        {
            get
            {
                if (DataPacking.IsHacking(this.description2TextCode_Original, this.description2TextCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return description2TextCode_Original;
            }

            set
            {
                description2TextCode_Original = value;
                description2TextCode_Packing = DataPacking.Packing(description2TextCode_Original);
            }
        }

        /// <summary>
        /// Image codes accept any int, including negative values or zero. The setter packs whatever
        /// it is given without filtering.
        /// </summary>
        int iconImageCode_Original;
        int iconImageCode_Packing;
        public int iconImageCode
        {
            get
            {
                if (DataPacking.IsHacking(this.iconImageCode_Original, this.iconImageCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return iconImageCode_Original;
            }

            set
            {
                iconImageCode_Original = value;
                iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
            }
        }

        /// <summary>
        /// popupImageCode follows the same checked pattern. Nothing here ties it to isPopupShow
        /// further down, so the code can be set while the flag is false, or the reverse.
        /// </summary>
        int popupImageCode_Original;
        int popupImageCode_Packing;
        public int popupImageCode
        {
            get
            {
                if (DataPacking.IsHacking(this.popupImageCode_Original, this.popupImageCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return popupImageCode_Original;
            }

            set
            {
                popupImageCode_Original = value;
                popupImageCode_Packing = DataPacking.Packing(popupImageCode_Original);
            }
        }
        
        /// <summary>
        /// priceType is an eEquipType kept in a single field. Its reads and writes bypass
        /// DataPacking entirely, so it is never compared against a second copy.
        /// </summary>
        eEquipType priceType_Original;
        public eEquipType priceType
        {
            get
            {
                return priceType_Original;
            }

            set
            {
                priceType_Original = value;
            }
        }

        /// <summary>
        /// In this class price is a float pair. The float argument selects DataPacking's float
        /// handling for both Packing and IsHacking, and the packed result is stored as a float.
        /// Changing the property's type means changing both fields together.
        /// </summary>
        float price_Original;
        float price_Packing;
        public float price
        {
            get
            {
                // This is the same mismatch test as the int properties, applied to the two float
                // fields.
                if (DataPacking.IsHacking(this.price_Original, this.price_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return price_Original;
            }

            set
            {
                // The float is stored as received. No rounding or clamping is applied before it is
                // packed.
                price_Original = value;
                price_Packing = DataPacking.Packing(price_Original);
            }
        }
        
        /// <summary>
        /// chargeTypeCode and chargeAmount are separate checked pairs. Setting a type code does not
        /// reset or validate the amount.
        /// </summary>
        int chargeTypeCode_Original;        
        int chargeTypeCode_Packing;
        public int chargeTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.chargeTypeCode_Original, this.chargeTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return chargeTypeCode_Original;
            }

            set
            {
                chargeTypeCode_Original = value;
                chargeTypeCode_Packing = DataPacking.Packing(chargeTypeCode_Original);
            }
        }

        /// <summary>
        /// chargeAmount and addAmount are stored apart and never summed here. Any caller that needs
        /// a combined figure reads both properties and adds them itself.
        /// </summary>
        int chargeAmount_Original;
        int chargeAmount_Packing;
        public int chargeAmount
        {
            get
            {
                if (DataPacking.IsHacking(this.chargeAmount_Original, this.chargeAmount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return chargeAmount_Original;
            }

            set
            {
                chargeAmount_Original = value;
                chargeAmount_Packing = DataPacking.Packing(chargeAmount_Original);
            }
        }

        /// <summary>
        /// addAmount accepts any int, including zero or negative values. Its packed copy is
        /// recomputed on each set, like the others.
        /// </summary>
        int addAmount_Original;
        int addAmount_Packing;
        public int addAmount
        {
            get
            {
                if (DataPacking.IsHacking(this.addAmount_Original, this.addAmount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return addAmount_Original;
            }

            set
            {
                addAmount_Original = value;
                addAmount_Packing = DataPacking.Packing(addAmount_Original);
            }
        }

        /// <summary>
        /// The first of five bonus type/amount pairs, which make up ten checked properties in
        /// total. Each half has its own fields, so updating a whole bonus takes two setter calls,
        /// and each read verifies only the half being read.
        /// </summary>
        int bonus1TypeCode_Original;
        int bonus1TypeCode_Packing;
        public int bonus1TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus1TypeCode_Original, this.bonus1TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus1TypeCode_Original;
            }

            set
            {
                bonus1TypeCode_Original = value;
                bonus1TypeCode_Packing = DataPacking.Packing(bonus1TypeCode_Original);
            }
        }

        /// <summary>
        /// No pairing rule is enforced. A non-zero bonus1Amount can sit beside any bonus1TypeCode,
        /// including an unset one.
        /// </summary>
        int bonus1Amount_Original;
        int bonus1Amount_Packing;
        public int bonus1Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus1Amount_Original, this.bonus1Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus1Amount_Original;
            }

            set
            {
                bonus1Amount_Original = value;
                bonus1Amount_Packing = DataPacking.Packing(bonus1Amount_Original);
            }
        }

        /// <summary>
        /// bonus2TypeCode has the same shape as bonus1TypeCode. The numeral in the name only
        /// distinguishes the slot and is never read by code in this class.
        /// </summary>
        int bonus2TypeCode_Original;
        int bonus2TypeCode_Packing;
        public int bonus2TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus2TypeCode_Original, this.bonus2TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus2TypeCode_Original;
            }

            set
            {
                bonus2TypeCode_Original = value;
                bonus2TypeCode_Packing = DataPacking.Packing(bonus2TypeCode_Original);
            }
        }

        int bonus2Amount_Original;
        int bonus2Amount_Packing;
        public int bonus2Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus2Amount_Original, this.bonus2Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus2Amount_Original;
            }

            set
            {
                bonus2Amount_Original = value;
                bonus2Amount_Packing = DataPacking.Packing(bonus2Amount_Original);
            }
        }

        /// <summary>
        /// The third bonus slot is independent of slots one, two, four and five. Clearing it means
        /// assigning both bonus3 properties.
        /// </summary>
        int bonus3TypeCode_Original;
        int bonus3TypeCode_Packing;
        public int bonus3TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus3TypeCode_Original, this.bonus3TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus3TypeCode_Original;
            }

            set
            {
                bonus3TypeCode_Original = value;
                bonus3TypeCode_Packing = DataPacking.Packing(bonus3TypeCode_Original);
            }
        }

        int bonus3Amount_Original;
        int bonus3Amount_Packing;
        public int bonus3Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus3Amount_Original, this.bonus3Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus3Amount_Original;
            }

            set
            {
                bonus3Amount_Original = value;
                bonus3Amount_Packing = DataPacking.Packing(bonus3Amount_Original);
            }
        }

        /// <summary>
        /// bonus4TypeCode and bonus4Amount follow the identical checked pattern. Reading either one
        /// triggers its own IsHacking call.
        /// </summary>
        int bonus4TypeCode_Original;
        int bonus4TypeCode_Packing;
        public int bonus4TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus4TypeCode_Original, this.bonus4TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus4TypeCode_Original;
            }

            set
            {
                bonus4TypeCode_Original = value;
                bonus4TypeCode_Packing = DataPacking.Packing(bonus4TypeCode_Original);
            }
        }

        int bonus4Amount_Original;
        int bonus4Amount_Packing;
        public int bonus4Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus4Amount_Original, this.bonus4Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus4Amount_Original;
            }

            set
            {
                bonus4Amount_Original = value;
                bonus4Amount_Packing = DataPacking.Packing(bonus4Amount_Original);
            }
        }

        /// <summary>
        /// bonus5 is the last slot. No collection or index exposes the five slots, so callers reach
        /// each one by property name.
        /// </summary>
        int bonus5TypeCode_Original;
        int bonus5TypeCode_Packing;
        public int bonus5TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus5TypeCode_Original, this.bonus5TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus5TypeCode_Original;
            }

            set
            {
                bonus5TypeCode_Original = value;
                bonus5TypeCode_Packing = DataPacking.Packing(bonus5TypeCode_Original);
            }
        }

        /// <summary>
        /// bonus5Amount is the final checked int in this class. Everything after it is an unchecked
        /// bool.
        /// </summary>
        int bonus5Amount_Original;
        int bonus5Amount_Packing;
        public int bonus5Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.bonus5Amount_Original, this.bonus5Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return bonus5Amount_Original;
            }

            set
            {
                bonus5Amount_Original = value;
                bonus5Amount_Packing = DataPacking.Packing(bonus5Amount_Original);
            }
        }
        
        /// <summary>
        /// isPopupShow is a plain bool with no packed copy. Writes are stored directly and reads
        /// never call DataPacking.
        /// </summary>
        bool isPopupShow_Original;
        public bool isPopupShow
        {
            get
            {
                return isPopupShow_Original;
            }

            set
            {
                isPopupShow_Original = value;
            }
        }

        /// <summary>
        /// isShopShow is also unchecked. It defaults to false until something assigns it.
        /// </summary>
        bool isShopShow_Original;
        public bool isShopShow
        {
            get
            {
                return isShopShow_Original;
            }

            set
            {
                isShopShow_Original = value;
            }
        }
    }

    /// <summary>
    /// ShopGoldExchange holds one gold-exchange entry. It has the same constructor and the same
    /// plain/packed property pattern as ShopGemCharge, but fewer members and no store identifiers.
    /// </summary>
    [System.Serializable]
    public sealed class ShopGoldExchange
    {
        /// <summary>
        /// Counts the public properties: five codes (generalTypeCode through iconImageCode), plus
        /// priceType and price (7), plus exchageTypeCode and exchageAmount (9), plus isShopShow
        /// (10).
        /// </summary>
        public const int MemberCount = 10;

        /// <summary>
        /// Leaves all fields at their defaults. Values are expected to arrive through the setters,
        /// which alone derive the packed copies.
        /// </summary>
        public ShopGoldExchange()
        {
        }

        /// <summary>
        /// Identical in form to ShopGemCharge.generalTypeCode, but declared separately. The two
        /// classes share no base type, so changing one leaves the other as it is.
        /// </summary>
        int generalTypeCode_Original;
        int generalTypeCode_Packing;
        public int generalTypeCode
        {
            get
            {
                // A mismatch here calls the same HackingQuitApplication method with string.Empty,
                // exactly as in the other classes.
                if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return generalTypeCode_Original;
            }

            set
            {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }

        int nameTextKey_Original;
        int nameTextKey_Packing;
        public int nameTextKey
        {
            get
            {
                if (DataPacking.IsHacking(this.nameTextKey_Original, this.nameTextKey_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return nameTextKey_Original;
            }

            set
            {
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
            }
        }

        int descriptionTextCode_Original;
        int descriptionTextCode_Packing;
        public int descriptionTextCode
        {
            get
            {
                if (DataPacking.IsHacking(this.descriptionTextCode_Original, this.descriptionTextCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return descriptionTextCode_Original;
            }

            set
            {
                descriptionTextCode_Original = value;
                descriptionTextCode_Packing = DataPacking.Packing(descriptionTextCode_Original);
            }
        }

        int description2TextCode_Original;
        int description2TextCode_Packing;
        public int description2TextCode
        {
            get
            {
                if (DataPacking.IsHacking(this.description2TextCode_Original, this.description2TextCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return description2TextCode_Original;
            }

            set
            {
                description2TextCode_Original = value;
                description2TextCode_Packing = DataPacking.Packing(description2TextCode_Original);
            }
        }

        int iconImageCode_Original;
        int iconImageCode_Packing;
        public int iconImageCode
        {
            get
            {
                if (DataPacking.IsHacking(this.iconImageCode_Original, this.iconImageCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return iconImageCode_Original;
            }

            set
            {
                iconImageCode_Original = value;
                iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
            }
        }

        /// <summary>
        /// priceType is again a single unchecked eEquipType field.
        /// </summary>
        eEquipType priceType_Original;
        public eEquipType priceType
        {
            get
            {
                return priceType_Original;
            }

            set
            {
                priceType_Original = value;
            }
        }

        /// <summary>
        /// Unlike ShopGemCharge, this class declares price as int. Its Packing and IsHacking calls
        /// go through DataPacking's int handling, and the two price types cannot be swapped without
        /// changing both fields.
        /// </summary>
        int price_Original;
        int price_Packing;
        public int price
        {
            get
            {
                if (DataPacking.IsHacking(this.price_Original, this.price_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return price_Original;
            }

            set
            {
                price_Original = value;
                price_Packing = DataPacking.Packing(price_Original);
            }
        }

        /// <summary>
        /// exchageTypeCode and exchageAmount are two separately checked ints. No conversion or rate
        /// is applied to them in this class.
        /// </summary>
        int exchageTypeCode_Original;
        int exchageTypeCode_Packing;
        public int exchageTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.exchageTypeCode_Original, this.exchageTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return exchageTypeCode_Original;
            }

            set
            {
                exchageTypeCode_Original = value;
                exchageTypeCode_Packing = DataPacking.Packing(exchageTypeCode_Original);
            }
        }

        /// <summary>
        /// exchageAmount stores any int as given. Whatever the exchange produces is worked out by
        /// code that reads this value.
        /// </summary>
        int exchageAmount_Original;
        int exchageAmount_Packing;
        public int exchageAmount
        {
            get
            {
                if (DataPacking.IsHacking(this.exchageAmount_Original, this.exchageAmount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return exchageAmount_Original;
            }

            set
            {
                exchageAmount_Original = value;
                exchageAmount_Packing = DataPacking.Packing(exchageAmount_Original);
            }
        }

        /// <summary>
        /// This is the only flag in ShopGoldExchange. There is no popup flag, unlike ShopGemCharge.
        /// </summary>
        bool isShopShow_Original;
        public bool isShopShow
        {
            get
            {
                return isShopShow_Original;
            }

            set
            {
                isShopShow_Original = value;
            }
        }
    }

    /// <summary>
    /// ShopGuild declares the same ten properties, with the same names and types, as
    /// ShopGoldExchange, including an int price. It is a distinct sealed type, though, so values
    /// cannot be passed between the two without copying property by property.
    /// </summary>
    [System.Serializable]
    public sealed class ShopGuild
    {
        /// <summary>
        /// Ten, counted exactly as for ShopGoldExchange: five codes, priceType, price, two exchage
        /// properties and isShopShow.
        /// </summary>
        public const int MemberCount = 10;

        public ShopGuild()
        {
        }

        /// <summary>
        /// This is the same checked int pattern. Each getter below compares its own pair only.
        /// </summary>
        int generalTypeCode_Original;
        int generalTypeCode_Packing;
        public int generalTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return generalTypeCode_Original;
            }

            set
            {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }

        int nameTextKey_Original;
        int nameTextKey_Packing;
        public int nameTextKey
        {
            get
            {
                if (DataPacking.IsHacking(this.nameTextKey_Original, this.nameTextKey_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return nameTextKey_Original;
            }

            set
            {
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
            }
        }

        int descriptionTextCode_Original;
        int descriptionTextCode_Packing;
        public int descriptionTextCode
        {
            get
            {
                if (DataPacking.IsHacking(this.descriptionTextCode_Original, this.descriptionTextCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return descriptionTextCode_Original;
            }

            set
            {
                descriptionTextCode_Original = value;
                descriptionTextCode_Packing = DataPacking.Packing(descriptionTextCode_Original);
            }
        }

        int description2TextCode_Original;
        int description2TextCode_Packing;
        public int description2TextCode
        {
            get
            {
                if (DataPacking.IsHacking(this.description2TextCode_Original, this.description2TextCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return description2TextCode_Original;
            }

            set
            {
                description2TextCode_Original = value;
                description2TextCode_Packing = DataPacking.Packing(description2TextCode_Original);
            }
        }

        int iconImageCode_Original;
        int iconImageCode_Packing;
        public int iconImageCode
        {
            get
            {
                if (DataPacking.IsHacking(this.iconImageCode_Original, this.iconImageCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return iconImageCode_Original;
            }

            set
            {
                iconImageCode_Original = value;
                iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
            }
        }

        /// <summary>
        /// priceType is stored without a packed copy, like in every other class here.
        /// </summary>
        eEquipType priceType_Original;
        public eEquipType priceType
        {
            get
            {
                return priceType_Original;
            }

            set
            {
                priceType_Original = value;
            }
        }

        /// <summary>
        /// price is an int pair, as in ShopGoldExchange.
        /// </summary>
        int price_Original;
        int price_Packing;
        public int price
        {
            get
            {
                if (DataPacking.IsHacking(this.price_Original, this.price_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return price_Original;
            }

            set
            {
                price_Original = value;
                price_Packing = DataPacking.Packing(price_Original);
            }
        }

        /// <summary>
        /// exchageTypeCode and exchageAmount here are separate from the identically named members
        /// of ShopGoldExchange and share no storage with them.
        /// </summary>
        int exchageTypeCode_Original;
        int exchageTypeCode_Packing;
        public int exchageTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.exchageTypeCode_Original, this.exchageTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return exchageTypeCode_Original;
            }

            set
            {
                exchageTypeCode_Original = value;
                exchageTypeCode_Packing = DataPacking.Packing(exchageTypeCode_Original);
            }
        }

        int exchageAmount_Original;
        int exchageAmount_Packing;
        public int exchageAmount
        {
            get
            {
                if (DataPacking.IsHacking(this.exchageAmount_Original, this.exchageAmount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return exchageAmount_Original;
            }

            set
            {
                exchageAmount_Original = value;
                exchageAmount_Packing = DataPacking.Packing(exchageAmount_Original);
            }
        }

        /// <summary>
        /// isShopShow is the single unchecked flag of ShopGuild.
        /// </summary>
        bool isShopShow_Original;
        public bool isShopShow
        {
            get
            {
                return isShopShow_Original;
            }

            set
            {
                isShopShow_Original = value;
            }
        }
    }

    /// <summary>
    /// ShopLevelupPackage holds one level-up package entry. It combines the store identifiers of
    /// ShopGemCharge (productId, clientKey, marketType) with a level value, a purchase limit and
    /// six product type/amount pairs, and ends with a button flag.
    /// </summary>
    [System.Serializable]
    public sealed class ShopLevelupPackage
    {
        /// <summary>
        /// Eight leading properties (generalTypeCode, productId, clientKey, marketType,
        /// characterLv, nameTextKey, descriptionTextCode, popupImageCode), plus priceType and price
        /// (10), plus limitedNum (11), plus six product pairs (23), plus buttonShow (24).
        /// </summary>
        public const int MemberCount = 24;

        /// <summary>
        /// An empty constructor, as in the other classes. Every packed copy stays unset until its
        /// setter runs.
        /// </summary>
        public ShopLevelupPackage()
        {
        }

        /// <summary>
        /// This checked int pattern repeats for every int property in the class.
        /// </summary>
        int generalTypeCode_Original;
        int generalTypeCode_Packing;
        public int generalTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return generalTypeCode_Original;
            }

            set
            {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }

        /// <summary>
        /// productId is an unchecked string, stored as given and returned as given, null included.
        /// </summary>
        string productId_Original;
        public string productId
        {
            get
            {
                return productId_Original;
            }

            set
            {
                productId_Original = value;
            }
        }

        /// <summary>
        /// clientKey here is a separate field from ShopGemCharge.clientKey, even though the shape
        /// is the same.
        /// </summary>
        int clientKey_Original;
        int clientKey_Packing;
        public int clientKey
        {
            get
            {
                if (DataPacking.IsHacking(this.clientKey_Original, this.clientKey_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return clientKey_Original;
            }

            set
            {
                clientKey_Original = value;
                clientKey_Packing = DataPacking.Packing(clientKey_Original);
            }
        }

        int marketType_Original;
        int marketType_Packing;
        public int marketType
        {
            get
            {
                if (DataPacking.IsHacking(this.marketType_Original, this.marketType_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return marketType_Original;
            }

            set
            {
                marketType_Original = value;
                marketType_Packing = DataPacking.Packing(marketType_Original);
            }
        }

        /// <summary>
        /// characterLv is a checked int with no bounds. Nothing here compares it against any
        /// character's actual level.
        /// </summary>
        int characterLv_Original;
        int characterLv_Packing;
        public int characterLv
        {
            get
            {
                if (DataPacking.IsHacking(this.characterLv_Original, this.characterLv_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return characterLv_Original;
            }

            set
            {
                characterLv_Original = value;
                characterLv_Packing = DataPacking.Packing(characterLv_Original);
            }
        }

        /// <summary>
        /// nameTextKey has the same role and pattern as in the other classes. The class has no
        /// second description code, unlike ShopGemCharge.
        /// </summary>
        int nameTextKey_Original;
        int nameTextKey_Packing;
        public int nameTextKey
        {
            get
            {
                if (DataPacking.IsHacking(this.nameTextKey_Original, this.nameTextKey_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return nameTextKey_Original;
            }

            set
            {
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
            }
        }

        int descriptionTextCode_Original;
        int descriptionTextCode_Packing;
        public int descriptionTextCode
        {
            get
            {
                if (DataPacking.IsHacking(this.descriptionTextCode_Original, this.descriptionTextCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return descriptionTextCode_Original;
            }

            set
            {
                descriptionTextCode_Original = value;
                descriptionTextCode_Packing = DataPacking.Packing(descriptionTextCode_Original);
            }
        }

        /// <summary>
        /// popupImageCode is checked, but there is no matching popup flag in this class. The only
        /// bool is buttonShow.
        /// </summary>
        int popupImageCode_Original;
        int popupImageCode_Packing;
        public int popupImageCode
        {
            get
            {
                if (DataPacking.IsHacking(this.popupImageCode_Original, this.popupImageCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return popupImageCode_Original;
            }

            set
            {
                popupImageCode_Original = value;
                popupImageCode_Packing = DataPacking.Packing(popupImageCode_Original);
            }
        }

        /// <summary>
        /// priceType stays unchecked and is of type eEquipType, as elsewhere.
        /// </summary>
        eEquipType priceType_Original;
        public eEquipType priceType
        {
            get
            {
                return priceType_Original;
            }

            set
            {
                priceType_Original = value;
            }
        }

        /// <summary>
        /// price is a float pair here, matching ShopGemCharge rather than the two int-priced
        /// classes.
        /// </summary>
        float price_Original;
        float price_Packing;
        public float price
        {
            get
            {
                if (DataPacking.IsHacking(this.price_Original, this.price_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return price_Original;
            }

            set
            {
                price_Original = value;
                price_Packing = DataPacking.Packing(price_Original);
            }
        }

        /// <summary>
        /// limitedNum is only stored and checked. No count of purchases is kept or compared against
        /// it in this class.
        /// </summary>
        int limitedNum_Original;
        int limitedNum_Packing;
        public int limitedNum
        {
            get
            {
                if (DataPacking.IsHacking(this.limitedNum_Original, this.limitedNum_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return limitedNum_Original;
            }

            set
            {
                limitedNum_Original = value;
                limitedNum_Packing = DataPacking.Packing(limitedNum_Original);
            }
        }

        /// <summary>
        /// The first of six product type/amount pairs, which make up twelve checked ints. As with
        /// the bonus slots, each half is set and verified on its own.
        /// </summary>
        int product1TypeCode_Original;
        int product1TypeCode_Packing;
        public int product1TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.product1TypeCode_Original, this.product1TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product1TypeCode_Original;
            }

            set
            {
                product1TypeCode_Original = value;
                product1TypeCode_Packing = DataPacking.Packing(product1TypeCode_Original);
            }
        }

        /// <summary>
        /// product1Amount accepts any int. Nothing rejects an amount whose type code was never set.
        /// </summary>
        int product1Amount_Original;
        int product1Amount_Packing;
        public int product1Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.product1Amount_Original, this.product1Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product1Amount_Original;
            }

            set
            {
                product1Amount_Original = value;
                product1Amount_Packing = DataPacking.Packing(product1Amount_Original);
            }
        }

        int product2TypeCode_Original;
        int product2TypeCode_Packing;
        public int product2TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.product2TypeCode_Original, this.product2TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product2TypeCode_Original;
            }

            set
            {
                product2TypeCode_Original = value;
                product2TypeCode_Packing = DataPacking.Packing(product2TypeCode_Original);
            }
        }

        int product2Amount_Original;
        int product2Amount_Packing;
        public int product2Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.product2Amount_Original, this.product2Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product2Amount_Original;
            }

            set
            {
                product2Amount_Original = value;
                product2Amount_Packing = DataPacking.Packing(product2Amount_Original);
            }
        }

        int product3TypeCode_Original;
        int product3TypeCode_Packing;
        public int product3TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.product3TypeCode_Original, this.product3TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product3TypeCode_Original;
            }

            set
            {
                product3TypeCode_Original = value;
                product3TypeCode_Packing = DataPacking.Packing(product3TypeCode_Original);
            }
        }

        int product3Amount_Original;
        int product3Amount_Packing;
        public int product3Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.product3Amount_Original, this.product3Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product3Amount_Original;
            }

            set
            {
                product3Amount_Original = value;
                product3Amount_Packing = DataPacking.Packing(product3Amount_Original);
            }
        }

        /// <summary>
        /// The fourth product slot is independent of the others. Clearing it means assigning both
        /// product4 properties.
        /// </summary>
        int product4TypeCode_Original;
        int product4TypeCode_Packing;
        public int product4TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.product4TypeCode_Original, this.product4TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product4TypeCode_Original;
            }

            set
            {
                product4TypeCode_Original = value;
                product4TypeCode_Packing = DataPacking.Packing(product4TypeCode_Original);
            }
        }

        int product4Amount_Original;
        int product4Amount_Packing;
        public int product4Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.product4Amount_Original, this.product4Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product4Amount_Original;
            }

            set
            {
                product4Amount_Original = value;
                product4Amount_Packing = DataPacking.Packing(product4Amount_Original);
            }
        }

        int product5TypeCode_Original;
        int product5TypeCode_Packing;
        public int product5TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.product5TypeCode_Original, this.product5TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product5TypeCode_Original;
            }

            set
            {
                product5TypeCode_Original = value;
                product5TypeCode_Packing = DataPacking.Packing(product5TypeCode_Original);
            }
        }

        int product5Amount_Original;
        int product5Amount_Packing;
        public int product5Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.product5Amount_Original, this.product5Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product5Amount_Original;
            }

            set
            {
                product5Amount_Original = value;
                product5Amount_Packing = DataPacking.Packing(product5Amount_Original);
            }
        }

        /// <summary>
        /// product6 is the last slot. There is no array view, so code that walks all six slots must
        /// name each property.
        /// </summary>
        int product6TypeCode_Original;
        int product6TypeCode_Packing;
        public int product6TypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.product6TypeCode_Original, this.product6TypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product6TypeCode_Original;
            }

            set
            {
                product6TypeCode_Original = value;
                product6TypeCode_Packing = DataPacking.Packing(product6TypeCode_Original);
            }
        }

        /// <summary>
        /// product6Amount is the final checked int in the document.
        /// </summary>
        int product6Amount_Original;
        int product6Amount_Packing;
        public int product6Amount
        {
            get
            {
                if (DataPacking.IsHacking(this.product6Amount_Original, this.product6Amount_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return product6Amount_Original;
            }

            set
            {
                product6Amount_Original = value;
                product6Amount_Packing = DataPacking.Packing(product6Amount_Original);
            }
        }

        /// <summary>
        /// buttonShow is a plain bool with no packed copy, and it is the only unchecked flag in
        /// ShopLevelupPackage.
        /// </summary>
        bool buttonShow_Original;
        public bool buttonShow
        {
            get
            {
                return buttonShow_Original;
            }

            set
            {
                buttonShow_Original = value;
            }
        }        
    }
}

/*
 * Purchase record storing product type and character class as ints, together with a purchase flag
 * and a general type code. The parameterless constructor leaves every field at its default.
 */
using static PelveBex.EvilOfDarkness.Define.Character;


public class PurchaseData
{
	public int productType;
	public int characterClassType;
	public bool isPurchase;
	public int generalTypeCode;

	public PurchaseData()
	{ }

	/// <summary>
	/// Casts the eProductType and eClass arguments to their underlying int values, so the fields
	/// hold those numbers rather than enum values.
	/// </summary>
	public PurchaseData(eProductType productType, eClass characterClassType, bool isPurchase, int generalTypeCode)
	{
		this.productType = (int)productType;
		this.isPurchase = isPurchase;
		this.generalTypeCode = generalTypeCode;
		this.characterClassType = (int)characterClassType;
	}
}

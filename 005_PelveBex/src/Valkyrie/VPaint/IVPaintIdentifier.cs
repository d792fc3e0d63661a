/*
 * Identity contract: implementers decide equality with another identifier through IsEqualTo.
 */
namespace Valkyrie.VPaint
{
	public interface IVPaintIdentifier
	{
		bool IsEqualTo(IVPaintIdentifier obj);
	}
}

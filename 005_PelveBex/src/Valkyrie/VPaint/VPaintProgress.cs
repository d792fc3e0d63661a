/*
 * Float progress with a message; the layer form also carries a VPaintLayer result.
 */
namespace Valkyrie.VPaint
{
	public struct VPaintLayerProgress
	{
		public float progress;
		public string message;
		public VPaintLayer result;
	}

	public struct VPaintProgress
	{
		public float progress;
		public string message;
	}
}

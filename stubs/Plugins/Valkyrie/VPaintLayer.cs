// Stands in for Valkyrie VPaint's layer (Valkyrie.VPaint.VPaintLayer), which VPaintLayerProgress in part 005 names but no file holds.
namespace Valkyrie.VPaint
{
    public class VPaintLayer { }
}

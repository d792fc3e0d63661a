/*
 * Lays out one pixel-perfect UISprite per sprite in an atlas inside a UITable, then sizes a frame
 * texture around the result and places the atlas name label above it. SetAtlas builds the sprites,
 * forces the table layout at once and reads the resulting local positions to compute the frame
 * size.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EodTestAtlasCorner : MonoBehaviour
{
    public UITable table;
    public UILabel label;
    public UITexture textureLine;

    private UIAtlas atlas;
    private List<UISprite> sprites;

    public void SetAtlas(UIAtlas atlas)
    {
        label.text = atlas.name;
        List<Transform> trSpriteCorners = new List<Transform>();
        Vector2 vSpriteSize = Vector2.zero;
        foreach (string spriteName in atlas.GetListOfSprites())
        {
            GameObject temp = new GameObject();
            temp.transform.parent = table.transform;
            temp.transform.localPosition = Vector3.one;
            trSpriteCorners.Add(temp.transform);

            UISprite s = temp.AddComponent<UISprite>();
            s.atlas = atlas;
            s.spriteName = spriteName;
            s.MakePixelPerfect();
            temp.name = spriteName;

            // The largest sprite is picked by width plus height, and its own width and height are
            // kept together: a 100x10 sprite (110) beats a 50x50 one (100).
            int spriteSize = s.width + s.height;
            if (spriteSize > vSpriteSize.x + vSpriteSize.y)
            {
                vSpriteSize = new Vector2(s.width, s.height);
            }
        }

        table.repositionNow = true;
        table.Reposition();

        if (trSpriteCorners.Count > 4)
        {
            float fLineWidth = trSpriteCorners[4].transform.localPosition.x - trSpriteCorners.First().transform.localPosition.x;
            float fLineHeight = trSpriteCorners.First().transform.localPosition.y - trSpriteCorners.Last().transform.localPosition.y;
            textureLine.width = (int) (fLineWidth + vSpriteSize.x);
            textureLine.height = (int) (fLineHeight + vSpriteSize.y);
        }
        else
        {
            // With four or fewer sprites, three sprites whose largest is 64x32 give a 192x42 frame
            // and a label at y = 51.
            textureLine.width = (int) (vSpriteSize.x * trSpriteCorners.Count);
            textureLine.height = (int) vSpriteSize.y + 10;
        }

        label.gameObject.transform.localPosition = new Vector2(0, textureLine.height / 2f + 30f);
    }
}

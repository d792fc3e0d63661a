/*
 * On Awake, loads the texture at folder plus tentureName from Resources and assigns it to this
 * renderer's own material instance; if the load fails, the material is left with no main texture.
 */
using UnityEngine;

public class EodResourceTexture : MonoBehaviour
{
	public string folder = "GameData/Test/";
	public string tentureName = "castle_flag_01";

	void FindRenderer()
	{
		Renderer renderer = transform.GetComponent<Renderer>() ;
		if(renderer != null)
		{
			Material material = renderer.material ;
			Texture texture   = material.mainTexture ;		
			texture = null ;
			texture = Resources.Load(folder+tentureName) as Texture ;
			material.mainTexture = texture ;
		}
	}
	public void Awake()
	{
		FindRenderer() ;
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{	
	}
}

/*
 * Writes UV offsets and a tint colour into a mesh's material every LateUpdate, in edit mode as
 * well as in play. In play it changes the renderer's own material instance, and in the editor it
 * changes the shared material. For certain shaders, Start first copies the material's current tint
 * into ColorOffset so the default white does not replace it.
 */
using UnityEngine;

#pragma warning disable 219

[ExecuteInEditMode]
[System.Serializable]
public class EodEffectUV : MonoBehaviour {
	[HideInInspector]
	public Vector2	MainUVOffset		= new Vector2();
	[HideInInspector]
	public Vector2	SubUVOffset		= new Vector2();
	
	[HideInInspector]
	public Color	ColorOffset		= new Color(1,1,1,1);

	/// <summary>
	/// An empty name skips that texture offset, and an empty TintColorName skips the colour write.
	/// </summary>
	public string	SubTextureName	= "_Detail";
	public string	TintColorName	= "_TintColor";
	[HideInInspector]
	public Material material		= null;

	void Start()
	{	
		MeshRenderer	meshRenderer = gameObject.GetComponent<MeshRenderer>();
		if( null == meshRenderer ) { return ; }

		// Outside play mode the shared material is edited, so those changes affect every renderer
		// that uses it.
		if( Application.isPlaying == true )
			material = meshRenderer.material;
		else
			material = meshRenderer.sharedMaterial;
		
		if( null == material ) { return; }
		
		material.mainTextureOffset = MainUVOffset;
		
		// This must run before the SetColor below; otherwise the white default would overwrite the
		// material's tint.
		PresetTintColor();
		
		if( string.IsNullOrEmpty( SubTextureName ) == false )
			material.SetTextureOffset(SubTextureName, SubUVOffset);
				
		if( string.IsNullOrEmpty( TintColorName ) == false )
			material.SetColor(TintColorName, ColorOffset);
	}
	
	void LateUpdate()
	{
		UpdateUV();
	}
	
	void UpdateUV()
	{
		// material stays null when Start found no MeshRenderer, so updates then do nothing.
		if( null == material ) { return; }
		
		material.mainTextureOffset = MainUVOffset;

		if( string.IsNullOrEmpty( SubTextureName ) == false )
			material.SetTextureOffset(SubTextureName, SubUVOffset);
		
		if( string.IsNullOrEmpty( TintColorName ) == false )
			material.SetColor(TintColorName, ColorOffset);
	}
	
	void PresetTintColor()
	{
		if( null == material ) { return ; }
		if( null == material.shader ) { return ; }
		
		if( material.shader.name == "Mobile/Additive Detail" || material.shader.name == "Mobile/Additive Detail_Front" ||
			material.shader.name == "Mobile/Alpha opacity" || material.shader.name == "Mobile/Alpha opacity Detail" || material.shader.name == "Mobile/Alpha opacity Detail_OneSide" ||
			material.shader.name == "Mobile/Particles/Additive" || material.shader.name == "Mobile/Particles/Additive Culled" || material.shader.name == "Mobile/Particles/Alpha Blended" ||
			material.shader.name == "PelveBex/RimLight")
			ColorOffset = material.GetColor(TintColorName);
	}
}

/*
 * Drives a fire sprite-sheet shader on whichever SpriteRenderer or UI Image is on the same
 * GameObject, and checks the SpriteRenderer first every time. OnEnable gives the renderer a
 * material and binds the FireSheet texture from Resources. That material is either a new one built
 * from the fire shader, or ForceMaterial switched to that shader. While ActiveChange is set,
 * Update then pushes the inspector values into that material every frame. ShaderChange records
 * whether ForceMaterial is the one applied, so Update can swap between it and a fresh material
 * when ForceMaterial is set or cleared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[Serializable]
public class FireSpriteSheet : MonoBehaviour
{
	/// <summary>
	/// Update sends 1 - _Alpha to the shader, so the default 1 arrives as 0 and 0.25 arrives as
	/// 0.75.
	/// </summary>
	[HideInInspector]
	[Range( 0.0f, 1f )]
	public float _Alpha = 1f;
	[HideInInspector]
	[Range( 64, 256 )]
	public float _Value1 = 64;
	[HideInInspector]
	[Range( 0, 2 )]
	public float _Value2 = 1;
	[HideInInspector]
	[Range( 0, 1f )]
	public float _Value3 = 1;
	[HideInInspector]
	public float _Value4;
	[HideInInspector]
	public bool _AutoScrollX;
	[Range( 0, 10 )]
	[HideInInspector]
	public float _AutoScrollSpeedX;
	[HideInInspector]
	public bool _AutoScrollY;
	[Range( 0, 10 )]
	[HideInInspector]
	public float _AutoScrollSpeedY;


	/// <summary>
	/// Update only ever writes 0 or 1 here: 0 means ForceMaterial is not applied yet, and 1 means
	/// it is.
	/// </summary>
	[HideInInspector]
	public int ShaderChange = 0;
	/// <summary>
	/// When this is set, its own shader is overwritten with the fire shader, so every other user of
	/// this material asset sees that change too.
	/// </summary>
	[HideInInspector]
	public Material ForceMaterial;

	[HideInInspector]
	public bool ActiveChange = true;

	[HideInInspector]
	public Texture2D __MainTex2;

	string shader = "ts/anim/FireSheet";

	/// <summary>
	/// Set after the first active Update, whether or not an atlas vector was sent, so the atlas
	/// lookup runs once; Start, OnEnable and a new fire material clear it so the next Update
	/// uploads again.
	/// </summary>
	public bool _setAtlases = false;

	Material tempMaterial;

	Material defaultMaterial;

	Image CanvasImage;


	void Awake ()
	{
		if (gameObject.GetComponent<Image> () != null) {
			CanvasImage = gameObject.GetComponent<Image> ();
		}
	}

	// Use this for initialization
	void Start ()
	{
		

		__MainTex2 = Resources.Load ( "FireSheet" ) as Texture2D;

		ShaderChange = 0;

		if (gameObject.GetComponent<SpriteRenderer> () != null) {
			GetComponent<Renderer>().sharedMaterial.SetTexture( "_MainTex2", __MainTex2 );
		} else if (gameObject.GetComponent<Image> () != null) {
			CanvasImage.material.SetTexture( "_MainTex2", __MainTex2 );
		}

		_setAtlases = false;

		
	}

	public void CallUpdate()
	{
		Update();
	}

	// Update is called once per frame
	void Update ()
	{

		// Each entry point re-fetches the Image while the cached reference is empty, because the
		// later branches dereference CanvasImage with no null check.
		if (gameObject.GetComponent<Image> () != null && CanvasImage == null) {
			CanvasImage = gameObject.GetComponent<Image> ();
		}

		if ( ShaderChange == 0 && ForceMaterial != null )
		{

			ShaderChange = 1;


			if ( tempMaterial != null ) DestroyImmediate( tempMaterial );


			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				GetComponent<Renderer>().sharedMaterial = ForceMaterial;
			} else if (gameObject.GetComponent<Image> () != null) {
				CanvasImage.material = ForceMaterial;
			}
			ForceMaterial.hideFlags = HideFlags.None;


			ForceMaterial.shader = Shader.Find(shader);
			

		}



		// ForceMaterial was cleared after being applied, so a new fire material takes its place
		// and the flag returns to 0; setting ForceMaterial again re-enters the branch above.
		if ( ForceMaterial == null && ShaderChange == 1 )
		{
			if ( tempMaterial != null ) DestroyImmediate( tempMaterial );
			tempMaterial = new Material( Shader.Find(shader) );
			tempMaterial.hideFlags = HideFlags.None;
			tempMaterial.SetTexture( "_MainTex2", __MainTex2 );
			_setAtlases = false;

			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				GetComponent<Renderer>().sharedMaterial = tempMaterial;
			} else if (gameObject.GetComponent<Image> () != null) {
				CanvasImage.material = tempMaterial;
			}

			ShaderChange = 0;
		}




		if ( ActiveChange )
		{
			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				GetComponent<Renderer>().sharedMaterial.SetFloat( "_Alpha", 1f-_Alpha );
				GetComponent<Renderer>().sharedMaterial.SetFloat( "_Value1", _Value1 );
				GetComponent<Renderer>().sharedMaterial.SetFloat( "_Value2", _Value2 );
				GetComponent<Renderer>().sharedMaterial.SetFloat( "_Value3", _Value3 );
				GetComponent<Renderer>().sharedMaterial.SetFloat( "_Value4", _Value4 );
				// Sends 1.25 when the game runs faster than normal and 1 otherwise; for example,
				// timeScale 2 sends 1.25, and timeScale 1 or 0.5 sends 1.
				GetComponent<Renderer>().sharedMaterial.SetFloat("_TimeS", Time.timeScale > 1 ? 1.25f : 1f);
				if (!_setAtlases) {
					
					// Only sprites cut from an atlas get the sub-rectangle UVs; other sprites keep
					// whatever _TexcoordAtlas the material already holds.
					if (TextureHelper.IsSubTexture(gameObject.GetComponent<SpriteRenderer>())) {
						GetComponent<Renderer> ().sharedMaterial.SetVector ("_TexcoordAtlas", TextureHelper.GetUvInAtlasVector4 (GetComponent<SpriteRenderer> ()));

					}
					_setAtlases = true;
				}
			} else if (gameObject.GetComponent<Image> () != null) {
				CanvasImage.material.SetFloat( "_Alpha", 1f-_Alpha );
				CanvasImage.material.SetFloat( "_Value1", _Value1 );
				CanvasImage.material.SetFloat( "_Value2", _Value2 );
				CanvasImage.material.SetFloat( "_Value3", _Value3 );
				CanvasImage.material.SetFloat( "_Value4", _Value4 );
				CanvasImage.material.SetFloat("_TimeS", Time.timeScale > 1 ? 1.25f : 1f);
				if (!_setAtlases) {
					if (TextureHelper.IsSubTexture(gameObject.GetComponent<Image>())) {
						CanvasImage.material.SetVector ("_TexcoordAtlas", TextureHelper.GetUvInAtlasVector4 (gameObject.GetComponent<Image> ()));
					}
					_setAtlases = true;
				}
			}
		}

	}


	void OnDestroy()
	{

		if (gameObject.GetComponent<Image> () != null && CanvasImage == null) {
			CanvasImage = gameObject.GetComponent<Image> ();
		}

		// While editing outside play mode the default material goes back on the renderer; during
		// play both of this component's materials are destroyed with it.
		if ( !Application.isPlaying  &&  Application.isEditor  )
		{
		
			if ( tempMaterial != null ) DestroyImmediate( tempMaterial );



			if ( gameObject.activeSelf  &&  defaultMaterial != null )
			{


				if (gameObject.GetComponent<SpriteRenderer> () != null) {
					GetComponent<Renderer>().sharedMaterial = defaultMaterial;
					GetComponent<Renderer>().sharedMaterial.hideFlags = HideFlags.None;
				} else if (gameObject.GetComponent<Image> () != null) {
					CanvasImage.material = defaultMaterial;
					CanvasImage.material.hideFlags = HideFlags.None;
				}

			}
	
		}
		else
		{
			Destroy( tempMaterial );
			Destroy( defaultMaterial );
		}

	}

	void OnDisable()
	{
		if (gameObject.GetComponent<Image> () != null && CanvasImage == null) {
			CanvasImage = gameObject.GetComponent<Image> ();
		}

		

		// activeSelf is still true when only this component is disabled, so the default material
		// comes back then; when the whole GameObject is deactivated, the fire material stays on
		// the renderer.
		if ( gameObject.activeSelf  &&  defaultMaterial != null )
		{
			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				GetComponent<Renderer>().sharedMaterial = defaultMaterial;
				GetComponent<Renderer>().sharedMaterial.hideFlags = HideFlags.None;
			} else if (gameObject.GetComponent<Image> () != null) {
				CanvasImage.material = defaultMaterial;
				CanvasImage.material.hideFlags = HideFlags.None;
			}
		}


	}




	void OnEnable()
	{
		if (gameObject.GetComponent<Image> () != null && CanvasImage == null) {
			CanvasImage = gameObject.GetComponent<Image> ();
		}

		if ( defaultMaterial == null )
		{
			defaultMaterial = new Material( Shader.Find("Sprites/Default") );
		}

		_setAtlases = false;



		if ( ForceMaterial == null )
		{

			ActiveChange = true;

			if ( tempMaterial != null ) DestroyImmediate( tempMaterial );
			tempMaterial = new Material( Shader.Find( shader ) );
			tempMaterial.hideFlags = HideFlags.None;
	
			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				GetComponent<Renderer>().sharedMaterial = tempMaterial;
			} else if (gameObject.GetComponent<Image> () != null) {
				CanvasImage.material = tempMaterial;
			}

			__MainTex2 = Resources.Load ( "FireSheet") as Texture2D;

        
		}
		else
		{

			ForceMaterial.shader = Shader.Find( shader );
			ForceMaterial.hideFlags = HideFlags.None;
            
			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				GetComponent<Renderer>().sharedMaterial = ForceMaterial;
			} else if (gameObject.GetComponent<Image> () != null) {
				CanvasImage.material = ForceMaterial;
			}

			__MainTex2 = Resources.Load ( "FireSheet" ) as Texture2D;
        
		}


		// Skipped when the Resources load found nothing. Repeat wrapping lets the shader sample
		// the sheet with UVs outside 0..1.
		if ( __MainTex2 )
		{

			__MainTex2.wrapMode = TextureWrapMode.Repeat;

			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				GetComponent<Renderer>().sharedMaterial.SetTexture( "_MainTex2", __MainTex2 );
			} else if (gameObject.GetComponent<Image> () != null) {
				CanvasImage.material.SetTexture( "_MainTex2", __MainTex2 );
			}
		}
	}


}

/*
 * Scrolls a texture endlessly by moving its material offset each tick by per-axis speeds, with
 * optional jump-back zones, brightness, an alpha mask and additive or alpha blending. OnEnable
 * builds the InfiniteMove2 material once, puts it on the renderer through RendererWrapper and
 * applies the mask and blend settings. Update2 then writes offset, scale and brightness into that
 * material.
 */
using UnityEngine;
using Assets.External_Assets.DORDELIX.core;

public class InfiniteMove : UpdateInEditor
{
	public float _OffsetXSpeed;
	public float _OffsetYSpeed;
	public float _OffsetX;
	public float _OffsetY;
	public Vector2 ZoneY;
	public Vector2 ZoneX;
	public float _ScaleX = 1.0f;
	public float _ScaleY = 1.0f;
	public float _Brightness = 1.0f;
	public Texture2D _Mask;

	public bool _BlendModeAdd;

	Color? m_Inicialized;

	RendererWrapper m_RendererWrapper;

	Material m_Material;


	
	public const string    _MainTex             = "_MainTex";
	public const string    _MainTex2            = "_MainTex2";
	public const string    K_ALPHA_MASK         = "ALPHA_MASK";
	public const string    _OffsetXKey          = "_OffsetX";
	public const string    _OffsetYKey          = "_OffsetY";
	public const string    _BrightnessKey       = "_Brightness";

	
	
	/// <summary>
	/// Mask and blend are applied only here, from OnEnable, so changes to _Mask or _BlendModeAdd
	/// take effect on the next enable.
	/// </summary>
	private void Refresh(){
		  
		
			if(_Mask != null){
				m_Material.EnableKeyword(K_ALPHA_MASK);
				m_Material.SetTexture(_MainTex2, _Mask);
				
			}
			else{
				m_Material.DisableKeyword(K_ALPHA_MASK);
			}

		// Both modes keep SrcAlpha as the source factor; only the destination factor changes, from
		// OneMinusSrcAlpha for normal blending to One for additive.
		if (!_BlendModeAdd) {
			m_Material.SetInt("MySrcMode", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
			m_Material.SetInt("MyDstMode", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
		} else {
			m_Material.SetInt("MySrcMode", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
			m_Material.SetInt("MyDstMode", (int)UnityEngine.Rendering.BlendMode.One);
		}


	}


	protected override void OnEnable(){


		if(m_Material == null){
			m_Material = new Material(Shader.Find("ts/anim/InfiniteMove2"));
		}



		if (m_RendererWrapper == null) {
			m_RendererWrapper = new RendererWrapper ();
			m_RendererWrapper.SetGameObject (gameObject);
		}

		m_RendererWrapper.SetMaterial (m_Material);

		m_Inicialized = default(Color);



		base.OnEnable ();

		Refresh ();
	}


	void OnDestroy(){

		if (m_Inicialized.HasValue) {
			m_RendererWrapper.SetMaterial (SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
			m_RendererWrapper = null;
			DestroyImmediate (m_Material);

		}



	}

	protected override void OnDisable(){
		m_RendererWrapper.SetMaterial (SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
		base.OnDisable ();
	}

	protected override void Update2()
	{
		float 	deltaTime = GetDeltaTime ();

		_OffsetX += deltaTime * _OffsetXSpeed;
		_OffsetY += deltaTime * _OffsetYSpeed;

		// Equal zone ends turn wrapping off. Otherwise the offset jumps to y once it passes x in
		// its direction of travel; for example, ZoneX (1, 0) at speed 0.5 climbs past 1 in about
		// two seconds and then restarts at 0.
		if (ZoneX.x != ZoneX.y) {
			if (_OffsetXSpeed > 0) {
				if (_OffsetX > ZoneX.x) {
					_OffsetX = ZoneX.y;
				}
			}
			else if (_OffsetXSpeed < 0) {
				if (_OffsetX < ZoneX.x) {
					_OffsetX = ZoneX.y;
				}
			}
		}


		if (ZoneY.x != ZoneY.y) {
			if (_OffsetYSpeed > 0) {
				if (_OffsetY > ZoneY.x) {
					_OffsetY = ZoneY.y;
				}
			}
			else if (_OffsetYSpeed < 0) {
				if (_OffsetY < ZoneY.x) {
					_OffsetY = ZoneY.y;
				}
			}
		}


		m_Material.SetFloat (_BrightnessKey, _Brightness);
		m_Material.SetTextureOffset (_MainTex, new Vector2 (_OffsetX, _OffsetY));
		m_Material.SetTextureOffset (_MainTex, new Vector2 (_OffsetX, _OffsetY));
		m_Material.SetTextureScale (_MainTex, new Vector2 (_ScaleX, _ScaleY));
	}
}

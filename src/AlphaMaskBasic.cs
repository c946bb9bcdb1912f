/*
 * Gives this object's renderer its own material built from the ts/AlphaMaskRepeat shader, feeds it
 * the mask texture and a blend pair, then scrolls the mask by adding speed times delta time to
 * both offsets on every Update2 call. OnEnable builds the material and wrapper before Refresh
 * writes the blend settings; OnDisable and OnDestroy put the shared default material back, and
 * only OnDestroy frees the material.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Assets.External_Assets.DORDELIX.core;

public class AlphaMaskBasic : UpdateInEditor {

	//sin se recomienda mascaras tiled horizontal. 

	private RendererWrapper 	m_RendererWrapper;
	private Material			m_Material;

	public Texture2D 			_Mask;
	public float				_OffsetXSpeed;
	public float				_OffsetYSpeed; 
	public float				_OffsetX;
	public float				_OffsetY;
	public bool					_BlendModeAdd;

	/// <summary>
	/// Used only as a flag: non-null once OnEnable has run, so OnDestroy skips teardown for an
	/// object that was never enabled.
	/// </summary>
	private Color?				m_Inicialized;
	
	public AlphaMaskBasic()
	{ 
	}

	private void Refresh()
	{
		m_Material.SetTexture("_MainTex2",_Mask);
		
		// Normal alpha blending weights the background by one minus source alpha; the additive
		// pair keeps the whole background and adds the masked colour, so the result can only get
		// brighter.
		if(!_BlendModeAdd)
		{//Transparent normal
			//http://wiki.unity3d.com/index.php?title=Blend_Modes
			m_Material.SetInt("MySrcMode",(int)BlendMode.SrcAlpha); 		//case 1: override 
			m_Material.SetInt("MyDstMode",(int)BlendMode.OneMinusSrcAlpha);// case 2: blend 

		}
		else
		{
			m_Material.SetInt("MySrcMode",(int)BlendMode.SrcAlpha);// only blend with brightnes background
			m_Material.SetInt("MyDstMode",(int)BlendMode.One);

		}
	}

    protected override void OnEnable()
	{
		if(m_Material == null)  
		{ 
			m_Material = new Material(Shader.Find("ts/AlphaMaskRepeat")); 
			
		}

		if(m_RendererWrapper == null) 
		{
			m_RendererWrapper = new RendererWrapper();
			m_RendererWrapper.SetGameObject(this.gameObject);
		}

		m_RendererWrapper.SetMaterial(m_Material);
		
		m_Material.SetTexture("_MainTex2",_Mask);

		m_Inicialized = new Color();

		base.OnEnable();
		
		Refresh();
	    
	}
	
	
	private void OnDestroy()
	{
		if(m_Inicialized != null )
		{
			m_RendererWrapper.SetMaterial(Assets.External_Assets.DORDELIX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
			m_RendererWrapper = null;
			DestroyImmediate(m_Material);
		}
	}

	protected override void OnDisable()
	{
		m_RendererWrapper.SetMaterial(Assets.External_Assets.DORDELIX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
		base.OnDisable();

	}

	protected override void Update2()
	{
		float dT = GetDeltaTime();

		// Offsets grow without wrapping: a speed of 0.5 with a 0.02 delta adds 0.01 per call.
		_OffsetX += dT*_OffsetXSpeed;
		_OffsetY += dT*_OffsetYSpeed;

		m_Material.SetFloat("_OffestX",	_OffsetX);
		m_Material.SetFloat("_OffestY",	_OffsetY);
	}	
}

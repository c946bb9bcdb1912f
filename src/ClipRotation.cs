/*
 * Gives this object's renderer its own material from the ts/anim/ClipRotation shader, writes the
 * clip height once in Refresh at enable time, and on every Update2 call adds speed times delta
 * time to the rotation and pushes it to the material. Disabling or destroying puts the shared
 * default material back.
 */
using UnityEngine;
using Assets.External_Assets.DORDELIX.core;

public class ClipRotation : UpdateInEditor {

	private RendererWrapper     m_RendererWrapper;
	private Material			m_Material;

	public float				_RotationSpeed;
	public float				_ClipY;
	public float				_Rotation;

	private Color?				m_Inicialized;

	public ClipRotation()
	{ 
	}
	private void Refresh()
	{
		// _ClipY is only sent here, so changing it later has no effect until the component is
		// enabled again.
		m_Material.SetFloat("_ClipY",_ClipY);
	}

	protected override void OnEnable()
	{
		if(m_Material == null)  
		{ 
			m_Material = new Material(Shader.Find("ts/anim/ClipRotation"));
		}
		
		if(m_RendererWrapper == null) 
		{
			m_RendererWrapper = new RendererWrapper();
			m_RendererWrapper.SetGameObject(this.gameObject);
		}

		m_RendererWrapper.SetMaterial(m_Material);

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
		_Rotation += dT*_RotationSpeed;
		m_Material.SetFloat("_Rotation",	_Rotation);
 
	}	
}

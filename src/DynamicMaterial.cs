/*
 * Keeps a set of colour and effect settings for one renderer, pushes them into a DynamicShaderCore
 * and hands the resulting material to the renderer through a RendererWrapper. Init lazily builds
 * both helpers and must run before any setter, since each setter writes straight to them; OnEnable
 * calls Init and then Refresh for a full push. Each public setter stores one field, forwards it to
 * the shader core and reassigns the material, while Refresh resends every field and can repeat
 * each frame when _RefreshPropertyInUpdate is set. Disabling swaps the renderer back to the
 * wrapper's default material.
 */
using UnityEngine;
using System;
using Assets.External_Assets.DORDELIX.core;

[ExecuteInEditMode]

public class DynamicMaterial : MonoBehaviour {

   [Header("Blend Mode (0-None,1-Normal,2-Add)")]
    [Range(0,2)]	    public int      _BlendMode = 1;
    [Range(0,1)]        public float    _Grey;
    [Range(-1,1)]       public float    _Hue;
                        public Color    _Color = new Color(1,1,1,1);
    [Range(-1,1)]       public float    _Brightness;
    [Range(-1,1)]       public float    _BrightnessM;
    [Range(1,10)]       public float    _Contrast = 1;
                        public bool     _Shiny = false;
    [Range(0,1)]        public float    _Clip = 1;

                        /// <summary>
                        /// Derived, not edited: each Refresh overwrites it from whether the
                        /// renderer's texture is a subtexture.
                        /// </summary>
                        private bool    m_Atlas = false;

                        public bool    _MaskGuiMode = false;
                       
                        /// <summary>
                        /// When true, Update resends every setting each frame, so edits to the
                        /// public fields show without calling a setter.
                        /// </summary>
                        public bool    _RefreshPropertyInUpdate = false;
                        public bool    _ForceColor;

                        protected DynamicShaderCore      m_dynamicShader;
                        protected RendererWrapper	     m_RendererWrapper;
                        
                        /// <summary>
                        /// Used only as a flag: non-null once Init has run, and cleared again at
                        /// the end of OnDestroy.
                        /// </summary>
                        private Color?    m_Inicialized;
                        
	
	                private void Refresh()
                        {
                            // Atlas state is queried again on every refresh, and coordinates are
                            // only sent when the texture is part of an atlas.
                            m_Atlas = m_RendererWrapper.IsSubtexture();
                            m_dynamicShader.SetAtlas(m_Atlas);
                            if (m_Atlas) m_dynamicShader.SetAtlasCoords(m_RendererWrapper.GetTextureCoords());
                
                            m_dynamicShader.SetBlendMode(_BlendMode);
                            m_dynamicShader.SetGrey(_Grey);
                            m_dynamicShader.SetHue(_Hue);
                            m_dynamicShader.SetColor(_Color, _ForceColor);
                            m_dynamicShader.SetBrightness(_Brightness);
                            m_dynamicShader.SetBrightnessMultiply(_BrightnessM);
                            m_dynamicShader.SetContrast(_Contrast);
                            m_dynamicShader.SetShiny(_Shiny);
                            m_dynamicShader.SetClip(_Clip);
                            m_dynamicShader.SetMask(_MaskGuiMode);
 
                          
                            // The material is reassigned after all values are set, and the colour
                            // goes to the renderer as well as into the shader.
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                            m_RendererWrapper.SetColor(_Color);
                           
                        }

                        //-----------------------------------------------------------------------------------------------


                        public void SetBlendMode(int type)
                        {
                            // Each setter follows the same pattern of keeping the field, updating
                            // the shader core and reassigning the material; none of them clamps to
                            // the inspector Range, so out-of-range values pass straight through.
                            _BlendMode = type;
                            m_dynamicShader.SetBlendMode(_BlendMode);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                        }
                	    public void SetHue(float hue)
                        {
            
                            _Hue = hue;
                            m_dynamicShader.SetHue(_Hue);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                        }
                        public void SetGrey(float grey)
                        {
                            _Grey = grey;
                            m_dynamicShader.SetGrey(_Grey);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                        }

                        public void SetColor(Color color)
                        {
                            _Color = color;
                            m_dynamicShader.SetColor(_Color, _ForceColor);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                            m_RendererWrapper.SetColor(_Color);
                        }
                        public void SetAlpha(float alpha)
                        {
                            // Keeps the RGB channels and replaces only alpha: (1, 0.5, 0.2, 1)
                            // with alpha 0.3 becomes (1, 0.5, 0.2, 0.3).
                            _Color = new Color(_Color.r,_Color.g,_Color.b,alpha);
                            m_dynamicShader.SetColor(_Color, _ForceColor);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                            m_RendererWrapper.SetColor(_Color);

                        }

                        /// <summary>
                        /// With setVariable false the value reaches the shader but _Brightness
                        /// keeps its stored base, which lets the animator add a temporary offset to
                        /// that base each frame without compounding it.
                        /// </summary>
                        public void SetBrightness(float brightnesss,bool setVariable = true)
                        {
                            if(setVariable)_Brightness = brightnesss;
                            m_dynamicShader.SetBrightness(brightnesss);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                            
                        }

                        /// <summary>
                        /// Same split as SetBrightness: passing false changes only what the shader
                        /// shows and leaves _BrightnessM untouched.
                        /// </summary>
                        public void SetBrightnessMultiply(float brightnessM,bool setVariable = true)
                        {
                            if(setVariable)_BrightnessM = brightnessM;
                            m_dynamicShader.SetBrightnessMultiply(brightnessM);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                            
                        }

                        public void SetContrast(float contrast)
                        {
                            _Contrast = contrast;
                            m_dynamicShader.SetContrast(contrast);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                            
                        }

                        public void SetClip(float clip)
                        {
                            _Clip = clip;
                            m_dynamicShader.SetClip(clip);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
                            
                        }

                        public void SetMaskGui(bool mask)
                        {
                            _MaskGuiMode = mask;
                            m_dynamicShader.SetMask(mask);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());

                        }

                        public void SetShiny(bool shiny)
                        {
                            _Shiny = shiny;
                            m_dynamicShader.SetShiny(shiny);
                            m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());

                        }

                        public Material GetMaterial()
                        {
                            return m_dynamicShader.GetMaterial();

                        }

                        /// <summary>
                        /// Assigning through this property goes via SetColor, so the shader and
                        /// renderer colour update too, unlike writing _Color directly.
                        /// </summary>
                        public Color Color
                        {
                            get { return _Color; }
                            set {SetColor(value);}
                        }
                        //-----------------------------------------------------------------------------------------------
                      
           
                        void OnEnable()
                        {

                            Init();
                            Refresh();
                            	
                        } 

                        /// <summary>
                        /// Public and repeatable so other components can call it before using the
                        /// setters, even if this component's OnEnable has not run yet.
                        /// </summary>
                        public void Init()
                        {
                            if (m_Inicialized == null)  m_Inicialized = new Color(); 
            
                            if (m_dynamicShader == null)	m_dynamicShader = new DynamicShaderCore();

                            if(m_RendererWrapper == null)
                            {
                                m_RendererWrapper = new RendererWrapper();
                                m_RendererWrapper.SetGameObject(this.gameObject);
                            }
                        }
                       

                        protected void OnDisable()
                        {
                            // Relies on Init having created the wrapper; the settings fields are
                            // left as they are, so re-enabling restores the effect through
                            // Refresh.
                            m_RendererWrapper.SetMaterialDefault();

                        }
	




                        void OnDestroy()
	                    {
                                // Teardown is skipped when Init never ran; otherwise the default
                                // material is restored and both helpers are dropped.
                                if(m_Inicialized != null )
                                {
                                    m_RendererWrapper.SetMaterialDefault();
                                    m_RendererWrapper = null;
                                    m_dynamicShader = null;
                            } 

                            m_Inicialized = null;
	
	                    }


 
                        void Update () 
                        {

                            // Without this flag the settings are only pushed on enable or through
                            // the setters.
                            if(_RefreshPropertyInUpdate)
                            {
                                Refresh();
                            }
                     

                        }
}

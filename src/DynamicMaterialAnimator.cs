/*
 * Animates a brightness offset and a moving shine on the DynamicMaterial of the same object, each
 * timed by its own ProgressTWithSequence. Every Update2 call advances both sequences, turns
 * progress into a brightness offset or a shine distortion, and writes it through DynamicMaterial
 * setters that leave the stored base values alone and through a ShinyWrapper. Refresh re-arms both
 * animations and the completion flags; OnEnable and the two reset methods call it. SIGNAL_COMPLTED
 * fires once per Refresh when each enabled animation has finished, and OnDisable restores the base
 * brightness and turns the shine off.
 */
using UnityEngine;
using System;
using Assets.External_Assets.DORDELIX;


[RequireComponent(typeof(DynamicMaterial))]

public class DynamicMaterialAnimator : UpdateInEditor {

    public enum ANIMATION_TYPE{SIN = 0,BLINK = 1,DIGITAL = 2}

    	[Header("Brigthness Anim")]
        public bool                                     _AutoAnimationBrightness;

        public ANIMATION_TYPE                           _BrightnessType;

        public bool                                     _BrightnessM;

        [Range(0.025f,3)]   public   float              _SpeedBrightness = 1;
                            public   int                _RepeatsBrightness = -1;
                            public   Vector2            _BrightnessOverride = new Vector2(0,1);
                            public   float              _FirstDelayBrightness;
                            public   float              _DelayBrightness;
                            public   int                _RepeatSequenceBrightness;
                            public   float              _TimesSequenceDelayBrightness;


        [Header("Shiny Anim")]
        public bool                                     _AutoAnimationShiny;
        
        [Range(0,1)]               public float              _LightSize = 0.25f;
        [Range(0,5)]               public float              _Intensity = 1;
        [Range(-1,1)]              public float              _OnlyLight;
        [Range(-1,1)]              public float              _LightBump = .18f;
        [Range(1.5f,-1.5f)]        public float              _Distortion;
        [Range(0,3)]               public int                _ShinyType;
                                   public bool               _AnimateColor;
                                   public Color              _ColorShiny = new Color(1,1,1,1);
                                   public Color              _ColorShiny2 = new Color(1,1,1,1);
                                   public Texture2D          _OverrideShinyType;

        [Range(0.025f, 3)]                  public   float  _SpeedShiny = 1;
                                            public   int    _RepeatsShiny = -1;
                                            public   Vector2 _ShinyOverride = new Vector2(1.55f,-1.5f);
                                            public   float  _FirstDelayShiny;
                                            public   float  _DelayShiny;
                                            public   int    _RepeatSequenceShiny;
                                            public   float  _TimesSequenDelayceShiny;

      
                        /// <summary>
                        /// Guards SIGNAL_COMPLTED so it fires once per Refresh rather than every
                        /// frame after completion.
                        /// </summary>
                        private   bool                                    m_allAnimationCompletedDispatch = false;
                       
                                  DynamicMaterial                         m_DynamicMaterial;
                       
                        public strange.extensions.signal.impl.Signal      SIGNAL_COMPLTED = new strange.extensions.signal.impl.Signal();

                                  ProgressTWithSequence                   m_BrightnessSequence;
                                  ProgressTWithSequence                   m_ShinySequence;

                                  ShinyWrapper                            m_ShinyWrapper;

                                  /// <summary>
                                  /// Current animated offsets; they are added to base values and
                                  /// kept separate so the base values on DynamicMaterial are never
                                  /// overwritten.
                                  /// </summary>
                                  float                                   m_AddBrightness = 0;
                                  float                                   m_AddDistortion = 0;

                                  bool                                    m_CompletedBrightness;
                                  bool                                    m_CompletedShiny;

                                  /// <summary>
                                  /// _DefautltType decides when the offset drops back to zero: 2
                                  /// whenever the sequence is not progressing, 1 only once it
                                  /// completes, 0 never, so the last curve value stays.
                                  /// </summary>
                                  [Header("Set Default(0-None,1-Completed,2-Delay)")]
                                  [Range(0,2)]
                                  public int                            _DefautltType = 2;


                               
                                  Color?    m_Inicialized;

         protected override void Update2()
         {
                
                
               
               
                float dT = GetDeltaTime();

                // The sequence gets dT divided by _SpeedBrightness as its first argument, so a
                // value of 2 passes half of each delta, and the raw delta as its second.
                if (_AutoAnimationBrightness && !m_CompletedBrightness)
                {
                    //---------BRIGHTNESS-------------
                    float progress = m_BrightnessSequence.Update(dT / _SpeedBrightness, dT);
                    bool  brightnessCompleted = m_BrightnessSequence.IsCompleted();

                    // Type 2 also resets during delays, type 1 only at the end; either way the
                    // completion flag copies the sequence state.
                    if ((_DefautltType == 2 && (!m_BrightnessSequence.IsProgressing())) 
                       || (_DefautltType == 1 && brightnessCompleted))
                    {
                        m_AddBrightness = 0;
                        RefreshBrightness();

                        m_CompletedBrightness = brightnessCompleted;
                    }
                    else
                    {
                        //-------------------------
                        
                        if (_BrightnessType == ANIMATION_TYPE.SIN)
                        {
                          // Rises and falls: progress 0 gives x, progress 0.5 gives sin(π/2) = 1
                          // and so y, and progress 1 gives about x again; with the default (0, 1)
                          // the offset peaks at 1.
                          m_AddBrightness = Mathf.Lerp(_BrightnessOverride.x,_BrightnessOverride.y,Mathf.Sin(progress*3.1415f));
                        }
                        else if(_BrightnessType == ANIMATION_TYPE.BLINK)
                        {
                            // Starts at y and falls: progress 0 gives cos 0 = 1 and so y, while
                            // progress 1 gives the cosine of about π/2 and so about x.
                            m_AddBrightness= Mathf.Lerp(_BrightnessOverride.x,_BrightnessOverride.y,Mathf.Cos(progress*1.57079f));
                        }
                        else if(_BrightnessType == ANIMATION_TYPE.DIGITAL)
                        {
                            // A hard switch: y for the first half of progress, x once it passes
                            // 0.5.
                            if (progress > 0.5f)
                            {
                                m_AddBrightness = _BrightnessOverride.x;
                            }
                            else
                            {
                                m_AddBrightness = _BrightnessOverride.y;
                            }
                        }

                        RefreshBrightness();
                        m_CompletedBrightness = brightnessCompleted;
                    }


                }
                else if(!_AutoAnimationBrightness && m_AddBrightness !=0)
                {
                    // Turning the animation off mid-run clears the offset once; after that
                    // m_AddBrightness is zero and this branch stops running.
                    m_AddBrightness = 0;
                    RefreshBrightness();
                }

               

                 // The shine follows the same pattern as brightness, except that the reset branch
                 // also switches the shine off on DynamicMaterial.
                 if ((_AutoAnimationShiny) && !m_CompletedShiny)
                 {
                   
                    //------SHINY--------

                    float progressShiny = m_ShinySequence.Update(dT / _SpeedShiny, dT);
                    bool  shinyCompleted = m_ShinySequence.IsCompleted();


                   

                    if ((_DefautltType == 2 && (!m_ShinySequence.IsProgressing()))
                       || (_DefautltType == 1 && shinyCompleted))
                    {
                        m_AddDistortion = 0;
                        m_DynamicMaterial.SetShiny(false);
                        m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);

                        m_CompletedShiny = shinyCompleted;
                    }
                    else
                    {
                        m_DynamicMaterial.SetShiny(true);    
                   
                        // Quarter sine from x to y: with the default (1.55, -1.5), progress 0
                        // gives 1.55, 0.5 gives about 1.55 - 0.707 * 3.05 ≈ -0.61, and 1 gives
                        // about -1.5.
                        m_AddDistortion = Mathf.Lerp(_ShinyOverride.x, _ShinyOverride.y, Mathf.Sin(progressShiny * 1.57079f));

                        if (_AnimateColor)
                        {
                            // Color.Lerp clamps progress to 0..1, so the tint moves from
                            // _ColorShiny to _ColorShiny2 over one pass.
                            Color color = Color.Lerp(_ColorShiny,_ColorShiny2,progressShiny);
                            m_ShinyWrapper.SetColorShiny(color);
                            
                        }


                        // _Distortion is a fixed bias added on top of the animated value.
                        m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);

                        m_CompletedShiny = shinyCompleted;
                    }


                 }
                 else if ((!_AutoAnimationShiny) && m_AddDistortion !=0 )
                {
                    m_AddDistortion = 0;

                     m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);
                     m_DynamicMaterial.SetShiny(false);
                }

                // An animation that is switched off counts as finished, so with both off the
                // signal fires on the first call.
                if (!m_allAnimationCompletedDispatch)
                {
                    
                    if(m_CompletedBrightness || (!_AutoAnimationBrightness))
                    {
                        if(m_CompletedShiny || (!_AutoAnimationShiny))
                        {
                           m_allAnimationCompletedDispatch = true;
                            SIGNAL_COMPLTED.Dispatch();
                        }

                    }        
                    
                }

        }

            

        /// <summary>
        /// Sends the offset on exactly one channel: either base _Brightness plus the offset with
        /// the multiply channel at 0, or brightness at 0 and base _BrightnessM plus the offset.
        /// Passing false keeps the stored bases, so a base of 0.2 with an offset of 0.5 shows 0.7
        /// while _Brightness stays 0.2.
        /// </summary>
        private void RefreshBrightness()
        {
            
            if(!_BrightnessM) 
            {
                m_DynamicMaterial.SetBrightness(m_AddBrightness + m_DynamicMaterial._Brightness,false);
                m_DynamicMaterial.SetBrightnessMultiply(0,false);

            }
            else 
            {
                m_DynamicMaterial.SetBrightness(0,false);
                m_DynamicMaterial.SetBrightnessMultiply(m_AddBrightness + m_DynamicMaterial._BrightnessM,false);

            }
        
        }
        
        
        /// <summary>
        /// Both report flags set in Update2, which Refresh clears.
        /// </summary>
        public bool IsShinyCompleted()
        {
            return m_CompletedShiny;

        }

        public bool IsBrightnessCompleted()
        {
            return m_CompletedBrightness;

        }

        /// <summary>
        /// Calls the shared Refresh, which also clears the shine's completion flag and re-arms the
        /// signal.
        /// </summary>
        public void ResetBrightnessAnimation()
        {
            if (m_BrightnessSequence != null)
            {
                m_BrightnessSequence.Reset(true);
                Refresh();
            }
        }

        public void ResetShinyAnimation()
        {
            if (m_ShinySequence != null)
            {
                m_ShinySequence.Reset(true);
                Refresh();
            }
        }

        /// <summary>
        /// Init is called before SetShiny because DynamicMaterial's setters need its shader core
        /// and wrapper, which may not exist yet if this component is enabled first.
        /// </summary>
        private void Refresh()
        {
            m_CompletedBrightness = false;
            m_CompletedShiny = false;

            m_allAnimationCompletedDispatch = false;

            m_BrightnessSequence.SetSettings(_RepeatsBrightness, _DelayBrightness, _FirstDelayBrightness, _RepeatSequenceBrightness, _TimesSequenceDelayBrightness);
            m_ShinySequence.SetSettings(_RepeatsShiny, _DelayShiny, _FirstDelayShiny, _RepeatSequenceShiny, _TimesSequenDelayceShiny);

            m_DynamicMaterial.Init();
            m_DynamicMaterial.SetShiny(_AutoAnimationShiny);


            // ShinyWrapper only receives the material and light settings when the shine is on at
            // refresh time.
            if (_AutoAnimationShiny)
            {
                
                m_ShinyWrapper.SetSettings(m_DynamicMaterial.GetMaterial(), _LightSize, _Intensity, _OnlyLight, _LightBump, _ShinyType, _ColorShiny, _OverrideShinyType);
            }
            
        }

        /// <summary>
        /// Puts the DynamicMaterial's own stored values back on the shader, removing any animated
        /// offset without changing those fields.
        /// </summary>
        protected override void OnDisable()
        {
            m_DynamicMaterial.SetShiny(false);
            m_DynamicMaterial.SetBrightnessMultiply(m_DynamicMaterial._BrightnessM, false);
            m_DynamicMaterial.SetBrightness(m_DynamicMaterial._Brightness, false);
            base.OnDisable();
        }
    
         protected override void OnEnable()
        {

            if (m_DynamicMaterial == null)
            {
                m_DynamicMaterial = this.gameObject.GetComponent<DynamicMaterial>();
            }

            // Helpers are created only when missing, so a re-enable reuses the same instances.
            if (m_BrightnessSequence == null) m_BrightnessSequence = new ProgressTWithSequence();
            if (m_ShinySequence == null) m_ShinySequence = new ProgressTWithSequence();

            if (m_ShinyWrapper == null) m_ShinyWrapper = new ShinyWrapper();

            m_Inicialized = new Color(); 
                            	
			base.OnEnable();

            // Refresh comes after base.OnEnable and after the helpers exist, since it calls into
            // all of them.
            Refresh();

          
        } 
	    

        private void OnDestroy()
	    {

            // Only drops references, and only when OnEnable has run.
            if (m_Inicialized != null)
            {
                m_BrightnessSequence = null;
                m_ShinySequence = null;
                m_DynamicMaterial = null;
                m_ShinyWrapper = null;
            } 
	
	    }

       
       

}

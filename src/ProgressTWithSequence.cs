/*
 * Repeats a whole ProgressT run as a sequence. When the inner run completes, it waits
 * delayOnAnimationSequence and restarts the run without its first delay, either
 * repeatAnimationSequence more times or forever when that is -1. SetSettings passes the per-run
 * values to ProgressT in that class's own parameter order, then resets both levels.
 */
using Assets.External_Assets.Utils.time;

public class ProgressTWithSequence{

    private int m_repeatAnimationSequence;
    private float m_delayOnAnimationSequence;

    private int m_cRepeatAnimationSequence;
    private float m_cDelayOnAnimationSequence;

    ProgressT m_animProgress;

    //---------------------------------------------------------------------

    public ProgressTWithSequence()
    {
        m_animProgress = new ProgressT();
    }

    public void SetSettings(int timesAnimate,
                    float delayOnAnimation,
                    float firstTimeDelay,
                    int repeatAnimationSequence,
                    float delayOnAnimationSequence)
    {

        m_animProgress.SetSettings(timesAnimate, firstTimeDelay, delayOnAnimation);
        m_repeatAnimationSequence = repeatAnimationSequence;
        m_delayOnAnimationSequence = delayOnAnimationSequence;

        Reset(true);

    }
	
	public void Reset(bool resetFirstDelay = false){

        m_animProgress.Reset(resetFirstDelay);

        m_cRepeatAnimationSequence = m_repeatAnimationSequence;
        m_cDelayOnAnimationSequence = m_delayOnAnimationSequence;
	}

    public float Update(float speed, float deltaTime)
    {
        if (m_animProgress.IsCompleted()){
			if (m_cRepeatAnimationSequence > 0 || m_repeatAnimationSequence == -1) {

				// With repeat 2, the first completion waits, drops the counter to 1 and reloads
				// the pause. The second drops it to 0 and clears the pause. The third stays
				// completed, so the inner run plays three times.
				m_cDelayOnAnimationSequence -= deltaTime;
				if (m_cDelayOnAnimationSequence <= 0) {
                    
					m_cRepeatAnimationSequence--;
					if (m_cRepeatAnimationSequence > 0 || m_repeatAnimationSequence == -1) {
						m_cDelayOnAnimationSequence = m_delayOnAnimationSequence;
					} else {
						m_cDelayOnAnimationSequence = 0;
					}
                    m_animProgress.Reset();
				}
			}
		}
		else{

            m_animProgress.Update(speed, deltaTime);
		}



		// On the frame of a restart the inner run has just been reset, so this returns 0.
		return m_animProgress.GetT();
    }

    public float GetT(){
        return m_animProgress.GetT();
    }

	public bool IsCompleted(){

        return m_animProgress.IsCompleted() && m_cRepeatAnimationSequence <= 0 && m_repeatAnimationSequence != -1 && m_cDelayOnAnimationSequence <= 0;
	}

    public bool IsProgressing()
    {
        return m_animProgress.IsProgressing();
    }

	public bool WaitingForSequenceDalay(){
		// Reset loads the full pause here, so with a positive pause this is already true during
		// the first run.
		return m_cDelayOnAnimationSequence > 0;
	}
}

/*
 * Counts a progress value t from 0 to 1 for a set number of cycles, with a one-off delay before
 * the first cycle and a pause between cycles. Each Update adds speed to t directly, while
 * deltaTime only drains the delays. A times value of -1 repeats forever, and 0 completes at once.
 * SetSettings stores the configuration and calls Reset, which reloads the live counters.
 */
using System;

namespace Assets.External_Assets.Utils.time
{

    public class ProgressT
    {
        //CONTADOR
        private float m_t;
        private bool m_progressCompleted;

        private int m_times;
        private float m_delayTime;
        private float m_firstTimeDelay;

        private int m_cTimes;
        private float m_cDelayTime;
        private float m_cFirstTimeDelay;

        public Action _callBackCurrentTimeCompleted;
        public ProgressT()
        {
            m_times = -1;
            m_delayTime = 0;
            m_firstTimeDelay = 0;
            Reset(true);
        }

        //CONFIGURACION
        public void SetSettings(int times = -1,
                       float firstTimeDelay = 0,
                       float delayTime = 0)
        {
            m_times = times;
            m_delayTime = delayTime;
            m_firstTimeDelay = firstTimeDelay;

            Reset(true);

        }

        public void Reset(bool resetFirstDelay = false)
        {
            m_cTimes = m_times;
            m_cDelayTime = m_delayTime;

            // Without resetFirstDelay, the first-cycle delay keeps its already-spent value, so a
            // plain Reset restarts with no wait.
            if(resetFirstDelay) m_cFirstTimeDelay = m_firstTimeDelay;

            //REINICIO
            m_progressCompleted = false;
            m_t = 0;
        }

        public float Update(float speed, float deltaTime)
        {
            if (m_progressCompleted || m_times == 0)
            {
                m_progressCompleted = true;
                return GetT();
            }

            //Retardo primer ciclo
            m_cFirstTimeDelay -= deltaTime;
            if (m_cFirstTimeDelay > 0) return GetT();

            // A cycle ends only once t goes above 1, so a step that lands exactly on 1 is followed
            // by one more step. With times 2 and speed 0.25, t runs 0.25, 0.5, 0.75, 1, 1.25.
            // After the pause it restarts, fires the callback and adds 0.25. The second time past
            // 1, it completes.
            if (m_t > 1)
            {
                // Retardo por ciclo
                m_cDelayTime -= deltaTime;
                if (m_cDelayTime <= 0)
                {
                    if (m_cTimes > 1 || m_cTimes <= -1)
                    {
                        //Vuelve al principio
                        m_cTimes--;
                        m_t = 0;
                        m_cDelayTime = m_delayTime;

                        if(_callBackCurrentTimeCompleted != null) {_callBackCurrentTimeCompleted.Invoke();}
                        
                  
                    }
                    else if(m_cTimes == 1 && m_t >= 1){
                        //AQUI FINAL
                        m_t = 1;
                        m_progressCompleted = true;
                    }
                }

            }

            m_t += speed;

            return GetT();
        }


        public float GetT()
        {
            if (m_t >= 1) return 1;
            else return m_t;
        }

        public bool IsProgressing(){
            // False at rest and while pausing between cycles, when t is above 1.
            return m_t < 1 && m_t != 0;
        }

        public bool IsCompleted()
        {
            return m_progressCompleted;
        }
    }
}

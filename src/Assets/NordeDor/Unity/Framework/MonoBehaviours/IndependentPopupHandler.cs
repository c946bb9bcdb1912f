/*
 * Keeps one object alive across scenes that tracks independent popups in a public list, finds the
 * first listed popup carrying a given component, destroys every listed popup on request, and
 * slides notifications in from the top and back out. Other code fills the list; this class only
 * reads it and destroys its entries. A notification runs as a chain of steps: a DOTween slide
 * down, a six-second TimeoutSingleton wait, a slide back up, and then destruction.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

using Assets.NordeDor.Unity.Framework;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.utils.timeoutManager;
using DG.Tweening;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class IndependentPopupHandler : MonoBehaviour
    {

        // =============================================================
        // STATIC
        // =============================================================

        private static IndependentPopupHandler m_instance;

        public static IndependentPopupHandler _Instance
        {
            // The instance is cached; the first access searches the loaded scenes with
            // FindObjectOfType, and if none exists it returns null and searches again on the next
            // access.
            get { return m_instance ?? (m_instance = FindObjectOfType<IndependentPopupHandler>()); }
        }
        // =============================================================
        // PUBLIC
        // =============================================================

        public List<GameObject> _AliveIndependentPopups = new List<GameObject>();

        // =============================================================
        // PRIVATE
        // =============================================================


        


        
        void Awake()
        {
            // The handler survives scene loads, so the cached instance and the popup list persist
            // between scenes.
            DontDestroyOnLoad(gameObject);

            
        }

       

        public T GetAliveIndependetpopup<T>() where T : MonoBehaviour
        {
            // Returns the T of the first listed popup that has one, or null when no popup has it.
            GameObject result = _AliveIndependentPopups.FirstOrDefault(x => x.GetComponent<T>() != null);
            return result == null ? null : result.GetComponent<T>();
        }



        /// <summary>
        /// Reparents the object under the canvas and resets its scale and position. Zeroing
        /// offsetMin and offsetMax makes a stretched RectTransform fill the canvas. The object must
        /// have a RectTransform.
        /// </summary>
        static void SetPosition(GameObject interest, GameObject canvas)
        {
            interest.transform.SetParent(canvas.transform);
            interest.transform.localScale = Vector3.one;
            interest.transform.position = Vector3.zero;
            interest.transform.localPosition = Vector3.zero;
            RectTransform rTransform = interest.transform.GetComponent<RectTransform>();
            rTransform.offsetMin = Vector2.zero;
            rTransform.offsetMax = Vector2.zero;
        }
        public void ShowNotification(GameObject notifiaction)
        {
            // Starts the notification at half the screen height and keeps its z. That is the top
            // edge when the parent's origin is the screen centre.
            notifiaction.transform.localPosition = new Vector3(0, ScreenSizeHelper._ScreenHeight / 2f, notifiaction.transform.localPosition.z);

            // Slides down 135 units over two seconds. Each later step starts only from the
            // previous step's completion callback.
            notifiaction.transform.DOLocalMoveY((ScreenSizeHelper._ScreenHeight / 2f) - 135f, 2f).OnComplete(() => 
             {
                 TimeoutSingleton.Add(6f, () => 
                  {
                      // The object is checked before each later step because other code may
                      // destroy it while the wait or the tween runs.
                      if (notifiaction.gameObject != null)
                      {
                          notifiaction.transform.DOLocalMoveY(ScreenSizeHelper._ScreenHeight / 2f, 2f).OnComplete(() => 
                           {
                               if (notifiaction.gameObject != null)
                               {
                                   Destroy(notifiaction.gameObject);
                               }
                           });
                          
                      }
                  });
             });
        }

        public void ClearAlive()
        {
           // Destroyed objects are not removed from the list. Later they compare equal to null
           // under Unity's equality, which is why this filter skips them on a second call.
           _AliveIndependentPopups.Where(x => x != null).ToList().ForEach(Destroy);
        }
    }
}

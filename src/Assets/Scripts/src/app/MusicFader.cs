/*
 * Chooses the background music connection from the current scene or screen. Scene loads pick
 * in-game music for scene names containing "Game". When Callback runs, a "Grid" screen switches to
 * in-game music at once, and any other screen switches to menu music after a three-second delay.
 */
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.src.app
{
    public class MusicFader : MonoBehaviour, ICallbackReciever
    {
        public void Awake()
        {
            // The handler is added to the static sceneLoaded event, so it runs on every later
            // scene load.
            SceneManager.sceneLoaded += SceneChangeCallback;
        }

        public void SceneChangeCallback(Scene scene, LoadSceneMode mode)
        {
            if (scene.name.Contains("Game"))
            {
                SoundManager.PlayConnection("InGame");
            }
            else
            {
                SoundManager.PlayConnection("MainScene");
            }
        }

        public void Callback()
        {
            if (ScreenHolder.Instance._CurrentScreenItem._ScreenId.Contains("Grid"))
            {
                SoundManager.PlayConnection("InGame");
            }
            else
            {
                // The switch away from game music waits instead of happening at once.
                StartCoroutine(FadeMusic());
            }
        }

        private IEnumerator FadeMusic()
        {
            yield return new WaitForSeconds(3);

            // The screen is checked again after the wait, so returning to a "Grid" screen within
            // three seconds keeps the in-game music.
            if (!ScreenHolder.Instance._CurrentScreenItem._ScreenId.Contains("Grid"))
            {
                SoundManager.PlayConnection("MainScene");
            }
        }
    }
}

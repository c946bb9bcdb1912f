/*
 * Shows a player level as "Level:" followed by the number, for example "Level:3", and a progress
 * amount as the image fill. OnValidate applies Inspector edits to both straight away.
 */
using Assets.Scripts.src.game.def;
using DG.Tweening;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.ui
{
    public class PlayerProgressBar : MonoBehaviour
    {
        public Text _LevelText;
        public Image _ProgressBg;

        public int _Level = 0;
        public float _Progress = 1;

        void Awake()
        {
        }

        void OnValidate()
        {
            SetLevel(_Level);
            SetProgress(_Progress);
        }

        public void SetLevel(int level)
        {
            _LevelText.text = "Level:" + level;
            _Level = level;
        }

        public void SetProgress(float progress)
        {
            // Image.fillAmount is clamped by Unity to the range 0–1.
            _ProgressBg.fillAmount = progress;
            _Progress = progress;
        }
    }
}

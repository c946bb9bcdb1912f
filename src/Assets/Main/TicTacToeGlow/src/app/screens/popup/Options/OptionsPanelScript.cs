/*
 * Drives an options panel that toggles sound effects and music and scales itself open or closed.
 * Start copies the saved enabled flags onto the "disabled" overlay images and the SoundManager
 * mute state. Each toggle click flips its flag in the shared GameModel state, updates its overlay,
 * applies the mute again and saves the model.
 */
using Assets.Scripts.src.app.model;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.Screen;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Options
{
  public class OptionsPanelScript : MonoBehaviour
  {
    public Image _AudioDisabled;
    public Image _MusicDisabled;
    /// <summary>
    /// Flipped only by each tween sequence's final callback, so a click during an animation picks
    /// its direction from the last finished state.
    /// </summary>
    private bool m_visible;

    private void Start()
    {
      _AudioDisabled.gameObject.SetActive(!GameModel.Instance._GameState.IsSoundEnabled);
      _MusicDisabled.gameObject.SetActive(!GameModel.Instance._GameState.IsMusicEnabled);
      SoundManager.MuteSFX(!GameModel.Instance._GameState.IsSoundEnabled);
      SoundManager.MuteMusic(!GameModel.Instance._GameState.IsMusicEnabled);
    }

    public void OptionsClick()
    {
      // Visible: overshoot Y to 1.1 over 0.2, then shrink Y to 0 over 0.5. Hidden: grow Y to 1.1
      // over 0.5, then settle Y at 1 over 0.2. X stays at 1 throughout.
      if (m_visible)
        DOTween.Sequence().Append(transform.DOScale(new Vector3(1, 1.1f), 0.2f)).Append(transform.DOScale(new Vector3(1, 0), 0.5f)).AppendCallback(() =>
        {
          m_visible = false;
        }).Play();
      else
        DOTween.Sequence().Append(transform.DOScale(new Vector3(1, 1.1f), 0.5f)).Append(transform.DOScale(new Vector3(1, 1), 0.2f)).AppendCallback(() =>
        {
          m_visible = true;
        }).Play();
    }

    public void AudioClick()
    {
      if (GameModel.Instance._GameState.IsSoundEnabled) {
          GameModel.Instance._GameState.IsSoundEnabled = false;
          _AudioDisabled.gameObject.Activate();
      } else {
          GameModel.Instance._GameState.IsSoundEnabled = true;
          _AudioDisabled.gameObject.Deactivate();
      }

      SoundManager.MuteSFX(!GameModel.Instance._GameState.IsSoundEnabled);
      GameModel.Instance.Save();
    }

    public void MusicClick()
    {
      if (GameModel.Instance._GameState.IsMusicEnabled)
      {
          GameModel.Instance._GameState.IsMusicEnabled = false;
          _MusicDisabled.gameObject.Activate();
      }
      else
      {
          GameModel.Instance._GameState.IsMusicEnabled = true;
          _MusicDisabled.gameObject.Deactivate();
      }
      SoundManager.MuteMusic(!GameModel.Instance._GameState.IsMusicEnabled);
      GameModel.Instance.Save();
    }
    
  }
}

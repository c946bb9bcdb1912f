// Options and languages: the main screen shows the options panel (sound and music switches, shown folded as its
// OptionsClick leaves it) with the language drop-down and its localized labels; the scene holds the MusicFader,
// which ScreenHolder tells of each screen change.
using Assets.Main.TicTacToeGlow.src.app.screens.popup.Options;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.UI;
using Assets.Scripts.src.app;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScene
    {
        /// <summary>The main screen with the options panel it shows.</summary>
        private static GameObject WithOptions(GameObject screen)
        {
            var panel = Child(screen, "OptionsPanel");
            panel.AddComponent<OptionsPanelScript>();
            panel.transform.localScale = new Vector3(1, 0);
            var languages = Child(panel, "LanguageSelect");
            var select = languages.AddComponent<LanguageSelect>();
            select._LanguageIcons = Art(LanguageSelect._Languages.ConvertAll(l => l._Code).ToArray());
            select._SelectDropdown = languages.AddComponent<Dropdown>();
            foreach (var term in new[] { "Sound Effect", "Music", "Language" })
            {
                var label = Child(panel, term);
                label.AddComponent<Text>();
                label.AddComponent<Localize>().mTerm = term;
            }
            return screen;
        }

        /// <summary>The MusicFader in the scene, as the screen-change callback that ScreenHolder calls.</summary>
        private static MonoCallback BuildMusicFader()
        {
            var fader = NewRoot("MusicFader");
            fader.AddComponent<MusicFader>();
            fader.SetActive(true);
            return new MonoCallback { _GameObject = fader };
        }
    }
}

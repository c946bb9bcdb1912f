/*
 * Checks the main screen's options panel through the test host: the sound and music switches, the
 * language list drawn from the localization data file, and a drop-down list built by hand. The
 * switch and language tests restart on one data folder to show that the choice is saved and
 * applied at start-up. The translation test sets English back in a finally block, because the
 * current language outlives the test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.screens.popup.Options;
using Assets.NordeDor.Unity.Framework.UI;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.ui;
using I2.Loc;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The options panel of the main screen: sound and music switches that hold across a restart, and languages.</summary>
    public class OptionsTests
    {
        [Fact]
        public void SoundAndMusicTurnOffAndOnAndTheChoiceHoldsAcrossARestart()
        {
            var folder = TestGame.NewDataFolder();
            TestGame.Start(folder);
            // Opening the panel and clicking both switches turns effects and music off, and the
            // effects switch shows its disabled mark.
            TestGame.Run("click OptionsPanelScript.OptionsClick", "wait 1", "click OptionsPanelScript.AudioClick", "click OptionsPanelScript.MusicClick");
            Assert.True(TestGame.Active<OptionsPanelScript>()._AudioDisabled.gameObject.activeSelf);

            // Unmuting the sound manager directly means the restart must read the saved choice to
            // mute again, which the log hook below records.
            SoundManager.MuteSFX(false);
            SoundManager.MuteMusic(false);
            var log = new List<string>();
            // The hook is attached only around the restart, so the log holds just the start-up
            // messages.
            Application.LogCallback hook = (message, stack, type) => log.Add(message);
            Application.logMessageReceived += hook;
            TestGame.Start(folder);
            Application.logMessageReceived -= hook;
            Assert.False(GameModel.Instance._GameState.IsSoundEnabled);
            Assert.False(GameModel.Instance._GameState.IsMusicEnabled);
            Assert.Contains("[sound] effects muted", log);
            Assert.Contains("[sound] music muted", log);
            var panel = TestGame.Active<OptionsPanelScript>();
            Assert.True(panel._AudioDisabled.gameObject.activeSelf);
            Assert.True(panel._MusicDisabled.gameObject.activeSelf);

            // Turning effects back on by themselves leaves music off after the next restart, so
            // the two switches are saved separately.
            TestGame.Run("click OptionsPanelScript.AudioClick");
            TestGame.Start(folder);
            Assert.True(GameModel.Instance._GameState.IsSoundEnabled);
            Assert.False(GameModel.Instance._GameState.IsMusicEnabled);
            Assert.False(TestGame.Active<OptionsPanelScript>()._AudioDisabled.gameObject.activeSelf);
        }

        [Fact]
        public void TheLanguagesOfTheLocalizationDataAreOfferedAndPickingOneTranslates()
        {
            TestGame.Start();
            var select = TestGame.Active<LanguageSelect>();
            // The first line of the data file is a header. Its first column is skipped, and the
            // rest are the language names in order.
            var languages = File.ReadLines(LocalizationManager.DataFilePath).First().Split(',').Skip(1);
            Assert.Equal(languages, LanguageSelect._Languages.Select(l => l._Name));
            // The drop-down lists each language's localized name in the same order.
            Assert.Equal(LanguageSelect._Languages.Select(l => l._LocalizedName), select._SelectDropdown.options.Select(o => o.text));
            try
            {
                // Indexes 1 and 6 select languages whose strings are checked against known
                // translations, including a label on the options panel.
                TestGame.Run("click LanguageSelect.Selectindex 1");
                Assert.Equal("HRÁČ", ScriptLocalization.Get("PLAYER"));
                Assert.Contains("Hudba", select.GetComponentInParent<OptionsPanelScript>().GetComponentsInChildren<Text>().Select(t => t.text));
                TestGame.Run("click LanguageSelect.Selectindex 6");
                Assert.Equal("UNENTSCHIEDEN", ScriptLocalization.GameResult.DRAW);
            }
            finally
            {
                // Restores English whether or not an assertion failed, since the current language
                // is a static setting shared by every test.
                LocalizationManager.CurrentLanguage = "English";
            }
        }

        [Fact]
        public void TheChosenLanguageIsKeptAfterARestart()
        {
            var folder = TestGame.NewDataFolder();
            TestGame.Start(folder);
            TestGame.Run("click LanguageSelect.Selectindex 6");
            TestGame.Start(folder);
            // Index 6 is German. After a restart, both the current language and the drop-down
            // value come back.
            Assert.Equal("German", LocalizationManager.CurrentLanguage);
            Assert.Equal(6, TestGame.Active<LanguageSelect>()._SelectDropdown.value);
            Assert.Contains("Sprache", TestGame.Active<OptionsPanelScript>().GetComponentsInChildren<Text>().Select(t => t.text));
        }

        [Fact]
        public void ADropDownListGivenItsIndexBeforeItIsShownHoldsEachItemOnceAndOpensOnOneClick()
        {
            TestGame.Start();
            // The template and the list start inactive, so the list's own start-up runs only when
            // it is shown.
            var template = new GameObject("Item");
            template.SetActive(false);
            var item = template.AddComponent<DropDownItem>();
            item._Text = template.AddComponent<Text>();
            item._DropButton = template.AddComponent<Button>();
            item._Mark = new GameObject("Mark");
            var list = new GameObject("List");
            list.SetActive(false);
            var dropDown = list.AddComponent<DropDownList>();
            dropDown._Items = new[] { "English", "Czech", "German" };
            dropDown._ItemTemplate = item;
            dropDown._Tittle = new GameObject("Title").AddComponent<Text>();
            dropDown._HeadButton = new GameObject("Head").AddComponent<Button>();
            dropDown.Body = new GameObject("Body");

            // SelectIndex is called before the list is shown. Showing it must still create each of
            // the three items exactly once and keep Czech as the title.
            dropDown.SelectIndex(1);
            list.SetActive(true);
            Assert.Equal(3, dropDown.Body.GetComponentsInChildren<DropDownItem>(true).Length);
            Assert.Equal("Czech", dropDown._Tittle.text);
            // One press of the head button opens the body.
            dropDown._HeadButton.Press();
            Assert.True(dropDown.Body.activeSelf);
        }
    }
}

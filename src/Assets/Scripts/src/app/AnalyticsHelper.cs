/*
 * Sends gameplay metrics to the analytics event logger, turning raw numbers into bucket labels so
 * that reports group similar values. Scores and counts use fixed bucket tables. Difficulty figures
 * use a list of ranges read by GetChiev. Unique events are remembered in the saved game state so
 * each label is sent once. Multiplayer difficulty records are flushed in bulk and then cleared
 * from the statistics.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.game.ai;
using Assets.NordeDor.Unity.Framework;
using UnityEngine;

namespace Assets.Scripts.src.app
{
    public static class AnalyticsHelper
    {
        public static void LogScore(string caption, int score)
        {
            string chiev = GetScoreChiev(score);
            MainContext.Instance.GoogleAnalyticsV4.LogEvent(caption, chiev, string.Empty, 0);
        }

        public static void LogScore(string caption, string subCaption, int score)
        {
            string chiev = GetScoreChiev(score);
            MainContext.Instance.GoogleAnalyticsV4.LogEvent(caption, subCaption, chiev, 0);
        }

        public static void LogUniqueEvent(string eventLabel)
        {
            // The dedup key is eventLabel alone, stored in the persisted _UniqueEvents list, so a
            // label is sent once across sessions. Save runs right after the add so the mark
            // survives a restart.
            if (!GameModel.Instance._GameState._UniqueEvents.Contains(eventLabel))
            {
                // The category carries the player's UserGroup, so the same event can be split by
                // group in reports.
                MainContext.Instance.GoogleAnalyticsV4.LogEvent("UniqueEvents_" + GameModel.Instance._GameState.UserGroup, eventLabel, string.Empty, 0);
                GameModel.Instance._GameState._UniqueEvents.Add(eventLabel);
                GameModel.Instance.Save();
            }
        }

        public static void LogUniqueEvent(string label, string eventLabel)
        {
            // Same dedup list as the other overload and keyed only by eventLabel, so an eventLabel
            // already sent under any category is not sent again under a new one.
            if (!GameModel.Instance._GameState._UniqueEvents.Contains(eventLabel))
            {
                MainContext.Instance.GoogleAnalyticsV4.LogEvent(label, eventLabel, string.Empty, 0);
                GameModel.Instance._GameState._UniqueEvents.Add(eventLabel);
                GameModel.Instance.Save();
            }
        }

        /// <summary>
        /// Walks the buckets in ascending order and appends the label of the first one that IsRange
        /// accepts. For example, 320 misses the first four and lands in 251-400, giving
        /// "chiev:251-400". A score that no bucket accepts gets "6000+".
        /// </summary>
        private static string GetScoreChiev(int score)
        {
            string chiev = "chiev:";

            if (score.IsRange(0, 50))
            {
                chiev += "0-50";
            }
            else if (score.IsRange(51, 100))
            {
                chiev += "51-100";
            }
            else if (score.IsRange(101, 150))
            {
                chiev += "101-150";
            }
            else if (score.IsRange(151, 250))
            {
                chiev += "151-250";
            }
            else if (score.IsRange(251, 400))
            {
                chiev += "251-400";
            }
            else if (score.IsRange(401, 600))
            {
                chiev += "401-600";
            }
            else if (score.IsRange(601, 1000))
            {
                chiev += "601-1000";
            }
            else if (score.IsRange(1001, 1500))
            {
                chiev += "1001-1500";
            }
            else if (score.IsRange(1501, 3000))
            {
                chiev += "1501-3000";
            }
            else if (score.IsRange(3001, 6000))
            {
                chiev += "3001-6000";
            }
            else 
            {
                chiev += "6000+";
            }


            return chiev;
        }

        /// <summary>
        /// Counts 1 to 5 each get their own label and larger counts are grouped. For example, 14
        /// gives "chiev:11-20". A count that no branch matches, such as 0, returns the bare
        /// "chiev:" prefix.
        /// </summary>
        private static string GetCountChiev(int count)
        {
            string chiev = "chiev:";

            if (count == 1)
            {
                chiev += "1";
            }
            else if (count == 2)
            {
                chiev += "2";
            }
            else if (count == 3)
            {
                chiev += "3";
            }
            else if (count == 4)
            {
                chiev += "4";
            }
            else if (count == 5)
            {
                chiev += "5";
            }
            else if (count.IsRange(6, 10))
            {
                chiev += "6-10";
            }
            else if (count.IsRange(11, 20))
            {
                chiev += "11-20";
            }
            else if (count.IsRange(21, 50))
            {
                chiev += "21-50";
            }
            else if (count >= 51)
            {
                chiev += "51+";
            }

            return chiev;
        }

        /// <summary>
        /// Sends three events for each stored record: its win, lose and draw counts, each bucketed
        /// and tagged with the difficulty, board size and symbols needed to win.
        /// </summary>
        public static void LogMultiplayerDifficultyStatistics()
        {
            foreach (var difficulty in GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord.Keys)
            {
                foreach (var record in GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord[difficulty])
                {
                    MainContext.Instance.GoogleAnalyticsV4.LogEvent("AIDifficulty Sum", string.Format("{0}_{1}", GetDifficultyChiev(record._Win), difficulty), string.Format("{0}x{1}({2})_Win", record._Board.x, record._Board.y, record._SymblsToWin), 0);
                    MainContext.Instance.GoogleAnalyticsV4.LogEvent("AIDifficulty Sum", string.Format("{0}_{1}", GetDifficultyChiev(record._Lose), difficulty), string.Format("{0}x{1}({2})_Lose", record._Board.x, record._Board.y, record._SymblsToWin), 0);
                    MainContext.Instance.GoogleAnalyticsV4.LogEvent("AIDifficulty Sum", string.Format("{0}_{1}", GetDifficultyChiev(record._Draw), difficulty), string.Format("{0}x{1}({2})_Draw", record._Board.x, record._Board.y, record._SymblsToWin), 0);
                }
            }

            // The dictionary is swapped for an empty one so the same records are not sent twice.
            // The new state is not saved here.
            GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord = new Dictionary<Difficulty, WinRecordCollection>();
        }

        public static void LogMultiplayerGameStatistics(int gamesCount, Difficulty difficulty, Vector2 board, game.GameResult result)
        {
            // For MediumHard the action also carries AISelector.MediumAiIndex(), so results from
            // different medium AI variants stay apart.
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("AIDifficulty", difficulty == Difficulty.MediumHard ? string.Format("{0}_{1}_{2}", GetDifficultyChiev(gamesCount), difficulty, game.ai.TaldaDor.AISelector.MediumAiIndex())  : string.Format("{0}_{1}", GetDifficultyChiev(gamesCount), difficulty), string.Format("{0}x{1}x_{2}", board.x, board.y, result), 0);


        }

        private static string GetDifficultyChiev(int count)
        {
            // Int16.MaxValue in the last entry acts as an open upper bound and makes GetChiev use
            // the "+" label form.
            return GetChiev(count, new List<Vector2> {
                new Vector2(0, 10),
                new Vector2(11, 30),
                new Vector2(31, 60),
                new Vector2(61, Int16.MaxValue)
            });
        }

    

        /// <summary>
        /// The loop does not stop at a match, so when several ranges pass IsRange the last one sets
        /// the label. When none passes, the result is an empty string.
        /// </summary>
        private static string GetChiev(int count, List<Vector2> ranges)
        {
            var label = string.Empty;

            foreach (var range in ranges)
            {
                if (count.IsRange(range.X(), range.Y()))
                {
                    // A Y() value below Int16.MaxValue gives a dash range label. Otherwise the
                    // open "+" form is used.
                    label = range.Y() < Int16.MaxValue ? string.Format("{0}-{1}", range.X(), range.Y()) : string.Format("{0}+", range.X());
                }
            }

            return label;

        }

        public static void LogCount(string caption, string subCaption, int count)
        {
            string chiev = GetCountChiev(count);
            MainContext.Instance.GoogleAnalyticsV4.LogEvent(caption, subCaption, chiev, 0);
        }

        public static void LogCount(string caption, int count)
        {
            string chiev = GetCountChiev(count);
            MainContext.Instance.GoogleAnalyticsV4.LogEvent(caption, chiev, string.Empty, 0);
        }
    }
}

/*
 * Holds the game's fixed configuration as static data: reward lookup arrays, the list of available
 * games, a hardcoded table of Tic Tac Toe missions and their levels, boost unlock tables and the
 * supported languages. It also holds a second level list, _LevelDefs, which LoadLevels fills from
 * an XML TextAsset. GetLevelDefinition(int) and GetNextLevelId read only that loaded list, so
 * LoadLevels must run before either is called. GetLevelDefinition(int, int) and DumpLevelSetup
 * read only the hardcoded mission table and work without any loading. DumpLevelSetup writes that
 * table out as a CSV file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.app.ui.Boosts;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.Scripts.src.game;
using Assets.NordeDor.Unity.Framework;
using System.Xml.Serialization;

namespace Assets.Scripts.src.game.def
{
    /// <summary>
    /// Every member is static, so the class keeps no per-instance state and all callers share the
    /// same tables and the same loaded level list.
    /// </summary>
    public class GameSettings
    {
        /// <summary>
        /// Has the same length, four, as _WinRewardForSymbolsToWin, so one index reaches both
        /// arrays; for example, index 3 gives 6 here and 2 there.
        /// </summary>
        public static int[] _SymbolsToWin = new int[] { 3, 4, 5, 6 };
        /// <summary>
        /// Indexes 0 to 2 all give 1, so only the last entry, at index 3, differs from the others.
        /// </summary>
        public static int[] _WinRewardForSymbolsToWin = new int[] { 1, 1, 1, 2 };

        /// <summary>
        /// Nine square boards from 3x3 up to 11x11, in ascending order. _WinRewardForGridDimensions
        /// also has nine entries, so the same index lines up with it; for example, index 5 is 8x8,
        /// which gives a reward of 2.
        /// </summary>
        public static Vector2[] _GridDimesions = new Vector2[] { new Vector2(3, 3), new Vector2(4, 4), new Vector2(5, 5), new Vector2(6, 6), new Vector2(7, 7), new Vector2(8, 8), new Vector2(9, 9), new Vector2(10, 10), new Vector2(11, 11) };
        /// <summary>
        /// All eleven entries are the same (11, 11, 5), so any valid index returns the same value.
        /// There are eleven entries here against nine in _GridDimesions, so an index taken from one
        /// array does not always fit the other.
        /// </summary>
        public static Vector3[] _MultiplayerGrids = new Vector3[] { new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5), new Vector3(11, 11, 5) };
        /// <summary>
        /// Rewards go up with board size: indexes 0 to 2 (3x3 to 5x5) give 1, indexes 3 to 6 (6x6
        /// to 9x9) give 2, and indexes 7 and 8 (10x10 and 11x11) give 3.
        /// </summary>
        public static int[] _WinRewardForGridDimensions = new int[] { 1, 1, 1, 2, 2, 2, 2, 3, 3 };
        /// <summary>
        /// Only five entries, so any index from 5 upward throws IndexOutOfRangeException.
        /// </summary>
        public static int[] _WinRewardForDificulty = new int[] { 1, 1, 1, 2, 2 };

        /// <summary>
        /// Each game's _Id equals its position in this list (0, 1, 2). Lookups by position and
        /// lookups by _Id agree only while the entries stay in this order.
        /// </summary>
        public static List<GameDefinition> _AvaliableGames = new List<GameDefinition>()
        {
            new GameDefinition()
            {
                _Id = 0,
                _Name = "Tic Tac Toe",
                _Scene = "MainScene"
            },
            new GameDefinition()
            {
                _Id = 1,
                _Name = "Glow Chess",
                _Scene = "GlowChess"
            },
            new GameDefinition()
            {
                _Id = 2,
                _Name = "Draw lines",
                _Scene = "Main"
            }
        };

        /// <summary>
        /// Stays null until LoadLevels assigns it. GetLevelDefinition(int) and GetNextLevelId
        /// dereference it, so calling either one before loading throws an exception.
        /// </summary>
        public static List<LevelDefVO> _LevelDefs;
        /// <summary>
        /// Level ids start again at 1 inside each mission, so a level here is identified only by
        /// the pair of mission id and level id. Lookups find missions by scanning for a matching
        /// _ID, not by using the Mission key itself. Mission 1 is the only entry created with
        /// _IsLocked false. The table holds 59 levels in all: 2, 5, 6, 6, 7, 8, 9 and 16 per
        /// mission.
        /// </summary>
        public static Dictionary<Mission, List<LevelDefVO>> _TicTacToeMissionLevels = new Dictionary<Mission, List<LevelDefVO>>()
        {
            {
                new Mission() { _ID = 1, _MissionTitle = "Canis Minor", _IsLocked = false},
                new List<LevelDefVO>()
                {
                    new LevelDefVO() { _LevelId = 1,  _BoardDimension = new Vector2(3,3), _Difficulty = Difficulty.Tutorial,  _Caption = "tutorial", _SymbolsToWin = 3, _WinsRequired = 1, _RewardForWin = 1, _ChanceToHumanStart = 1f },
                    new LevelDefVO() { _LevelId = 2,  _BoardDimension = new Vector2(3,3), _Difficulty = Difficulty.Tutorial,  _Caption = "tutorial", _SymbolsToWin = 3, _WinsRequired = 1, _RewardForWin = 2, _ChanceToHumanStart = 1f }
                }
            },
            {
                new Mission() { _ID = 2, _MissionTitle = "Casiopeia", _IsLocked = true },
                new List<LevelDefVO>()
                {
                    new LevelDefVO() { _LevelId = 1, _BoardDimension = new Vector2(3,3), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 3, _WinsRequired = 1, _RewardForWin = 4, _ChanceToHumanStart = 1f },
                    new LevelDefVO() { _LevelId = 2,  _BoardDimension = new Vector2(3,3), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 3, _WinsRequired = 2, _RewardForWin = 4, _ChanceToHumanStart = 1.0f },
                    new LevelDefVO() { _LevelId = 3,  _BoardDimension = new Vector2(4,4), _Difficulty = Difficulty.Easy,  _Caption = "easy", _SymbolsToWin = 3, _WinsRequired = 1, _RewardForWin = 5, _ChanceToHumanStart = 1.0f },
                    new LevelDefVO() { _LevelId = 4,  _BoardDimension = new Vector2(4,4), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 2, _RewardForWin = 5, _ChanceToHumanStart = 1.0f },
                    new LevelDefVO() { _LevelId = 5,  _BoardDimension = new Vector2(4,4), _Difficulty = Difficulty.Easy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 3, _RewardForWin = 6, _ChanceToHumanStart = 1.0f }
                }
            },
            {
                new Mission() { _ID = 3, _MissionTitle = "Aries", _IsLocked = true},
                new List<LevelDefVO>()
                {
                    new LevelDefVO() { _LevelId = 1, _BoardDimension = new Vector2(4,4), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 2, _RewardForWin = 6, _ChanceToHumanStart = 1f },
                    new LevelDefVO() { _LevelId = 2,  _BoardDimension = new Vector2(4,4), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 2, _RewardForWin = 6, _ChanceToHumanStart = 1.0f },
                    new LevelDefVO() { _LevelId = 3,  _BoardDimension = new Vector2(5,5), _Difficulty = Difficulty.Easy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 1, _RewardForWin = 6, _ChanceToHumanStart = 1.0f },
                    new LevelDefVO() { _LevelId = 4,  _BoardDimension = new Vector2(5,5), _Difficulty = Difficulty.Easy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 2, _RewardForWin = 6, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 5,  _BoardDimension = new Vector2(5,5), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 5, _WinsRequired = 2, _RewardForWin = 6, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 6,  _BoardDimension = new Vector2(5,5), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 5, _WinsRequired = 3, _RewardForWin = 7, _ChanceToHumanStart = 0.5f }
                }
            },
            {
                new Mission() { _ID = 4, _MissionTitle = "Cancer", _IsLocked = true},
                new List<LevelDefVO>()
                {
                    new LevelDefVO() { _LevelId = 1, _BoardDimension = new Vector2(5,5), _Difficulty = Difficulty.Easy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 2, _RewardForWin = 7, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 2,  _BoardDimension = new Vector2(5,5), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 3, _RewardForWin = 7, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 3,  _BoardDimension = new Vector2(5,5), _Difficulty = Difficulty.UltraEasy,  _Caption = "easy", _SymbolsToWin = 4, _WinsRequired = 3, _RewardForWin = 7, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 4,  _BoardDimension = new Vector2(5,5), _Difficulty = Difficulty.Easy,  _Caption = "easy", _SymbolsToWin = 5, _WinsRequired = 1, _RewardForWin = 7, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 5,  _BoardDimension = new Vector2(6,6), _Difficulty = Difficulty.Easy,  _Caption = "easy", _SymbolsToWin = 5, _WinsRequired = 2, _RewardForWin = 8, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 6,  _BoardDimension = new Vector2(6,6), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 5, _WinsRequired = 3, _RewardForWin = 8, _ChanceToHumanStart = 0.5f }
                }
            },
            {
                new Mission() { _ID = 5, _MissionTitle = "Ursa Minor", _IsLocked = true},
                new List<LevelDefVO>()
                {
                    new LevelDefVO() { _LevelId = 1, _BoardDimension = new Vector2(6,6), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 4, _WinsRequired = 2, _RewardForWin = 8, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 2,  _BoardDimension = new Vector2(6,6), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 4, _WinsRequired = 3, _RewardForWin = 8, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 3,  _BoardDimension = new Vector2(6,6), _Difficulty = Difficulty.Easy,  _Caption = "medium", _SymbolsToWin = 5, _WinsRequired = 2, _RewardForWin = 9, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 4,  _BoardDimension = new Vector2(6,6), _Difficulty = Difficulty.Easy,  _Caption = "medium", _SymbolsToWin = 5, _WinsRequired = 3, _RewardForWin = 9, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 5,  _BoardDimension = new Vector2(6,6), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 5, _WinsRequired = 2, _RewardForWin = 9, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 6,  _BoardDimension = new Vector2(7,7), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 5, _WinsRequired = 3, _RewardForWin = 10, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 7,  _BoardDimension = new Vector2(7,7), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 5, _WinsRequired = 4, _RewardForWin = 10, _ChanceToHumanStart = 0.5f },
                }
            },
            {
                new Mission() { _ID = 6, _MissionTitle = "Libra", _IsLocked = true},
                new List<LevelDefVO>()
                {
                    new LevelDefVO() { _LevelId = 1, _BoardDimension = new Vector2(7,7), _Difficulty = Difficulty.Easy,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 2, _RewardForWin = 10, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 2,  _BoardDimension = new Vector2(7,7), _Difficulty = Difficulty.Easy,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 10, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 3,  _BoardDimension = new Vector2(7,7), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 2, _RewardForWin = 11, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 4,  _BoardDimension = new Vector2(7,7), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 11, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 5,  _BoardDimension = new Vector2(8,8), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 5, _WinsRequired = 3, _RewardForWin = 12, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 6,  _BoardDimension = new Vector2(8,8), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 12, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 7,  _BoardDimension = new Vector2(8,8), _Difficulty = Difficulty.Medium,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 4, _RewardForWin = 13, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 8,  _BoardDimension = new Vector2(8,8), _Difficulty = Difficulty.Medium,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 5, _RewardForWin = 15, _ChanceToHumanStart = 0.5f }
                }
            },
            {
                new Mission() { _ID = 7, _MissionTitle = "Capricornus", _IsLocked = true},
                new List<LevelDefVO>()
                {
                    new LevelDefVO() { _LevelId = 1, _BoardDimension = new Vector2(8,8), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 5, _RewardForWin = 15, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 2,  _BoardDimension = new Vector2(9,9), _Difficulty = Difficulty.EasyMedium,  _Caption = "medium", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 16, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 3,  _BoardDimension = new Vector2(9,9), _Difficulty = Difficulty.Medium,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 2, _RewardForWin = 16, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 4,  _BoardDimension = new Vector2(9,9), _Difficulty = Difficulty.Medium,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 16, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 5,  _BoardDimension = new Vector2(9,9), _Difficulty = Difficulty.Medium,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 4, _RewardForWin = 17, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 6,  _BoardDimension = new Vector2(9,9), _Difficulty = Difficulty.MediumHard,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 17, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 7,  _BoardDimension = new Vector2(10,10), _Difficulty = Difficulty.MediumHard,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 17, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 8,  _BoardDimension = new Vector2(10,10), _Difficulty = Difficulty.MediumHard,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 4, _RewardForWin = 18, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 9,  _BoardDimension = new Vector2(10,10), _Difficulty = Difficulty.MediumHard,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 5, _RewardForWin = 19, _ChanceToHumanStart = 0.5f }
                }
            },
            {
                new Mission() { _ID = 8, _MissionTitle = "Leo", _IsLocked = true},
                new List<LevelDefVO>()
                {
                    new LevelDefVO() { _LevelId = 1, _BoardDimension = new Vector2(8,8), _Difficulty = Difficulty.EasyMedium,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 2, _RewardForWin = 20, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 2,  _BoardDimension = new Vector2(9,9), _Difficulty = Difficulty.EasyMedium,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 2, _RewardForWin = 21, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 3,  _BoardDimension = new Vector2(9,9), _Difficulty = Difficulty.Medium,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 1, _RewardForWin = 22, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 4,  _BoardDimension = new Vector2(9,9), _Difficulty = Difficulty.Medium,  _Caption = "hard", _SymbolsToWin = 6, _WinsRequired = 2, _RewardForWin = 23, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 5,  _BoardDimension = new Vector2(10,10), _Difficulty = Difficulty.Medium,  _Caption = "harder", _SymbolsToWin = 5, _WinsRequired = 2, _RewardForWin = 24, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 6,  _BoardDimension = new Vector2(10,10), _Difficulty = Difficulty.MediumHard,  _Caption = "harder", _SymbolsToWin = 5, _WinsRequired = 3, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 7,  _BoardDimension = new Vector2(10,10), _Difficulty = Difficulty.MediumHard,  _Caption = "harder", _SymbolsToWin = 6, _WinsRequired = 2, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 8,  _BoardDimension = new Vector2(10,10), _Difficulty = Difficulty.MediumHard,  _Caption = "harder", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 9,  _BoardDimension = new Vector2(10,10), _Difficulty = Difficulty.MediumHard,  _Caption = "harder", _SymbolsToWin = 6, _WinsRequired = 4, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 10, _BoardDimension = new Vector2(11,11), _Difficulty = Difficulty.MediumHard,  _Caption = "harder", _SymbolsToWin = 5, _WinsRequired = 3, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 11,  _BoardDimension = new Vector2(11,11), _Difficulty = Difficulty.MediumHard,  _Caption = "harder", _SymbolsToWin = 6, _WinsRequired = 2, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 12,  _BoardDimension = new Vector2(11,11), _Difficulty = Difficulty.Hard,  _Caption = "harder", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 13,  _BoardDimension = new Vector2(11,11), _Difficulty = Difficulty.Hard,  _Caption = "hardest", _SymbolsToWin = 6, _WinsRequired = 3, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 14,  _BoardDimension = new Vector2(11,11), _Difficulty = Difficulty.MediumHard,  _Caption = "hardest", _SymbolsToWin = 6, _WinsRequired = 4, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 15,  _BoardDimension = new Vector2(11,11), _Difficulty = Difficulty.MediumHard,  _Caption = "hardest", _SymbolsToWin = 6, _WinsRequired = 5, _RewardForWin = 25, _ChanceToHumanStart = 0.5f },
                    new LevelDefVO() { _LevelId = 16,  _BoardDimension = new Vector2(11,11), _Difficulty = Difficulty.Hard,  _Caption = "hardest", _SymbolsToWin = 6, _WinsRequired = 10, _RewardForWin = 50, _ChanceToHumanStart = 0.5f }
                }
            }
        };

        /// <summary>
        /// Maps an int key to the boosts listed for it; only the keys 7, 10 and 13 are present.
        /// Reading any other key through the indexer throws KeyNotFoundException, while TryGetValue
        /// or ContainsKey returns false for it.
        /// </summary>
        public static Dictionary<int, List<BoostType>> _UnlockedBoostTypes = new Dictionary<int, List<BoostType>>()
        {
            { 7, new List<BoostType> { BoostType.Rewind } },
            { 10, new List<BoostType> { BoostType.Inspector } },
            { 13, new List<BoostType> { BoostType.BlackOut } }
        };

        /// <summary>
        /// The same three boost types that appear in _UnlockedBoostTypes, listed in the order of
        /// their keys 7, 10 and 13.
        /// </summary>
        public static BoostType[] _TicTacToeBoosts = new BoostType[] { BoostType.Rewind, BoostType.Inspector, BoostType.BlackOut };
        
        /// <summary>
        /// Twelve entries whose _Index equals their list position, 0 to 11. _Code is a language tag
        /// such as "pt-BR", and _LocalizedName is the language's own name written in its own
        /// script.
        /// </summary>
        public static List<Language> _Languages = new List<Language>()
        {
            new Language() { _Index = 0, _Code = "en", _Name = "English", _LocalizedName="English" },
            new Language() { _Index = 1, _Code = "cs", _Name = "Czech", _LocalizedName="Čeština"},
            new Language() { _Index = 2, _Code = "pt-BR", _Name = "Portuguese (Brazil)", _LocalizedName="Português (Brasil)"},
            new Language() { _Index = 3, _Code = "ar", _Name = "Arabic", _LocalizedName="عربى"},
            new Language() { _Index = 4, _Code = "ru", _Name = "Russian", _LocalizedName="Русский" },
            new Language() { _Index = 5, _Code = "pl", _Name = "Polish", _LocalizedName="Polski" },
            new Language() { _Index = 6, _Code = "de", _Name = "German", _LocalizedName="Deutsche" },
            new Language() { _Index = 7, _Code = "it", _Name = "Italian", _LocalizedName="Italiano" },
            new Language() { _Index = 8, _Code = "es", _Name = "Spanish", _LocalizedName="Español" },
            new Language() { _Index = 9, _Code = "th", _Name = "Thai", _LocalizedName="ไทย" },
            new Language() { _Index = 10, _Code = "fr", _Name = "French", _LocalizedName="Français" },
            new Language() { _Index = 11, _Code = "hi", _Name = "Hindi", _LocalizedName="हिंदी" }

        };

        /// <summary>
        /// Parses the whole text of the TextAsset as a serialized LevelDirectory, then stores its
        /// level list in _LevelDefs and also returns it. Each call replaces any list loaded
        /// earlier. A null asset fails when its text is read. XML that does not match
        /// LevelDirectory makes Deserialize throw InvalidOperationException, and in that case
        /// _LevelDefs keeps its previous value.
        /// </summary>
        public static List<LevelDefVO> LoadLevels(TextAsset xmlFile)
        {
            // Builds a new serializer on each call. How the XML elements map to fields depends on
            // how LevelDirectory is declared.
            XmlSerializer serializer = new XmlSerializer(typeof(LevelDirectory));
            // The using block disposes the reader even when Deserialize throws.
            using (TextReader textReader = new StringReader(xmlFile.text))
            {
                object obj = serializer.Deserialize(textReader);
                LevelDirectory levelDir = (LevelDirectory)obj;

                // The field and the return value point to the same list object, so any change a
                // caller makes to the returned list also shows up in later lookups.
                _LevelDefs = levelDir._LevelDefinisions;
                return _LevelDefs;
            }
        }

        /// <summary>
        /// Returns the first loaded level whose _LevelId matches, so if ids repeat, the earliest
        /// one wins. An id that is not present makes First throw InvalidOperationException. This
        /// overload ignores the mission table entirely.
        /// </summary>
        public static LevelDefVO GetLevelDefinition(int levelId)
        {
            return _LevelDefs.First(x => x._LevelId == levelId);
        }

        /// <summary>
        /// Finds the first mission whose key _ID matches, then the first level in that mission with
        /// the matching _LevelId. For example, (3, 4) gives a 5x5 board, 4 symbols to win, 2 wins
        /// required, a reward of 6 and a chance of 0.5. If either id is missing, First throws
        /// InvalidOperationException.
        /// </summary>
        public static LevelDefVO GetLevelDefinition(int missionId, int levelId)
        {
            return _TicTacToeMissionLevels.First(x => x.Key._ID == missionId).Value.First(x => x._LevelId == levelId);
        }

        /// <summary>
        /// "Next" means the next entry in list order, not the next number. With loaded ids [1, 2,
        /// 3], an input of 2 gives index 1, so nextIndex is 2 and the result is 3. An input of 3
        /// gives nextIndex 3, which is past Count - 1 (2), so the result is -1. An id that is not
        /// in the list makes FindIndex return -1, so nextIndex is 0 and the result is also -1.
        /// </summary>
        public static int GetNextLevelId(int levelId) 
        {
            // Adding one turns the not-found result of -1 into 0. The check below depends on this
            // to catch a missing id.
            int nextIndex = _LevelDefs.FindIndex(x => x._LevelId == levelId) + 1;

            if (nextIndex > _LevelDefs.Count - 1 || nextIndex == 0)
            {
                return -1;
            }
            else
            {
                // Searches the list again and arrives at the same position as nextIndex, so this
                // returns the _LevelId stored at _LevelDefs[nextIndex].
                return _LevelDefs[_LevelDefs.FindIndex(x => x._LevelId == levelId) + 1]._LevelId;
            }
        }

        /// <summary>
        /// Writes one CSV row for every level in the hardcoded mission table, not for _LevelDefs.
        /// The output file is path followed by "/Levels.csv". StreamWriter creates that file, or
        /// overwrites it if it already exists, and the directory must already exist.
        /// </summary>
        public static void DumpLevelSetup(string path)
        {
            using (TextWriter tw = new StreamWriter(path + "/Levels.csv"))
            {
                // Eight columns. The board size goes out as one field, such as "3x3", which is why
                // the format string below has nine placeholders for eight columns.
                tw.WriteLine("Mission, Level, Board, Symbols To Win, Wins Needed, Difficulty, Reward, Chance for human start");
                // A running number that counts across every mission, not the per-mission _LevelId.
                // For example, mission 2 level 1 is written as 3 because mission 1 has two levels.
                int levelCounter = 1;

                // Missions and their levels come out in the dictionary's enumeration order, and
                // levelCounter follows that same order.
                foreach(var entry in _TicTacToeMissionLevels)
                {
                    foreach (LevelDefVO cfg in entry.Value)
                    {
                        // Placeholders 2 and 3 are joined by a literal x to form the board column.
                        // _Difficulty is written as its enum member name, and the remaining values
                        // use their default string form.
                        tw.WriteLine(string.Format("{0}, {1}, {2}x{3}, {4}, {5}, {6}, {7}, {8}"
                            , entry.Key._ID
                            , levelCounter
                            , cfg._BoardDimension.X(), cfg._BoardDimension.Y()
                            , cfg._SymbolsToWin
                            , cfg._WinsRequired
                            , cfg._Difficulty
                            , cfg._RewardForWin
                            , cfg._ChanceToHumanStart));
                        // Advances once per level row, so after the loops it holds one more than
                        // the total number of rows written.
                        levelCounter++;
                    }
                }

                // Pushes any buffered rows out to the file before the using block closes the
                // writer.
                tw.Flush();
            }
        }
    }
}

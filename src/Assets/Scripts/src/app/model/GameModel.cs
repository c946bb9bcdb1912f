/*
 * Holds the player's persistent game state as a scene singleton, loading it from
 * SimpleLocalStorage when the component wakes and writing it back on request. Init runs the load,
 * patches defaults and missing sub-objects, merges level and mission definitions into saved
 * progress and seeds boost counts, and saves at once only when new level stats were added. The
 * game state is stored twice, as one "GameState" blob and as separate per-field keys, and loading
 * mostly lets the separate keys win over the blob. SessionLog collects per-session counts for
 * analytics, and StatisticsHelper updates win records in the shared state through
 * GameModel.Instance.
 */
using System;
using System.Collections.Generic;
using Assets.Main.src.app.storage;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.def;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.Scripts.src.app.ui.Boosts;
using UnityEngine;
using Random = System.Random;
using Assets.Scripts.src.game.ai;
using Assets.Scripts.src.app.screens.screen;
using Assets.External_Assets.Utils.components;
using System.Linq;


namespace Assets.Scripts.src.app.model {

public class GameModel : MonoBehaviour {
    /// <summary>
    /// Set in Awake; SessionLog and StatisticsHelper read all state through it, so they need this
    /// component to have woken first.
    /// </summary>
    public static GameModel Instance;
    public GameStateVO _GameState = new GameStateVO();
    public TimeManagerVO _TimeManagerState = new TimeManagerVO();
    public CheckUpdateVO _CheckUpdateState = new CheckUpdateVO();
    public CrossPromoVO _CrossPromoState = new CrossPromoVO();

    public SessionLog _SessionLog = new SessionLog();

    private void Awake() {
        Instance = this;
        Init();
    }

    /// <summary>
    /// Order matters: data must be loaded before defaults are patched, and CheckStatistics must run
    /// before anything reads _Statistics. Save runs only if LoadLevels added level stats; mission
    /// merges and new boost keys alone do not trigger it.
    /// </summary>
    public void Init()
    {
        this.LoadData();

        if (String.IsNullOrEmpty(this._GameState._PlayerName)) {
            // An empty or missing name gets the localized default, which stays in memory and is
            // stored on the next Save.
            this._GameState._PlayerName = I2.Loc.ScriptLocalization.Get("PLAYER");
        }

        // An icon index above the unlocked count is reset; e.g. icon 2 with 1 unlocked becomes 0,
        // while icon 1 with 1 unlocked stays.
        if (this._GameState._PlayerIcon > this._GameState._PlayerIconsUnlocked) {
            this._GameState._PlayerIcon = 0;
        }

        this.CheckStatistics();
        
        bool hasAdditions = this.LoadLevels();
        this.LoadBoosts();

        if (hasAdditions) this.Save();
    }

    /// <summary>
    /// Reads the "GameState" blob, then overlays each separately stored part, keeping the blob's
    /// value wherever a separate key returns null. If anything in the first block throws, the whole
    /// state is rebuilt from the separate keys alone with empty defaults, so a broken blob loses
    /// only fields that have no key of their own.
    /// </summary>
    private void LoadData() {
        try {
            _GameState = SimpleLocalStorage.Get<GameStateVO>("GameState") ?? new GameStateVO();
            // A separate score of 0 is treated as absent and the blob's Experience is kept; any
            // other value replaces it.
            _GameState.Experience = SimpleLocalStorage.GetOrNull<Int32>("GameState_Score") == 0 ? _GameState.Experience : SimpleLocalStorage.Get<Int32>("GameState_Score");
            _GameState._TicTacToeGameState = SimpleLocalStorage.GetOrNull<TicTacToeGameStateVO>("GameState_TicTacToeState") ?? _GameState._TicTacToeGameState;
            _GameState.LevelStats = SimpleLocalStorage.GetOrNull<List<LevelStatsVO>>("GameState_LevelStats") ?? _GameState.LevelStats;
            _GameState.ProductOwnedIdList = SimpleLocalStorage.GetOrNull<List<String>>("GameState_ProductOwnedIdList") ?? _GameState.ProductOwnedIdList;
            _GameState._Statistics = SimpleLocalStorage.GetOrNull<StatisticsVO>("GameState_Statistics") ?? _GameState._Statistics;
            _GameState._UniqueEvents = SimpleLocalStorage.GetOrNull<List<string>>("GameState_UniqueEvents") ?? _GameState._UniqueEvents;
            // Must run after the TicTacToe state line, since that line may replace the object
            // whose _Boosts is set here.
            _GameState._TicTacToeGameState._Boosts = SimpleLocalStorage.GetOrNull<Dictionary<BoostType, int>>("GameState_BoostsOwnedList") ?? _GameState._TicTacToeGameState._Boosts;
        }
        catch (Exception e) {
            Log.Debug(e.StackTrace.ToString());
            _GameState = new GameStateVO();
            // Here the separate score is taken as is, with no fallback.
            _GameState.Experience = SimpleLocalStorage.GetOrNull<Int32>("GameState_Score");
            _GameState._TicTacToeGameState = SimpleLocalStorage.GetOrNull<TicTacToeGameStateVO>("GameState_TicTacToeState") ?? new TicTacToeGameStateVO();
            _GameState.LevelStats = SimpleLocalStorage.GetOrNull<List<LevelStatsVO>>("GameState_LevelStats") ?? new List<LevelStatsVO>();
            _GameState.ProductOwnedIdList = SimpleLocalStorage.GetOrNull<List<String>>("GameState_ProductOwnedIdList") ?? new List<String>();
            _GameState._Statistics = SimpleLocalStorage.GetOrNull<StatisticsVO>("GameState_Statistics") ?? new StatisticsVO();
            _GameState._UniqueEvents = SimpleLocalStorage.GetOrNull<List<string>>("GameState_UniqueEvents") ?? new List<string>();
            _GameState._TicTacToeGameState._Boosts = SimpleLocalStorage.GetOrNull<Dictionary<BoostType, int>>("GameState_BoostsOwnedList") ?? new Dictionary<BoostType, int>();
        }

        try {
            // Time-manager and cross-promo state fall back to fresh objects on null or on any read
            // error.
            _TimeManagerState = SimpleLocalStorage.Get<TimeManagerVO>("TimeManagerId") ?? new TimeManagerVO();
        }
        catch (Exception) {
            _TimeManagerState = new TimeManagerVO();
        }

        try {
            _CrossPromoState = SimpleLocalStorage.Get<CrossPromoVO>("CrossPromoId") ?? new CrossPromoVO();
        } catch (Exception) {
            _CrossPromoState = new CrossPromoVO();
        }
        // No try here; on null the field's current instance is kept.
        _CheckUpdateState = SimpleLocalStorage.GetOrNull<CheckUpdateVO>("CheckUpdateId") ?? _CheckUpdateState;
    }

    /// <summary>
    /// Deserialized statistics may lack the difficulty dictionaries; this creates them so later
    /// ContainsKey calls in StatisticsHelper and SessionLog do not run on null.
    /// </summary>
    public void CheckStatistics() {
        if (this._GameState._Statistics == null) {
            this._GameState._Statistics = new StatisticsVO();
        }
        else {
			if (_GameState._Statistics._SingleplayerDifficultyRecord == null) {
				_GameState._Statistics._SingleplayerDifficultyRecord = new Dictionary<Difficulty, WinRecordCollection>();
			}
			if (_GameState._Statistics._MultiplayerDifficultyRecord == null) {
				_GameState._Statistics._MultiplayerDifficultyRecord = new Dictionary<Difficulty, WinRecordCollection>();
			}
        }
    }

    /// <summary>
    /// Gives every BoostType a count entry, 0 when new, without touching saved counts, so code can
    /// index _Boosts by any boost type.
    /// </summary>
    void LoadBoosts() {
        foreach (var type in Enum.GetValues(typeof(BoostType))) {
            if (_GameState._TicTacToeGameState._Boosts.ContainsKey((BoostType) type)) continue;
            _GameState._TicTacToeGameState._Boosts.Add((BoostType) type, 0);
        }
        // The video allowance is reset to 3 on every Init, whatever was saved.
        _GameState._TicTacToeGameState._BoostVideosRemaining = 3;
    }

    private bool LoadLevels()
    {
        bool hasChanges = false;

        // -1 means not assigned yet; a one-time draw puts about 97% of users in group 0 and the
        // rest in group 1, and the result is kept in the game state.
        if( Instance._GameState.UserGroup == -1 )
        {
            if( UnityEngine.Random.value > 0.03f )
                Instance._GameState.UserGroup = 0;
            else
                Instance._GameState.UserGroup = 1;
        }

        var levels = new List<LevelDefVO>();
        
        // Each level definition without saved stats gets a new LevelStatsVO, locked by default
        // except for the first definition, which is unlocked; this is the only place that sets the
        // save flag.
        foreach (var levelDef in levels)
        {
            LevelStatsVO levelStatsVo = _GameState.LevelStats.Find(x => x._LevelId == levelDef._LevelId);
            if (levelStatsVo == null)
            {
                // Add new level first time.
                levelStatsVo = new LevelStatsVO(levelDef._LevelId);
                _GameState.LevelStats.Add(levelStatsVo);
                hasChanges = true;

                if (levelDef._LevelId == levels[0]._LevelId) {
                    levelStatsVo._Completed = false;
                    levelStatsVo._Locked = false;
                }

                levelStatsVo = null;
            }
        }

        // Remove levels that are now gone.
        _GameState.LevelStats.RemoveAll(x => levels.Any() && levels.All(y => y._LevelId != x._LevelId));
        

        // Mission progress is merged separately; additions there don't affect the returned flag.
        _GameState._TicTacToeGameState._MissionStats = LoadLevelsStats(GameSettings._TicTacToeMissionLevels, _GameState._TicTacToeGameState._MissionStats);

        // Clearing the play level means no level counts as in progress after a load, which
        // SessionLog.LogCampaignProgress checks.
        _GameState._TicTacToeGameState._PlayLevel = null;

        return hasChanges;
    }

    /// <summary>
    /// Merges mission definitions into the saved list in place and returns that same list. A
    /// mission is matched by _ID; unmatched ones are copied with their lock state and title and an
    /// empty level list. Levels are matched by ID and only missing ones are added, so saved lock
    /// states survive; a new level is unlocked only if it is level 1 of mission 1. Nothing is ever
    /// removed, and T only constrains the definition type.
    /// </summary>
    private List<Mission> LoadLevelsStats<T>(Dictionary<Mission, List<T>> levelDefinitions, List<Mission> missionStats) where T : LevelDefBase
    {
        foreach (Mission chessMission in levelDefinitions.Keys)
        {
            Mission missionVO;

            if (missionStats.Any(x => x._ID == chessMission._ID)) {
                missionVO = missionStats.First(x => x._ID == chessMission._ID);
            }
            else
            {
                missionVO = new Mission()
                {
                    _ID = chessMission._ID,
                    _IsLocked = chessMission._IsLocked,
                    _Levels = new List<Level>(),
                    _MissionTitle = chessMission._MissionTitle
                };

                missionStats.Add(missionVO);
            }

            foreach (var level in levelDefinitions[chessMission]) {

                if (missionVO._Levels.Any(x => x.ID == level._LevelId))
                    continue;

                Level levelVo = new Level()
                {
                    ID = level._LevelId,
                    _IsLocked = !(chessMission._ID == 1 && level._LevelId == 1)
                };

                missionVO._Levels.Add(levelVo);
            }
        }

        return missionStats;
    }

    /// <summary>
    /// Sums the levels of all missions with a lower ID, whatever their order in the list; e.g.
    /// missions 1 and 2 with 5 and 8 levels give 13 for missionId 3.
    /// </summary>
    public int GetLevelsCountBeforeMission(int missionId) {
        return _GameState._TicTacToeGameState._MissionStats.Where(x => x._ID < missionId).Sum(x => x._Levels.Count);
    }

    /// <summary>
    /// Rebuilds mission progress from the definitions alone, so every level is locked again except
    /// mission 1 level 1, and clears the play level. LevelStats and other state are untouched, and
    /// nothing is written until Save is called.
    /// </summary>
    public void ClearProgress()
    {
        _GameState._TicTacToeGameState._MissionStats = new List<Mission>();
        _GameState._TicTacToeGameState._MissionStats = LoadLevelsStats(GameSettings._TicTacToeMissionLevels, _GameState._TicTacToeGameState._MissionStats);

        _GameState._TicTacToeGameState._PlayLevel = null;
    }

    public void SaveTimeManazer()
    {
        SimpleLocalStorage.Set("TimeManagerId", _TimeManagerState);
    }

    /// <summary>
    /// Writes the full blob and then each part under its own key, the same keys LoadData reads;
    /// boosts end up stored both inside the TicTacToe state and under their own key.
    /// </summary>
    public void Save() {
        SimpleLocalStorage.Set("GameState", _GameState);
        SimpleLocalStorage.Set("GameState_Score", _GameState.Experience);
        SimpleLocalStorage.Set("GameState_TicTacToeState", _GameState._TicTacToeGameState);
        SimpleLocalStorage.Set("GameState_LevelStats", _GameState.LevelStats);
        SimpleLocalStorage.Set("GameState_ProductOwnedIdList", _GameState.ProductOwnedIdList);
        SimpleLocalStorage.Set("GameState_Statistics", _GameState._Statistics);
        SimpleLocalStorage.Set("GameState_UniqueEvents", _GameState._UniqueEvents);
        SimpleLocalStorage.Set("GameState_BoostsOwnedList", _GameState._TicTacToeGameState._Boosts);
    }

    public void SaveCheckUpdate() {
        SimpleLocalStorage.Set("CheckUpdateId", _CheckUpdateState);
    }

    public void SaveCrossPromo() {
        SimpleLocalStorage.Set("CrossPromoId", _CrossPromoState);
    }

}

[Serializable]
public class GameStateVO {

    public string _PlayerName;
    /// <summary>
    /// A new GUID is made whenever a GameStateVO is constructed, so a user with no saved blob, or
    /// one whose blob fails to load, gets a new ID.
    /// </summary>
    public string UserId = System.Guid.NewGuid().ToString();
    public int _CurrentGameId;
    public int SessionCounter;
    public int UserAds;
    public Boolean IsSoundEnabled = true;
    public Boolean IsMusicEnabled = true;
    public Boolean IsNotificationsEnabled = true;
    public Boolean _IsUndoActive;
    public Boolean _GoogleLoged;
    public Int32 Experience;
    public int Level;
    public TicTacToeGameStateVO _TicTacToeGameState = new TicTacToeGameStateVO();
    public Boolean _LeaderboardActive;
    public Boolean _TriggerLeaderboardOnBoarding;
    public DailyBonusStateVO _DailyBonusState = new DailyBonusStateVO();
    public Boolean _OnBoarding = true;
    public Boolean _TriggerTutarialPopup = true;

    /// <summary>
    /// Reset to 0 by Init when above _PlayerIconsUnlocked.
    /// </summary>
    public int _PlayerIcon;

    public int _LastMultiplayerGridIndex = 2;
    public int _LastMultiplayerSymbolsToWinIndex = 1;

    public int _LastCustomSingleplayerGridIndex = 3;
    public int _LastCustomSingleplayerSymbolsToWinIndex = 1;
    public int _LastCustomSingleplayerDificultyIndex = 1;

    public int _PlayerIconsUnlocked = 1;

    public List<String> ProductOwnedIdList = new List<string>();

    public List<LevelStatsVO> LevelStats = new List<LevelStatsVO>();

    /// <summary>
    /// No initializer; CheckStatistics creates it when missing.
    /// </summary>
    public StatisticsVO _Statistics;

    public List<string> _UniqueEvents = new List<string>();

	/// <summary>
	/// -1 until LoadLevels assigns group 0 or 1.
	/// </summary>
	public int UserGroup = -1;

    public int RateUsDialogShowCount;
    public int RateUsDialogRated;


}

[Serializable]
public class LevelStatsVO
{
    public int _LevelId;
    public int _Lose;
    public int _Draw;
    public int _Wins;
    public bool _Completed;
    /// <summary>
    /// New level stats start locked; LoadLevels unlocks only the first defined level.
    /// </summary>
    public bool _Locked = true;

    public LevelStatsVO(int levelId) {
        _LevelId = levelId;
    }
}

[Serializable]
public class StatisticsVO {
	public int _CustomSingleplayerWins;
	public int _CampainSinglePlayerWins;
	public int _PlayerWinStreak;
	
	/// <summary>
	/// Keyed by difficulty; entries are created by StatisticsHelper on the first recorded game at
	/// that difficulty.
	/// </summary>
	public Dictionary<Difficulty, WinRecordCollection> _SingleplayerDifficultyRecord = new Dictionary<Difficulty, WinRecordCollection>();


	public int _MultiplayerWins;
	public Dictionary<Difficulty, WinRecordCollection> _MultiplayerDifficultyRecord = new Dictionary<Difficulty, WinRecordCollection>();
	public List<WinStatistics> _WinStatistics = new List<WinStatistics>();
	public int _DrawLinesLevelWins;
	public int _GlowChessWins;
	public int _UndoCounter;
}



/// <summary>
/// Counts for the current session only; it is not marked serializable and Save does not write it.
/// ProcessLogsOnSessionEnd sends the counts to analytics.
/// </summary>
public class SessionLog
{
    public Dictionary<BoostType, int> _BoostUses = new Dictionary<BoostType, int>();
    public int _LevelsPlayed;

    public void AppendBoostUse(BoostType type)
    {
        if (_BoostUses.ContainsKey(type))
            _BoostUses[type]++;
        else
            _BoostUses.Add(type, 1);
    }

    /// <summary>
    /// Logs one count per boost type used and then clears the map, so a second flush sends nothing
    /// until new uses are recorded.
    /// </summary>
    public void FlushAndLogBoostUses()
    {
        foreach (var k in _BoostUses.Keys)
            AnalyticsHelper.LogCount("Boost Session Uses", k.ToString(), _BoostUses[k]);

        _BoostUses.Clear();
    }

    public void LogCampaignProgress() {
        // Logs only if a level setup is still set when the session ends.
        if (GameModel.Instance._GameState._TicTacToeGameState._PlayLevel != null) {
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("Application quit on level",
               "Level " + GameModel.Instance._GameState._TicTacToeGameState._PlayLevel.GetLevelNumber(),
               string.Empty, 0);
        }
    }

    public void LogGamesCount() {
        AnalyticsHelper.LogCount("Games Played", "Session", _LevelsPlayed);
        try {
            // The overall total sums wins, draws and losses over singleplayer difficulty records
            // only; any exception here is reported to analytics instead of thrown.
            AnalyticsHelper.LogCount("Games Played", "Overall", GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.Sum(x => x.Value._Wins + x.Value._Draws + x.Value._Loses));
        }
        catch (Exception e) {
            MainContext.Instance.GoogleAnalyticsV4.LogException("Failed to log games count overall : " + e.Message, false);
        }
    }

    /// <summary>
    /// Flushing clears the boost counts, so calling this twice logs boost uses only once.
    /// </summary>
    public void ProcessLogsOnSessionEnd() {
        FlushAndLogBoostUses();
        LogCampaignProgress();
        LogGamesCount();
    }
}

public static class StatisticsHelper {
    /// <summary>
    /// Records a win for the board size and win length: duration is measured against
    /// DateTime.UtcNow, so startTime must be UTC, and turns count the used tiles whose _Type equals
    /// playerSymbol. Only best time and fewest turns are lowered, _Wins is always increased, and
    /// nothing is saved here.
    /// </summary>
    public static void SaveLevelStatictics(Vector2 board, int symbolsToWin, int playerSymbol, DateTime startTime) {
        TimeSpan length = DateTime.UtcNow - startTime;
        int turns = InGameCore.Instace._GameEngine.m_usedTiles.Count(x => x._Type == playerSymbol);

        WinStatistics currentWinStat = null;
        // Records are keyed by board.X() and win length, so boards with the same X share a record.
        if (GameModel.Instance._GameState._Statistics._WinStatistics.Any(x => x._BoardDimension == board.X() && x._SymbolsToWin == symbolsToWin)) {
            currentWinStat = GameModel.Instance._GameState._Statistics._WinStatistics.First(x => x._BoardDimension == board.X() && x._SymbolsToWin == symbolsToWin);
        }
        else {
            // A new record starts at 1000 days and Int32.MaxValue so the first call's values
            // replace both.
            currentWinStat = new WinStatistics() {
                _BoardDimension = board.X(),
                _SymbolsToWin = symbolsToWin,
                _BestTime = TimeSpan.FromDays(1000),
                _LowestTurnsToVictory = Int32.MaxValue
            };
            GameModel.Instance._GameState._Statistics._WinStatistics.Add(currentWinStat);
        }

        if (currentWinStat._BestTime > length) 
            currentWinStat._BestTime = length;

        if (currentWinStat._LowestTurnsToVictory > turns)
            currentWinStat._LowestTurnsToVictory = turns;
        
        currentWinStat._Wins++;
    }

    /// <summary>
    /// Adds the stored record's random shift to the difficulty and clamps to 0..7; e.g. 6 with a
    /// shift of +2 gives 8, clamped to 7. The shift is drawn anew on each call, so repeated calls
    /// can differ. Without a record the difficulty comes back unchanged.
    /// </summary>
    public static Difficulty GetDifficulty(Difficulty diff)
    {
        if (GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.ContainsKey(diff))
        {
            WinRecordCollection collection = GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord[diff];
            int newDiff = (int) diff + (collection._DifficultyShift);
            return (Difficulty) ((newDiff < 0) ? 0 : (newDiff > 7) ? 7 : newDiff);
        }
        else {
            return diff;
        }
    }

    /// <summary>
    /// 0 when no games are recorded for this difficulty.
    /// </summary>
    public static int GetPlayerDifficultyScore(Difficulty diff) {
        if (GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.ContainsKey(diff))
        {
            WinRecordCollection collection = GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord[diff];
            return collection._PlayerScore;
        }
        else {
            return 0;
        }
    }

	/// <summary>
	/// Gets or creates the collection for the difficulty, then counts the result in the record for
	/// this board and win length; not saved here.
	/// </summary>
	public static void SaveMultiplayerDifficultyStatistics(Difficulty difficulty, Vector2 board, int symbolsToWin, GameResult result) {
		WinRecordCollection content = null;
		if (GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord.ContainsKey(difficulty)) {
			content = GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord[difficulty];
		}
		else
		{
			content = new WinRecordCollection();
			GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord.Add(difficulty, content);
		}

		if (content != null) {
			ProcessRecord(board, symbolsToWin, result, content);
		}
	}

	/// <summary>
	/// Same as the multiplayer version but for the singleplayer map, whose records drive
	/// GetDifficulty and GetPlayerDifficultyScore.
	/// </summary>
	public static void SaveSingleplayerDifficultyStatistics(Difficulty difficulty, Vector2 board, int symbolsToWin, GameResult result) {
		WinRecordCollection content = null;
		if (GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.ContainsKey(difficulty)) {
			content = GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord[difficulty];
		}
		else
		{
			content = new WinRecordCollection();
			GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.Add(difficulty, content);
		}

		if (content != null) {
			ProcessRecord(board, symbolsToWin, result, content);
		}
	}


	private static void ProcessRecord(Vector2 board, int symbolsToWin, GameResult result,  WinRecordCollection record) {
		WinRecord recordContent = null;
		// Boards are compared by Vector2 equality together with the win length; each new pair gets
		// its own record.
		if (record.Any(x => x._Board == board && x._SymblsToWin == symbolsToWin)) {
			recordContent = record.First(x => x._Board == board && x._SymblsToWin == symbolsToWin);
		}
		else {
			recordContent = new WinRecord(){_Board = board, _SymblsToWin = symbolsToWin};
			record.Add(recordContent);
		}

		if (recordContent != null) {
			LogResult(recordContent, result);
		}
	}
		

	/// <summary>
	/// Any result value without a case here changes nothing.
	/// </summary>
	private static void LogResult(WinRecord rec, GameResult res) {
		switch (res) {
			case GameResult.Win:
				rec._Win++;
				break;
			case GameResult.Lose:
				rec._Lose++;
				break;
			case GameResult.Draw:
				rec._Draw++;
				break;
		}
	}
}

}

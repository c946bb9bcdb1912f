/*
 * Abstract base for a mission screen that creates one level button per level definition and binds
 * each button to its Level model from the mission data. Subclasses supply the definitions, mission
 * data, lock state, click handling and, optionally, titles. Awake creates the button list, and
 * Start then runs FillLevels. FillLevels instantiates any missing button at the matching preset
 * position, and SettingUpLevel wires its click listener, title and star sprites. ReloadLevelStats
 * later rebinds the Level models, building the buttons first if none exist.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework.GameModels;
using System.Collections.Generic;
using Assets.Main.src.app.utils;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public abstract class MonoMission<T> : MonoBehaviour where T : LevelDefBase
    {
        public int _MisionId;
        public GameObject _LevelPrefab;
        /// <summary>
        /// Indexed in definition order, so it needs at least as many entries as GetLevelDefinitions
        /// returns.
        /// </summary>
        public RectTransform[] _LevelPositions;
        public Transform _LevelsPanel;

        public Sprite starOn;
        public Sprite starOff;

        /// <summary>
        /// Buttons already created, matched by their 1-based _Id. This lets FillLevels run again
        /// without creating duplicates.
        /// </summary>
        protected List<MonoLevel<T>> _Levels;

        protected void Awake()
        {
            
            _Levels = new List<MonoLevel<T>>();
        }

        protected void Start()
        {

            FillLevels();
        }

        protected void FillLevels()
        {


            // A locked mission creates and sets up no buttons.
            if (!IsLocked())
            {
                List<T> levels = GetLevelDefinitions();
                for (int i = 0; i < levels.Count; i++)
                {
                    // Ids are 1-based in list order. The third definition gets id 3 and the object
                    // name Level-3, and that id must match a Level.ID in the mission data.
                    int id = i + 1;
                    T levelDef = levels[i];
                    // Reuses an existing button with this id, so a repeated call only reapplies
                    // the setup.
                    MonoLevel<T> item = _Levels.FirstOrDefault(x => x._Id == id);

                    if (item == null)
                    {
                        // Spawns at the preset's world position under _LevelsPanel and copies the
                        // preset's scale. The prefab must carry a MonoLevel<T> of the same T.
                        GameObject itemGo = Instantiate(_LevelPrefab, _LevelPositions[i].position, Quaternion.identity, _LevelsPanel);
                        item = itemGo.GetComponent<MonoLevel<T>>();
                        item._Id = id;
                        item.name = "Level-" + id;

                        item.transform.localScale = _LevelPositions[i].localScale;

                        item._LevelDefinition = levelDef;
                        _Levels.Add(item);

                    }
                    // Runs for new and reused buttons alike, so titles, listeners and stars are
                    // refreshed on every fill.
                    SettingUpLevel(item);
                }
            }
        }
        public void ReloadLevelStats()
        {
            // Builds the buttons if none exist yet. For a locked mission this adds nothing, and
            // the loop has nothing to visit.
            if (!_Levels.Any())
                FillLevels();

            
            foreach (MonoLevel<T> level in _Levels)
            {
                // A button with no matching Level keeps its previous _Level.
                Level levelData = GetLevelData(level);
                if (levelData == null)
                {
                    Debug.Log("Null LevelData");
                    continue;
                }
                level._Level = levelData;
            }

        }
        Level GetLevelData(MonoLevel<T> tableLevel)
        {
            if (tableLevel == null)
                return null;
            // Mission data is fetched again on every call, and the result is the Level whose ID
            // equals the button's _Id, or null.
            Mission missionData = GetMissionData();
            if (missionData == null)
            {
                Debug.Log("Null MissionData");
                return null;
            }
            return missionData._Levels.FirstOrDefault(x => x.ID == tableLevel._Id);
        }



        void SettingUpLevel(MonoLevel<T> tableLevel)
        {
            Level levelData = GetLevelData(tableLevel);
            if (levelData == null)
            {
                Debug.Log("Null LevelData");
                return;
            }
            tableLevel._Level = levelData;

            // Listeners are cleared before one is added, so repeated setups of a reused button do
            // not stack click handlers.
            tableLevel._SaveMouseDown.CLICK.RemoveListenerAll();
            tableLevel._SaveMouseDown.CLICK.AddListener(() => LevelClick(tableLevel));
            tableLevel._LevelTitle.text = GetLevelTitle(tableLevel._Id);

            // Locked levels keep whatever star sprites the prefab already has.
            if (levelData._IsLocked)
                return;

            tableLevel._Level._Stars = levelData._Stars;

            // Looks for a direct child named Stars. Once it is found, it must hold FirstStar,
            // SecondStar and ThirdStar children with Image components.
            Transform starPanel = tableLevel.transform.Find("Stars");
            if (starPanel != null)
            {

                // The star count sets how many sprites are on: 2 gives on, on, off. Any value
                // outside 1 to 3, such as 0, turns all three off.
                if (levelData._Stars == 1)
                {
                    starPanel.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    starPanel.Find("SecondStar").GetComponent<Image>().sprite = starOff;
                    starPanel.Find("ThirdStar").GetComponent<Image>().sprite = starOff;
                }
                else if (levelData._Stars == 2)
                {
                    starPanel.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    starPanel.Find("SecondStar").GetComponent<Image>().sprite = starOn;
                    starPanel.Find("ThirdStar").GetComponent<Image>().sprite = starOff;

                }
                else if (levelData._Stars == 3)
                {
                    starPanel.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    starPanel.Find("SecondStar").GetComponent<Image>().sprite = starOn;
                    starPanel.Find("ThirdStar").GetComponent<Image>().sprite = starOn;
                }
                else
                {
                    starPanel.Find("FirstStar").GetComponent<Image>().sprite = starOff;
                    starPanel.Find("SecondStar").GetComponent<Image>().sprite = starOff;
                    starPanel.Find("ThirdStar").GetComponent<Image>().sprite = starOff;
                }
            }
        }



        /// <summary>
        /// The default title is the 1-based id as text; override this for other labels.
        /// </summary>
        public virtual string GetLevelTitle(int levelId)
        {
            return levelId.ToString();
        }


        public abstract List<T> GetLevelDefinitions();
        public abstract void LevelClick(MonoLevel<T> tableLevel);

        public abstract int GetLevelsInMission();

        public abstract Mission GetMissionData();

        public abstract bool IsLocked();
    }
}

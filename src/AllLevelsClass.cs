/*
 * Runs the level sequence for the game scene through one static instance that Awake registers.
 * Awake reads the saved start level and freezes time, and Start launches that level. StartLevel
 * turns off every level, resets the chosen one, resets sausages, menu hints and the follow camera,
 * records the start time, and then resumes the level. Completion scores the elapsed time and the
 * sausages collected, and then reports the result to both the menu and Player.
 */
using UnityEngine;

[System.Serializable]
public class AllLevelsClass : MonoBehaviour
{
    private static AllLevelsClass _allLevels;

    private static int _currentLevelNuber = -1;
    public static int GetLevelNumber() { return _currentLevelNuber; }
    public int startLevel = 0;
    public GameMenuClass gameMenu;
    public LevelClass[] levels;

    public static GameMenuClass GetMenu()
    {
        return _allLevels.gameMenu;
    }

    virtual public void Awake()
    {
        // Every static method reaches the scene through this reference, so none may run before
        // Awake.
        _allLevels = this;
        startLevel = PlayerPrefs.GetInt("start_level", 0);
        // Time stays frozen until StartLevel calls Resume on the chosen level.
        Time.timeScale = 0;
    }

    virtual public void Start()
    {
        StartLevel(startLevel);
    }

    private static float _startLevelTime;

    public static void StartLevel(int levelNumber)
    {
        for (int i = 0; i < _allLevels.levels.Length; i++)
        {
            LevelClass item = _allLevels.levels[i];

            // Null entries in the array are skipped, so gaps in the inspector list do not throw
            // here.
            if (item) item.Reset(false, true);
        }

        _currentLevelNuber = levelNumber;
        // The chosen index is not skipped for null, and it must lie inside the levels array.
        _allLevels.levels[_currentLevelNuber].Reset(true, true);

        SausageClass.Reset();

        _allLevels.gameMenu.StartCoroutine_Auto(_allLevels.gameMenu.Reset(_allLevels.levels[_currentLevelNuber].hints));

        _startLevelTime = Time.time;

        FollowCat.Reset();


        Resume();
    }

    public static void RestartLevel()
    {
        StartLevel(_currentLevelNuber);
    }

    public static void NextLevel()
    {
        // Pre-increment stores the new index before starting, so if level 3 was current, level 4
        // starts and becomes current.
        StartLevel(++_currentLevelNuber);
    }

    virtual public void Update()
    {
        if (Input.GetKey(KeyCode.Alpha8)) StartLevel(startLevel);
    }

    public static void LevelComplete()
    {
        // Elapsed time is measured with Time.time against the moment StartLevel last ran, so a
        // restart starts the clock over.
        float t = Time.time - _startLevelTime;

        int p = Player.GetPoints(_currentLevelNuber, t, SausageClass.collectedCount);

        // The last flag is true when the index is Length - 1, for example index 9 with 10 levels.
        _allLevels.gameMenu.CompleteLevel(t, p, _currentLevelNuber == _allLevels.levels.Length - 1);

        // The final argument is true only when every sausage on the level was collected.
        Player.CompleteLevel(_currentLevelNuber, p, SausageClass.onLevelCount == SausageClass.collectedCount);
    }

    public static void LoseLevel()
    {
        MonoBehaviour.print("Lose Level");
        StartLevel(_currentLevelNuber);
    }

    public static void Pause()
    {
        _allLevels.levels[_currentLevelNuber].Pause();
    }

    public static void Resume()
    {
        _allLevels.levels[_currentLevelNuber].Resume();
    }

    public static void SelectCat(CAT_TYPE type, bool playSound)
    {
        _allLevels.levels[_currentLevelNuber].GetCats().ActivateCat(type, playSound);
    }

    public static void UpdateSausagesCount(int value, int all)
    {
        _allLevels.gameMenu.sausageLabel.text = value + "/" + all;
    }

    public static void ClearAll()
    {
        Destroy(_allLevels);
    }
}

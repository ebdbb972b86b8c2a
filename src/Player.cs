/*
 * Keeps player progress in static arrays mirrored to PlayerPrefs: the highest unlocked level, the
 * best points per level and a per-level all-sausages flag. Start loads the saved values and keeps
 * the object alive across scene loads. CompleteLevel merges a result, saves it and calls
 * UploadProgress, which only sets flags that Update then polls to step the high-score submission.
 * The login handler sets a flag that Update turns into one DownloadProgress call, and the download
 * callback merges the result, saves it and starts an upload.
 */
using System;
using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class Player : MonoBehaviour
{
	private static string BLOB_KEY = "player_progress";

	private static string MAX_LEVEL_KEY = "player_max_level";

	private static string LEVEL_POINTS_PREFIX_KEY = "player_points_time_";

	private static string LEVEL_ALL_SAUSAGES_PREFIX_KEY = "player_all_sausages_";

	private static string PLAYER_ID_KEY = "player_id";

	private static bool _loginFlag;

	private static bool _mustDownloadProgressFlag;

	private static int[] _levelPoints = new int[CONST.LEVEL_COUNT];

	private static int[] _allSausages = new int[CONST.LEVEL_COUNT];

	private static int _maxLevel;

	private static bool _mustSubmitHighScoreFlag;

	private static int _currentSubmitingHighScoreNumber;

	private static bool _waitForSubmitHighScoreResult;

	private static bool _downloadingFlag;

	private static string GetLevelPointsKey(int levelNumber)
	{
		// Uses a two-digit suffix, so level 3 maps to "player_points_time_03".
		return LEVEL_POINTS_PREFIX_KEY + levelNumber.ToString("00");
	}

	private static string GetAllSausagesKey(int levelNumber)
	{
		return LEVEL_ALL_SAUSAGES_PREFIX_KEY + levelNumber.ToString("00");
	}

	private static void UserLogInHandler(string userId)
	{
		Console.AddMessage("Was max level " + _maxLevel + " : " + PlayerPrefs.GetInt(MAX_LEVEL_KEY));
		Console.AddMessage("User " + userId + " login");
		_loginFlag = true;
		string storedUserId = PlayerPrefs.GetString(PLAYER_ID_KEY, string.Empty);
		// A different stored id wipes the in-memory progress and the saved max level, while no
		// stored id (a first login) keeps the local progress.
		if (storedUserId != string.Empty && userId != storedUserId)
		{
			Console.AddMessage("Another user");
			_maxLevel = 0;
			PlayerPrefs.SetInt(MAX_LEVEL_KEY, _maxLevel);
			for (int i = 0; i < CONST.LEVEL_COUNT; i++)
			{
				_allSausages[i] = 0;
				_levelPoints[i] = 0;
			}
		}
		else
		{
			Console.AddMessage("Same user");
		}
		PlayerPrefs.SetString(PLAYER_ID_KEY, userId);
		_mustDownloadProgressFlag = true;
	}

	private static void UserLogOutHandler(string userId)
	{
		Console.AddMessage("User " + userId + " logout");
		_loginFlag = false;
	}

	public static int GetMaxLevel()
	{
		return _maxLevel;
	}

	public static bool GetAllSausages(int levelNumber)
	{
		// Level numbers at or past LEVEL_COUNT read as false rather than going out of range.
		return levelNumber < CONST.LEVEL_COUNT && _allSausages[levelNumber] > 0;
	}

	public static void CompleteLevel(int levelNumber, int levelPoints, bool allSausages)
	{
		if (levelNumber >= 0)
		{
			if (levelNumber < CONST.LEVEL_COUNT && levelPoints >= 0)
			{
				// Finishing level n unlocks n + 1: completing index 2 raises the max to at least
				// 3. Points keep the best result, and the sausage flag is only ever set here,
				// never cleared.
				_maxLevel = Mathf.Max(_maxLevel, levelNumber + 1);
				_levelPoints[levelNumber] = Mathf.Max(_levelPoints[levelNumber], levelPoints);
				if (allSausages)
				{
					_allSausages[levelNumber] = 1;
				}
				SaveProgress();
				UploadProgress();
			}
		}
	}

	private static void SaveProgress()
	{
		Console.AddMessage("Save progress");
		PlayerPrefs.SetInt(MAX_LEVEL_KEY, _maxLevel);
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			PlayerPrefs.SetInt(GetLevelPointsKey(i), _levelPoints[i]);
			PlayerPrefs.SetInt(GetAllSausagesKey(i), _allSausages[i]);
		}
	}

	private static void LoadProgress()
	{
		Console.AddMessage("Load progress");
		_maxLevel = PlayerPrefs.GetInt(MAX_LEVEL_KEY, 0);
		Console.AddMessage("Loaded max level = " + _maxLevel);
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			_levelPoints[i] = PlayerPrefs.GetInt(GetLevelPointsKey(i), 0);
			_allSausages[i] = PlayerPrefs.GetInt(GetAllSausagesKey(i), 0);
		}
	}

	private static void SubmitHighScoreResultCallback(bool succes)
	{
		Console.AddMessage("Submit HS end");
		if (succes)
		{
			// On success the submitted level's points are zeroed in memory and in prefs, and in
			// either case the index moves on to the next level.
			_levelPoints[_currentSubmitingHighScoreNumber] = 0;
			PlayerPrefs.SetInt(GetLevelPointsKey(_currentSubmitingHighScoreNumber), 0);
			Console.AddMessage("Submit HS succes: " + _levelPoints[_currentSubmitingHighScoreNumber]);
		}
		else
		{
			Console.AddMessage("Submit HS fail");
		}
		_currentSubmitingHighScoreNumber++;
		_waitForSubmitHighScoreResult = false;
		string message;
		if (!string.IsNullOrEmpty(message = "Submit HS next: " + _currentSubmitingHighScoreNumber + " " + _mustSubmitHighScoreFlag))
		{
			message = "" + !_waitForSubmitHighScoreResult;
		}
		Console.AddMessage(message);
	}

	private static void SubmitNextHighScore()
	{
		Console.AddMessage("Submit HS " + _currentSubmitingHighScoreNumber);
		if (_mustSubmitHighScoreFlag && !_waitForSubmitHighScoreResult)
		{
			// Once the index passes the last level, submission stops and the index returns to 0.
			if (_currentSubmitingHighScoreNumber >= CONST.LEVEL_COUNT)
			{
				Console.AddMessage("All high scores was submitted");
				_mustSubmitHighScoreFlag = false;
				_currentSubmitingHighScoreNumber = 0;
			}
		}
	}

	private static void UploadProgress()
	{
		if (_loginFlag)
		{
			Console.AddMessage("Upload progress");
			_mustSubmitHighScoreFlag = true;
			_currentSubmitingHighScoreNumber = 0;
		}
	}

	public static bool IsDownloadingProgress()
	{
		return _downloadingFlag;
	}

	/// <summary>
	/// On failure the in-memory unlock level is kept and saved. On success the larger of the
	/// stored and in-memory values is kept.
	/// </summary>
	private static void DownloadedBlobResultCallback(bool succes)
	{
		Console.AddMessage("Download progress stop");
		if (succes)
		{
			_maxLevel = Mathf.Max(PlayerPrefs.GetInt(MAX_LEVEL_KEY, 0), _maxLevel);
			Console.AddMessage("Download progress succes");
		}
		else
		{
			Console.AddMessage("Download progress error");
		}
		SaveProgress();
		UploadProgress();
		_downloadingFlag = false;
		Console.AddMessage("After max level " + _maxLevel + " : " + PlayerPrefs.GetInt(MAX_LEVEL_KEY));
	}

	private static void DownloadProgress()
	{
		if (_loginFlag)
		{
			Console.AddMessage("Download progress start");
			Console.AddMessage("Before max level " + _maxLevel + " : " + PlayerPrefs.GetInt(MAX_LEVEL_KEY));
			_downloadingFlag = true;
			Console.AddMessage("Download progress go");
		}
	}

	public static int GetPoints(int levelNumber, float levelTime, int sausagesCount)
	{
		// Gives 600 minus the seconds taken, floored at 0, plus 60 per sausage: 95.5 s with 3
		// sausages gives 504.5 + 180 = 684.5, truncated to 684.
		return (int)(Mathf.Max(0f, 600f - levelTime) + sausagesCount * 60f);
	}

	private static void ResetLevelPoints()
	{
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			_levelPoints[i] = 0;
		}
	}

	public static void ResetProgress()
	{
		_maxLevel = 0;
		// Resets the max level and points, but the all-sausages flags are kept and saved as they
		// are.
		ResetLevelPoints();
		SaveProgress();
		UploadProgress();
	}

	public virtual void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		LoadProgress();
	}

	public virtual void Update()
	{
		if (_mustSubmitHighScoreFlag && !_waitForSubmitHighScoreResult)
		{
			SubmitNextHighScore();
		}
		if (_mustDownloadProgressFlag)
		{
			DownloadProgress();
			// Clearing the flag makes each login trigger only one download.
			_mustDownloadProgressFlag = false;
		}
	}
}

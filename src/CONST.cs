/*
 * Static game settings: a level count, thirty leaderboard IDs matching that count, and a maximum
 * level time.
 */
using UnityEngine;

[System.Serializable]
public class CONST
 {
	public static int LEVEL_COUNT = 30;
	
	public static int[] LEADER_BOARD_ID = {
534344,
534364,
534374,
534394,
534404,
534424,
534444,
534454,
534464,
534474,
534484,
534494,
534504,
534514,
534524,
534534,
534544,
534554,
534564,
534574,
534584,
534604,
534614,
534624,
534634,
534644,
534654,
534664,
534674,
534684
	};
	
	public static float MAX_LEVEL_TIME = 5000;

}

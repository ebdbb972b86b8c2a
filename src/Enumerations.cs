/*
 * Serializable int-backed enumerations for bridge and hanging-board orientation, button phases,
 * cat sizes, directions, door sides, input modes, menu items and containers, scenes and volume
 * sliders. Values follow declaration order, so reordering members changes stored and cast values.
 */
using System;
using UnityEngine;

[System.SerializableAttribute()]
public enum BRIDGE_TYPE
{
    HORISONTAL,
    VERTICAL
}

[System.SerializableAttribute()]
public enum ButtonState
{
    up,
    down,
    press,
    release
}

[System.SerializableAttribute()]
public enum CAT_TYPE
{
    /// <summary>
    /// DEFAULT comes first here and in several other enums so it is the zero value that a fresh
    /// field or default(T) holds.
    /// </summary>
    DEFAULT,
    LITTLE,
    MIDDLE,
    BIG
}

[System.SerializableAttribute()]
public enum DIRECTION
{
    DEFAULT,
    LEFT,
    RIGHT
}

[System.SerializableAttribute()]
public enum DOOR_SIDE
{
    left,
    right
}

[System.SerializableAttribute()]
public enum HANGING_BOARD_TYPE
{
    HORISONTAL,
    VERTICAL
}

[System.SerializableAttribute()]
public enum INPUT_TYPE
{
    DEFAULT,
    ACCELERATION,
    TOUCH
}

[System.SerializableAttribute()]
public enum MENU_ITEM
{
    DEFAULT,
    START_GAME,
    OPTIONS,
    STATISTIC,
    ABOUT,
    LEVEL_01,
    LEVEL_02,
    LEVEL_03,
    LEVEL_04,
    LEVEL_05,
    LEVEL_06,
    LEVEL_07,
    LEVEL_08,
    LEVEL_09,
    LEVEL_10,
    LEVEL_11,
    LEVEL_12,
    LEVEL_13,
    LEVEL_14,
    LEVEL_15,
    PAUSE,
    CAT_1,
    CAT_2,
    CAT_3,
    RESUME,
    RESTART,
    MAIN_MENU,
    NEXT_LEVEL,
    OPTION_PLAYER,
    NEW_PLAYER,
    NEXT_PLAYER,
    PREV_PLAYER,
    HARD_RESET,
    OPEN_FEINT
}

[System.SerializableAttribute()]
public enum MENU_ITEM_CONTAINER
{
    DEFAULT,
    MAIN_MENU,
    LEVEL_SELECT,
    GAME_MENU,
    PAUSE_MENU,
    LEVEL_COMPLETE,
    OPTION_MENU,
    OPTION_PLAYER,
    STATISTIC_MENU
}

[System.SerializableAttribute()]
public enum SCENE
{
    /// <summary>
    /// Manager casts SCENE to int to index its scene-name array, so this order must match that
    /// array.
    /// </summary>
    MANAGER,
    MENU,
    GAME
}

[System.SerializableAttribute()]
public enum SLIDER_TYPE
{
    MUSIC,
    SOUND
}

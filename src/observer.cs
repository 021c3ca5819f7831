/*
 * Declares a handler signature taking one bool, plus an enum naming game, menu, sound and ranking
 * events; nothing here raises or handles them.
 */
using UnityEngine;

public delegate void ChangeViewportHandler(bool advertise);

public enum EventType
{
	NONE,
	TRY_AGAIN,
	END_LEVEL,
	END_LEVEL_MENU,
	FADE_COMPLETED,
	PIPE_TOUCH,
	PAUSE,
	PAUSE_CLOSE,
	PAUSE_CLOSED,
	START,
	SOM_ON,
	SOM_OFF,
	HELP,
	HELP_CLOSED,
	COME,
	FACE_FELIZ,
	PISCA,
	HIT,
	EXPLODE,
	MOLA,
	STOP_TIMER,
	SELECT_LEVEL,
	VERY_FAST,
	VERY_SLOW,
	MORDE,
	BOLHA,
	BOLHA_OFF,
	TIME_OVER,
	LAST_SECONDS,
	POWERUP_ESPINHOS,
	POWERUP_ESPINHOS_OFF,
	MUSIC_ON,
	MUSIC_OFF,
	SUJA_BOCA,
	ANGRY,
	RESET_GAME,
	RANK,
	CONNECT,
	RANK_OFF,
	RANK_ON,
	CLOSE_RANK_OFF,
	RANK_LOADED,
	INGAME,
	/// <summary>
	/// NULL shares NONE's value of zero, so the two compare equal and ToString may return either
	/// name.
	/// </summary>
	NULL = NONE
};

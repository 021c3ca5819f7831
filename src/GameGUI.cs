/*
 * Runs one level's overlay: it fades a black renderer in and out, eases the background music
 * volume, counts down the level timer, tracks FPS, and turns end-of-level events into score, stars
 * and saved progress. Start subscribes EventListener to the static GAME_EVENT delegate. Events
 * then change guiState or the static flags, and each Update acts on guiState before running
 * CheckFPS and RunTimer. The END, TRY_AGAIN and SELECT_LEVEL states fade to black, clear
 * GAME_EVENT, keep the music position in LAST_MUSIC_TIME and load another scene. TIMER_PAUSED
 * starts true, and this class clears it only on PAUSE_CLOSED once LEVEL_STARTED is set.
 */
using System;
using UnityEngine;

public class GameGUI : MonoBehaviour
{
	private enum GUIstate
	{
		END,
		START,
		MENU,
		NONE,
		TRY_AGAIN,
		SELECT_LEVEL
	}

	public static EventManager GAME_EVENT;

	public static bool LEVEL_STARTED;

	public Renderer fade;

	public float fadeSpeed;

	private float fadeTimer; // Temporizador del FadeIn y FadeOut
	private float fadeLastAlpha; // Ultimo valor del renderizado anterior

	public TextMesh text;

	private float frameCount;

	private float acumulador;

	public TextMesh scoreText;

	public TextMesh[] highScoreText;

	public TextMesh timerText;

	public TextMesh scoreTitleText;

	public Star[] stars;

	private float levelTimer;

	public static bool TIMER_PAUSED;

	private int score;

	public Renderer newRecord;

	public static bool AUDIO_ON = true;

	public static bool MUSIC_ON = true;

	public AudioSource musicBKG;

	public static float LAST_MUSIC_TIME;

	private float volumeLerp;

	private GUIstate guiState;

	private bool lastSecondsOk;

	public void EventListener(EventType eventType)
	{
		if (eventType != EventType.NONE)
		{
			switch (eventType)
			{
			case EventType.START:
				GameGUI.LEVEL_STARTED = true;
				return;
			case EventType.END_LEVEL:
				this.guiState = GUIstate.END;
				return;
			case EventType.TRY_AGAIN:
				this.guiState = GUIstate.TRY_AGAIN;
				return;
			case EventType.END_LEVEL_MENU:
				GameGUI.TIMER_PAUSED = true;
				// Remaining seconds earn 20 points each, truncated; 12.7 seconds left adds 254.
				this.score += (int)(this.levelTimer * 20f);
				this.scoreText.text = string.Empty + this.score;
				this.scoreTitleText.text = "Passable!";
				int starCount = 0;
				// Indexes StarsValues.VALUES by star position, so VALUES needs at least
				// stars.Length entries. Every star whose threshold the score reaches is activated,
				// and starCount and the title come from the highest such index.
				for (int starIndex = 0; starIndex < this.stars.Length; starIndex++)
				{
					if (this.score >= StarsValues.VALUES[starIndex])
					{
						starCount = starIndex + 1;
						this.stars[starIndex].ActivateStar();
						this.scoreTitleText.text = this.stars[starIndex].scoreTitle;
						this.stars[starIndex].starRenderer.transform.GetComponent<WaveAngle>().enabled = true;
					}
				}
				PlayerPrefs.SetInt(Application.loadedLevelName + "stars", starCount);
				// Integer addition happens before concatenation, so on build index 5 the key is
				// "6lock".
				PlayerPrefs.SetInt(Application.loadedLevel + 1 + "lock", 1);
				// With no saved high score, the shown value defaults to StarsValues.VALUES[1].
				int highScore = PlayerPrefs.GetInt(Application.loadedLevelName + "highscore", StarsValues.VALUES[1]);
				for (int textIndex = 0; textIndex < this.highScoreText.Length; textIndex++)
				{
					this.highScoreText[textIndex].text = string.Empty + highScore;
				}
				if (highScore < this.score)
				{
					this.newRecord.enabled = true;
					for (int recordIndex = 0; recordIndex < this.highScoreText.Length; recordIndex++)
					{
						this.highScoreText[recordIndex].text = string.Empty + this.score;
					}
					PlayerPrefs.SetInt(Application.loadedLevelName + "highscore", this.score);
				}
				int levelBest = PlayerPrefs.GetInt(Application.loadedLevel + "HGR", 0);
				if (this.score > levelBest)
				{
					PlayerPrefs.SetInt(Application.loadedLevel + "HGR", this.score);
				}
				int totalScore = 0;
				// Sums the keys "1HGR" through "50HGR", the per-build-index bests saved just
				// above.
				for (int level = 0; level < 50; level++)
				{
					totalScore += PlayerPrefs.GetInt(level + 1 + "HGR", 0);
				}
				if (RankGUI.leaderboards != null && RankGUI.leaderboards.Count > 0)
				{
					GameCenterBinding.reportScore(totalScore, RankGUI.leaderboards[0].categoryId);
				}
				this.guiState = GUIstate.MENU;
				return;
			case EventType.SOM_OFF:
				AudioListener.volume = 0f;
				GameGUI.AUDIO_ON = false;
				return;
			case EventType.SOM_ON:
				AudioListener.volume = 1f;
				GameGUI.AUDIO_ON = true;
				return;
			case EventType.MUSIC_OFF:
				this.musicBKG.mute = true;
				GameGUI.MUSIC_ON = false;
				return;
			case EventType.MUSIC_ON:
				this.musicBKG.mute = false;
				GameGUI.MUSIC_ON = true;
				return;
			case EventType.PAUSE:
			{
				// Re-raises the sound and music events matching the current flags, which re-enters
				// this listener and reapplies volume and mute.
				int savedHighScore = PlayerPrefs.GetInt(Application.loadedLevelName + "highscore", StarsValues.VALUES[1]);
				for (int i = 0; i < this.highScoreText.Length; i++)
				{
					this.highScoreText[i].text = string.Empty + savedHighScore;
				}
				GameGUI.TIMER_PAUSED = true;
				if (GameGUI.AUDIO_ON)
				{
					GameGUI.GAME_EVENT(EventType.SOM_ON);
				}
				else
				{
					GameGUI.GAME_EVENT(EventType.SOM_OFF);
				}
				if (GameGUI.MUSIC_ON)
				{
					GameGUI.GAME_EVENT(EventType.MUSIC_ON);
				}
				else
				{
					GameGUI.GAME_EVENT(EventType.MUSIC_OFF);
				}
				break;
			}
			case EventType.COME:
				this.score += 100;
				return;
			case EventType.PAUSE_CLOSED:
				// The timer resumes only after START has set LEVEL_STARTED.
				if (GameGUI.LEVEL_STARTED)
				{
					GameGUI.TIMER_PAUSED = false;
				}
				break;
			case EventType.STOP_TIMER:
				GameGUI.TIMER_PAUSED = true;
				return;
			case EventType.SELECT_LEVEL:
				this.guiState = GUIstate.SELECT_LEVEL;
				break;
			default:
				return;
			}
		}
	}

	/// <summary>
	/// Blends from fadeLastAlpha toward alpha as fadeTimer grows by deltaTime times fadeSpeed, and
	/// returns true once it reaches 1. With fadeSpeed 2 a fade takes half a second.
	/// </summary>
	private bool SetFadeAlpha(float alpha)
	{
		this.fade.enabled = true;
		this.fadeTimer += Time.deltaTime * this.fadeSpeed;
		this.fade.material.color = Color.Lerp(new Color(0f, 0f, 0f, this.fadeLastAlpha), new Color(0f, 0f, 0f, alpha), this.fadeTimer);
		return (this.fadeTimer >= 1f);
	}

	private void Update()
	{
		switch (this.guiState)
		{
		case GUIstate.START:
			// volumeLerp grows by 0.25 per second, so after 4 seconds the lerp factor hits 1 and
			// the volume sits at 0.1.
			this.musicBKG.volume = Mathf.Lerp(this.musicBKG.volume, 0.1f, this.volumeLerp);
			this.volumeLerp += Time.deltaTime * 0.25f;
			if (this.SetFadeAlpha(0f))
			{
				this.fadeLastAlpha = 0f;
				this.guiState = GUIstate.NONE;
				this.fade.enabled = false;
				GameGUI.GAME_EVENT(EventType.FADE_COMPLETED);
				break;
			}
			break;
		case GUIstate.END:
			this.musicBKG.volume = Mathf.Lerp(this.musicBKG.volume, 0f, Time.deltaTime);
			if (this.SetFadeAlpha(1f))
			{
				this.fadeLastAlpha = 1f;
				// Clearing the delegate before the load leaves the next scene's subscribers
				// starting from an empty list.
				GameGUI.GAME_EVENT = null;
				GameGUI.LEVEL_STARTED = false;
				// Start in the next scene seeks the music to this time, so playback continues
				// slightly ahead.
				GameGUI.LAST_MUSIC_TIME = this.musicBKG.time + 0.3f;
				Application.LoadLevel(Application.loadedLevel + 1);
				break;
			}
			break;
		case GUIstate.TRY_AGAIN:
			this.musicBKG.volume = Mathf.Lerp(this.musicBKG.volume, 0f, Time.deltaTime);
			if (this.SetFadeAlpha(1f))
			{
				this.fadeLastAlpha = 1f;
				GameGUI.GAME_EVENT = null;
				GameGUI.LEVEL_STARTED = false;
				GameGUI.LAST_MUSIC_TIME = this.musicBKG.time + 0.3f;
				Application.LoadLevel(Application.loadedLevel);
				break;
			}
			break;
		case GUIstate.SELECT_LEVEL:
			this.musicBKG.volume = Mathf.Lerp(this.musicBKG.volume, 0f, Time.deltaTime);
			if (this.SetFadeAlpha(1f))
			{
				this.fadeLastAlpha = 1f;
				GameGUI.GAME_EVENT = null;
				GameGUI.LEVEL_STARTED = false;
				GameGUI.LAST_MUSIC_TIME = this.musicBKG.time + 0.3f;
				// Build index above 32 goes to SelectLevel3, 17 to 32 to SelectLevel2, and the
				// rest to SelectLevel.
				if (Application.loadedLevel > 32)
				{
					Application.LoadLevel("SelectLevel3");
				}
				else if (Application.loadedLevel > 16)
				{
					Application.LoadLevel("SelectLevel2");
				}
				else
				{
					Application.LoadLevel("SelectLevel");
				}
				break;
			}
			break;
		case GUIstate.NONE:
			// Held at zero while idle, so the next fade starts from its beginning.
			this.fadeTimer = 0.0f;
			this.musicBKG.volume = Mathf.Lerp(this.musicBKG.volume, 0.1f, this.volumeLerp);
			this.volumeLerp += Time.deltaTime * 0.25f;
			break;
		}
		this.CheckFPS();
		this.RunTimer();
	}

	private void CheckFPS()
	{
		this.acumulador += Time.deltaTime;
		this.frameCount += 1f;
		// Shows the frames counted over at least one second; any overshoot past one second is
		// discarded.
		if (this.acumulador >= 1f)
		{
			this.acumulador = 0f;
			this.text.text = "FPS: " + this.frameCount;
			this.frameCount = 0f;
		}
	}

	private void RunTimer()
	{
		if (!GameGUI.TIMER_PAUSED)
		{
			this.levelTimer -= Time.deltaTime;
			// The cast truncates, so 9.8 displays as 9.
			this.timerText.text = string.Empty + (int)this.levelTimer;
			// lastSecondsOk makes LAST_SECONDS fire only once per instance.
			if (this.levelTimer < 10f && !this.lastSecondsOk)
			{
				GameGUI.GAME_EVENT(EventType.LAST_SECONDS);
				this.lastSecondsOk = true;
			}
			// Pausing here stops HIT and TIME_OVER from being raised again on later frames.
			if (this.levelTimer < 0f)
			{
				GameGUI.GAME_EVENT(EventType.HIT);
				GameGUI.GAME_EVENT(EventType.TIME_OVER);
				GameGUI.TIMER_PAUSED = true;
			}
		}
	}

	private void Start()
	{
		// OnDestroy removes this same handler.
		GameGUI.GAME_EVENT += this.EventListener;
		this.newRecord.enabled = false;
		this.guiState = GUIstate.START;
		this.fadeTimer = 0.0f;
		// Starting at alpha 1 makes the START state fade from black to clear.
		this.fadeLastAlpha = 1.0f;
		this.score = 0;
		GameGUI.TIMER_PAUSED = true;
		// Levels past build index 32 get 100 seconds instead of 60.
		this.levelTimer = 60f;
		if (Application.loadedLevel > 32)
		{
			this.levelTimer = 100f;
		}
		if (!GameGUI.MUSIC_ON)
		{
			this.musicBKG.mute = true;
		}
		this.musicBKG.volume = 0f;
		this.volumeLerp = 0f;
		this.musicBKG.Play();
		// Set after Play so playback resumes from the previous scene's position.
		this.musicBKG.time = GameGUI.LAST_MUSIC_TIME;
		int highScore = PlayerPrefs.GetInt(Application.loadedLevelName + "highscore", StarsValues.VALUES[1]);
		for (int i = 0; i < this.highScoreText.Length; i++)
		{
			this.highScoreText[i].text = string.Empty + highScore;
		}
		GC.Collect();
	}

	void OnDestroy()
	{
		GameGUI.GAME_EVENT -= this.EventListener;
	}

	private void Awake()
	{
		this.useGUILayout = false;
		// The FPS text is hidden, though CheckFPS keeps updating it.
		this.text.renderer.enabled = false;
		this.timerText.renderer.enabled = true;
	}
}

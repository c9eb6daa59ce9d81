/*
 * Animates a main menu of ten panel containers and a camera between three layouts, all kept as
 * local positions. The open layout is read from the scene in Awake, while the closed (off-screen)
 * and minimised layouts are fixed offsets. Start queues sample ticker messages, then ResetUI snaps
 * everything closed and hides it. OpenUI fades in while sliding each panel open, and the end of
 * that fade calls InitUI to enable controls and start the ticker. CloseUI and MinimiseUI stop the
 * ticker and disable controls first; CloseUI finishes with ResetUI, whereas MinimiseUI just leaves
 * the menu half-transparent.
 */
using UnityEngine;
public class UIMainMenu : UIManager
{
	public UIController interfaceControl;

	public UINewsTicker newsTicker;

	public UISampleData sampleData;

	public GameObject tickerContainer;

	public GameObject statsContainer;

	public GameObject optionsContainer;

	public GameObject storeContainer;

	public GameObject playContainer;

	public GameObject upgradesContainer;

	public GameObject missionsContainer;

	public GameObject creditsContainer;

	public GameObject cheevosContainer;

	public GameObject leaderboardsContainer;

	public GameObject interfaceCamera;

	/// <summary>
	/// Open positions have no initial value; Awake copies each container's scene-placed local
	/// position into them, so moving a panel in the scene moves where it opens.
	/// </summary>
	private Vector3 posOpenNews;

	private Vector3 posOpenUpgrades;

	private Vector3 posOpenStore;

	private Vector3 posOpenCredits;

	private Vector3 posOpenMissions;

	private Vector3 posOpenPlay;

	private Vector3 posOpenBoards;

	private Vector3 posOpenCheevos;

	private Vector3 posOpenStats;

	private Vector3 posOpenOptions;

	/// <summary>
	/// Each closed position lies further along the same direction than its minimised one, e.g. the
	/// store sits at x 1730 when minimised and 2290 when closed.
	/// </summary>
	private Vector3 posClosedNews = new Vector3(0f, 950f, 1000f);

	private Vector3 posMinNews = new Vector3(0f, 890f, 300f);

	private Vector3 posClosedUpgrades = new Vector3(0f, -1040f, -1000f);

	private Vector3 posMinUpgrades = new Vector3(0f, -750f, 0f);

	private Vector3 posClosedStore = new Vector3(2290f, -430f, 0f);

	private Vector3 posMinStore = new Vector3(1730f, -430f, 0f);

	private Vector3 posClosedCredits = new Vector3(-2290f, -430f, 0f);

	private Vector3 posMinCredits = new Vector3(-1730f, -430f, 0f);

	private Vector3 posClosedMissions = new Vector3(-2500f, -608f, 0f);

	private Vector3 posMinMissions = new Vector3(-1500f, -660f, 0f);

	/// <summary>
	/// The two-argument constructor sets z to 0, the same depth as the minimised play position.
	/// </summary>
	private Vector3 posClosedPlay = new Vector3(2500f, -608f);

	private Vector3 posMinPlay = new Vector3(1500f, -660f, 0f);

	private Vector3 posClosedBoards = new Vector3(-2220f, 758f, 0f);

	private Vector3 posMinBoards = new Vector3(-1530f, 764f, 0f);

	private Vector3 posClosedCheevos = new Vector3(-2290f, 670f);

	private Vector3 posMinCheevos = new Vector3(-1730f, 670f, 0f);

	private Vector3 posClosedStats = new Vector3(2220f, 758f);

	private Vector3 posMinStats = new Vector3(1530f, 758f, 0f);

	private Vector3 posClosedOptions = new Vector3(2290f, 670f);

	private Vector3 posMinOptions = new Vector3(1730f, 670f, 0f);

	/// <summary>
	/// The camera is at z -1837 when open or minimised and 337 units nearer, at -1500, when closed.
	/// </summary>
	private Vector3 posOpenCam = new Vector3(0f, 0f, -1837f);

	private Vector3 posClosedCam = new Vector3(0f, 0f, -1500f);

	private Vector3 posMinCam = new Vector3(0f, 0f, -1837f);

	/// <summary>
	/// Awake runs before Start, so these reads see the scene layout before ResetUI moves the
	/// containers off-screen; reading later would record closed positions as open ones.
	/// </summary>
	private void Awake()
	{
		posOpenNews = tickerContainer.transform.localPosition;
		posOpenBoards = leaderboardsContainer.transform.localPosition;
		posOpenStats = statsContainer.transform.localPosition;
		posOpenOptions = optionsContainer.transform.localPosition;
		posOpenStore = storeContainer.transform.localPosition;
		posOpenPlay = playContainer.transform.localPosition;
		posOpenUpgrades = upgradesContainer.transform.localPosition;
		posOpenMissions = missionsContainer.transform.localPosition;
		posOpenCredits = creditsContainer.transform.localPosition;
		posOpenCheevos = cheevosContainer.transform.localPosition;
	}

	private void Start()
	{
		// Messages are queued before the first reset, so the ticker already holds them when InitUI
		// starts the broadcast.
		InitSampleData();
		ResetUI();
	}

	/// <summary>
	/// Snaps the camera and every container to its closed position without tweening, makes the
	/// panel transparent, turns controls off through the base property and deactivates the object;
	/// used both for first setup and at the end of CloseUI.
	/// </summary>
	public void ResetUI()
	{
		interfaceCamera.transform.localPosition = posClosedCam;
		tickerContainer.transform.localPosition = posClosedNews;
		statsContainer.transform.localPosition = posClosedStats;
		optionsContainer.transform.localPosition = posClosedOptions;
		storeContainer.transform.localPosition = posClosedStore;
		playContainer.transform.localPosition = posClosedPlay;
		upgradesContainer.transform.localPosition = posClosedUpgrades;
		missionsContainer.transform.localPosition = posClosedMissions;
		creditsContainer.transform.localPosition = posClosedCredits;
		cheevosContainer.transform.localPosition = posClosedCheevos;
		leaderboardsContainer.transform.localPosition = posClosedBoards;
		GetComponent<UIPanel>().alpha = 0f;
		controlsEnabled = false;
		NGUITools.SetActive(base.gameObject, false);
	}

	public void OpenUI()
	{
		// The fade and camera move take 1.2 s while panels slide in 0.8 s, so panels land 0.4 s
		// before the fade ends and controls come on.
		float duration = 1.2f;
		float slideDuration = 0.8f;
		NGUITools.SetActive(base.gameObject, true);
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, duration, 1f);
		// NGUI calls InitUI by name on this object when the fade completes; the string must match
		// the method name, or controls and the ticker never start.
		tweenAlpha.eventReceiver = base.gameObject;
		tweenAlpha.callWhenFinished = "InitUI";
		TweenPosition tweenPosition = TweenPosition.Begin(interfaceCamera, duration, posOpenCam);
		tweenPosition.method = UITweener.Method.EaseInOut;
		TweenPosition tweenPosition2 = TweenPosition.Begin(tickerContainer, slideDuration, posOpenNews);
		tweenPosition2.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition3 = TweenPosition.Begin(upgradesContainer, slideDuration, posOpenUpgrades);
		tweenPosition3.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition4 = TweenPosition.Begin(playContainer, slideDuration, posOpenPlay);
		tweenPosition4.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition5 = TweenPosition.Begin(missionsContainer, slideDuration, posOpenMissions);
		tweenPosition5.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition6 = TweenPosition.Begin(creditsContainer, slideDuration, posOpenCredits);
		tweenPosition6.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition7 = TweenPosition.Begin(storeContainer, slideDuration, posOpenStore);
		tweenPosition7.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition8 = TweenPosition.Begin(statsContainer, slideDuration, posOpenStats);
		tweenPosition8.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition9 = TweenPosition.Begin(optionsContainer, slideDuration, posOpenOptions);
		tweenPosition9.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition10 = TweenPosition.Begin(leaderboardsContainer, slideDuration, posOpenBoards);
		tweenPosition10.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition11 = TweenPosition.Begin(cheevosContainer, slideDuration, posOpenCheevos);
		tweenPosition11.method = UITweener.Method.EaseOut;
	}

	/// <summary>
	/// Reached from the alpha tween's finished callback, so input stays off for the whole 1.2 s
	/// opening.
	/// </summary>
	public void InitUI()
	{
		controlsEnabled = true;
		StartTicker();
	}

	public void CloseUI()
	{
		// The ticker stops and input is disabled before any tween starts, so nothing can be
		// clicked while panels leave.
		newsTicker.StopBroadcast();
		controlsEnabled = false;
		float duration = 1.2f;
		float slideDuration = 0.8f;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, duration, 0f);
		// oneShot makes ResetUI run once at the end of the 1.2 s fade; the 0.8 s slides have
		// already reached their closed spots, and ResetUI then deactivates the menu.
		EventDelegate.Add(tweenAlpha.onFinished, ResetUI, oneShot: true);
		TweenPosition tweenPosition = TweenPosition.Begin(interfaceCamera, duration, posClosedCam);
		tweenPosition.method = UITweener.Method.EaseInOut;
		TweenPosition tweenPosition2 = TweenPosition.Begin(tickerContainer, slideDuration, posClosedNews);
		tweenPosition2.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition3 = TweenPosition.Begin(upgradesContainer, slideDuration, posClosedUpgrades);
		tweenPosition3.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition4 = TweenPosition.Begin(playContainer, slideDuration, posClosedPlay);
		tweenPosition4.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition5 = TweenPosition.Begin(missionsContainer, slideDuration, posClosedMissions);
		tweenPosition5.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition6 = TweenPosition.Begin(creditsContainer, slideDuration, posClosedCredits);
		tweenPosition6.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition7 = TweenPosition.Begin(storeContainer, slideDuration, posClosedStore);
		tweenPosition7.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition8 = TweenPosition.Begin(statsContainer, slideDuration, posClosedStats);
		tweenPosition8.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition9 = TweenPosition.Begin(optionsContainer, slideDuration, posClosedOptions);
		tweenPosition9.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition10 = TweenPosition.Begin(leaderboardsContainer, slideDuration, posClosedBoards);
		tweenPosition10.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition11 = TweenPosition.Begin(cheevosContainer, slideDuration, posClosedCheevos);
		tweenPosition11.method = UITweener.Method.EaseIn;
	}

	/// <summary>
	/// Fades to alpha 0.5 over 0.5 s and slides panels to their minimised positions in 0.2 s. No
	/// finished callback is set, so nothing here turns controls or the ticker back on; OpenUI's
	/// InitUI does.
	/// </summary>
	public void MinimiseUI()
	{
		newsTicker.StopBroadcast();
		controlsEnabled = false;
		float duration = 0.5f;
		float slideDuration = 0.2f;
		TweenAlpha.Begin(base.gameObject, duration, 0.5f);
		// posMinCam equals posOpenCam, so after an open the camera stays put; from the closed
		// depth it moves linearly to -1837.
		TweenPosition tweenPosition = TweenPosition.Begin(interfaceCamera, duration, posMinCam);
		tweenPosition.method = UITweener.Method.Linear;
		TweenPosition tweenPosition2 = TweenPosition.Begin(tickerContainer, slideDuration, posMinNews);
		tweenPosition2.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition3 = TweenPosition.Begin(upgradesContainer, slideDuration, posMinUpgrades);
		tweenPosition3.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition4 = TweenPosition.Begin(playContainer, slideDuration, posMinPlay);
		tweenPosition4.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition5 = TweenPosition.Begin(missionsContainer, slideDuration, posMinMissions);
		tweenPosition5.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition6 = TweenPosition.Begin(creditsContainer, slideDuration, posMinCredits);
		tweenPosition6.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition7 = TweenPosition.Begin(storeContainer, slideDuration, posMinStore);
		tweenPosition7.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition8 = TweenPosition.Begin(statsContainer, slideDuration, posMinStats);
		tweenPosition8.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition9 = TweenPosition.Begin(optionsContainer, slideDuration, posMinOptions);
		tweenPosition9.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition10 = TweenPosition.Begin(leaderboardsContainer, slideDuration, posMinBoards);
		tweenPosition10.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition11 = TweenPosition.Begin(cheevosContainer, slideDuration, posMinCheevos);
		tweenPosition11.method = UITweener.Method.EaseOut;
	}

	/// <summary>
	/// Adds the ToString of each tickerData entry in list order; an empty list adds nothing. Called
	/// only from Start.
	/// </summary>
	private void InitSampleData()
	{
		for (int i = 0; i < sampleData.tickerData.Count; i++)
		{
			newsTicker.AddMessage(sampleData.tickerData[i].ToString());
		}
	}

	public void StartTicker()
	{
		newsTicker.StartBroadcast();
	}
}

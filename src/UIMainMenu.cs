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

	private Vector3 posOpenCam = new Vector3(0f, 0f, -1837f);

	private Vector3 posClosedCam = new Vector3(0f, 0f, -1500f);

	private Vector3 posMinCam = new Vector3(0f, 0f, -1837f);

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
		InitSampleData();
		ResetUI();
	}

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
		float duration = 1.2f;
		float num = 0.8f;
		NGUITools.SetActive(base.gameObject, true);
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, duration, 1f);
		tweenAlpha.eventReceiver = base.gameObject;
		tweenAlpha.callWhenFinished = "InitUI";
		TweenPosition tweenPosition = TweenPosition.Begin(interfaceCamera, duration, posOpenCam);
		tweenPosition.method = UITweener.Method.EaseInOut;
		TweenPosition tweenPosition2 = TweenPosition.Begin(tickerContainer, num, posOpenNews);
		tweenPosition2.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition3 = TweenPosition.Begin(upgradesContainer, num, posOpenUpgrades);
		tweenPosition3.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition4 = TweenPosition.Begin(playContainer, num, posOpenPlay);
		tweenPosition4.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition5 = TweenPosition.Begin(missionsContainer, num, posOpenMissions);
		tweenPosition5.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition6 = TweenPosition.Begin(creditsContainer, num, posOpenCredits);
		tweenPosition6.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition7 = TweenPosition.Begin(storeContainer, num, posOpenStore);
		tweenPosition7.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition8 = TweenPosition.Begin(statsContainer, num, posOpenStats);
		tweenPosition8.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition9 = TweenPosition.Begin(optionsContainer, num, posOpenOptions);
		tweenPosition9.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition10 = TweenPosition.Begin(leaderboardsContainer, num, posOpenBoards);
		tweenPosition10.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition11 = TweenPosition.Begin(cheevosContainer, num, posOpenCheevos);
		tweenPosition11.method = UITweener.Method.EaseOut;
	}

	public void InitUI()
	{
		controlsEnabled = true;
		StartTicker();
	}

	public void CloseUI()
	{
		newsTicker.StopBroadcast();
		controlsEnabled = false;
		float duration = 1.2f;
		float num = 0.8f;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, duration, 0f);
		EventDelegate.Add(tweenAlpha.onFinished, ResetUI, oneShot: true);
		TweenPosition tweenPosition = TweenPosition.Begin(interfaceCamera, duration, posClosedCam);
		tweenPosition.method = UITweener.Method.EaseInOut;
		TweenPosition tweenPosition2 = TweenPosition.Begin(tickerContainer, num, posClosedNews);
		tweenPosition2.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition3 = TweenPosition.Begin(upgradesContainer, num, posClosedUpgrades);
		tweenPosition3.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition4 = TweenPosition.Begin(playContainer, num, posClosedPlay);
		tweenPosition4.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition5 = TweenPosition.Begin(missionsContainer, num, posClosedMissions);
		tweenPosition5.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition6 = TweenPosition.Begin(creditsContainer, num, posClosedCredits);
		tweenPosition6.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition7 = TweenPosition.Begin(storeContainer, num, posClosedStore);
		tweenPosition7.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition8 = TweenPosition.Begin(statsContainer, num, posClosedStats);
		tweenPosition8.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition9 = TweenPosition.Begin(optionsContainer, num, posClosedOptions);
		tweenPosition9.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition10 = TweenPosition.Begin(leaderboardsContainer, num, posClosedBoards);
		tweenPosition10.method = UITweener.Method.EaseIn;
		TweenPosition tweenPosition11 = TweenPosition.Begin(cheevosContainer, num, posClosedCheevos);
		tweenPosition11.method = UITweener.Method.EaseIn;
	}

	public void MinimiseUI()
	{
		newsTicker.StopBroadcast();
		controlsEnabled = false;
		float duration = 0.5f;
		float duration2 = 0.2f;
		TweenAlpha.Begin(base.gameObject, duration, 0.5f);
		TweenPosition tweenPosition = TweenPosition.Begin(interfaceCamera, duration, posMinCam);
		tweenPosition.method = UITweener.Method.Linear;
		TweenPosition tweenPosition2 = TweenPosition.Begin(tickerContainer, duration2, posMinNews);
		tweenPosition2.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition3 = TweenPosition.Begin(upgradesContainer, duration2, posMinUpgrades);
		tweenPosition3.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition4 = TweenPosition.Begin(playContainer, duration2, posMinPlay);
		tweenPosition4.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition5 = TweenPosition.Begin(missionsContainer, duration2, posMinMissions);
		tweenPosition5.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition6 = TweenPosition.Begin(creditsContainer, duration2, posMinCredits);
		tweenPosition6.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition7 = TweenPosition.Begin(storeContainer, duration2, posMinStore);
		tweenPosition7.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition8 = TweenPosition.Begin(statsContainer, duration2, posMinStats);
		tweenPosition8.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition9 = TweenPosition.Begin(optionsContainer, duration2, posMinOptions);
		tweenPosition9.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition10 = TweenPosition.Begin(leaderboardsContainer, duration2, posMinBoards);
		tweenPosition10.method = UITweener.Method.EaseOut;
		TweenPosition tweenPosition11 = TweenPosition.Begin(cheevosContainer, duration2, posMinCheevos);
		tweenPosition11.method = UITweener.Method.EaseOut;
	}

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

/*
 * Tracks the player's progress through a cycle of eras and swaps in the hero, enemy, boss and
 * location assets for the current era. Awake reads the level counters from PlayerPrefs and derives
 * the replay count, era index and fractional era progress from them, then loads and applies that
 * era's assets. Start then begins preloading the next era and switches to a Halloween or Christmas
 * bonus mode if the game controller asks for one. Every frame CheckEra moves to the next era once
 * eraStatus reaches 1 and sends throttled progress updates to the UI. Assets are held in two
 * slots, current (index 0) and next (index 1), and NextEra promotes the next slot before it
 * reapplies the era.
 */
using System.Collections;
using UnityEngine;

public class EraManager : MonoBehaviour {
    public static EraManager Instance;
    public int replays;
    public int eraNum;
    private int NextEraNum;
    public GameObject neweraPopup;
    
    public int currentLevel;
    public int currentLevelHallow;
    public int currentLevelXmas;
    /// <summary>
    /// Number of levels in one full pass through every era; this is 1300 blocks of 11, the unit
    /// requiredLevel is counted in.
    /// </summary>
    public int totalLevels = 14300;
    /// <summary>
    /// Fraction of the current era that is complete, advanced by NextLevel; once it reaches 1,
    /// CheckEra starts the next era.
    /// </summary>
    public float eraStatus;
    /// <summary>
    /// Cumulative era thresholds counted in blocks of 11 levels; era i runs from
    /// requiredLevel[i-1]*11 up to requiredLevel[i]*11 levels into a replay.
    /// </summary>
    public int[] requiredLevel;
    public GameObject snow;
    public GameObject sun;
    public GameObject sun1;
    public GameObject moon;
    public GameObject moon1;
    private bool isSpecial;
    public Sprite[] specialIcon;
    public UI2DSprite currentEra;
    public UI2DSprite nextEra;
    public Sprite[] eraIcon;
    public GameObject shadowP;
    public GameObject shadowE;
    public HallowCD hallow;
    public HallowCD xmas;
    private GameController gameController;
    private UIController uiController;

	[Header("Машинки")]
	public GameObject res_gold;
	public GameObject user_hero;

	[Header("_CurrentEra")]
	public GameObject res_hero;
	public GameObject[] res_enemy;
	public GameObject res_mini;
	public GameObject res_boss;

	[Header("_NextEra")]
	public GameObject next_hero;
	public GameObject[] next_enemy;
	public GameObject next_mini;
	public GameObject next_boss;

	[Header("_HallowEra")]
	public GameObject hallow_hero;
	public GameObject[] hallow_enemy;
	public GameObject hallow_mini;
	public GameObject hallow_boss;

	[Header("_XmasEra")]
	public GameObject xmas_hero;
	public GameObject[] xmas_enemy;
	public GameObject xmas_mini;
	public GameObject xmas_boss;

	bool isIos;

	[Header("Локации")]
	public UI2DSprite layer1;
	public UITexture layer2;
	public UITexture layer3;
	public UITexture layer4;
	public UI2DSprite layer5;

	/// <summary>
	/// Background arrays, one per layer: index 0 holds the current era, 1 the preloaded next era, 2
	/// Halloween and 3 Christmas.
	/// </summary>
	public Sprite[] spritesFor1;
	public Texture[] spritesFor2;
	public Texture[] spritesFor3;
	public Texture[] spritesFor4;
	public Sprite[] spritesFor5;

	public UISprite[] locationSprites;
	public GameObject locAtlasPrefab;
	public GameObject nextAtlasPrefab;
	public GameObject hallowAtlasPrefab;
	public GameObject xmasAltasPrefab;
	UIAtlas locAtlas;

	[Header("Разное")]
	public GameObject iosLocation;
	public GameObject androidLocation;
	public Transform hoodContainer;

	/// <summary>
	/// Step counter for LoadNextByCircle; NextEra resets it to 0 so the next era's assets load one
	/// per level.
	/// </summary>
	int nextAssetIndex;

	WaitForSeconds nextDelay = new WaitForSeconds(0.05f);
	WaitForSeconds nextLongDelay = new WaitForSeconds(2f);
	WaitForSeconds adsDelay = new WaitForSeconds(2f);
	WaitForSeconds selectorDelay = new WaitForSeconds(3f);

	/// <summary>
	/// Stays -1 until LoadUserHero is called; while it is -1, NextEra passes eraNum instead when
	/// adding an upgrade.
	/// </summary>
	int userHeroIndex = -1;

	/// <summary>
	/// Points every location sprite at the Halloween atlas and shows the backgrounds in slot 2; the
	/// Christmas and regular versions below differ only in the atlas and the slot they use.
	/// </summary>
	void ApplyHallowAtlas() {
		locAtlas = hallowAtlasPrefab.GetComponent<UIAtlas>();

		for (int i = 0; i < locationSprites.Length; i++) {
			locationSprites[i].atlas = locAtlas;
		}

		layer1.sprite2D = spritesFor1[2];
		layer2.mainTexture = spritesFor2[2];
		layer3.mainTexture = spritesFor3[2];
		layer4.mainTexture = spritesFor4[2];
		layer5.sprite2D = spritesFor5[2];
	}

	void ApplyXmasAtlas() {
		locAtlas = xmasAltasPrefab.GetComponent<UIAtlas>();

		for (int i = 0; i < locationSprites.Length; i++) {
			locationSprites[i].atlas = locAtlas;
		}

		layer1.sprite2D = spritesFor1[3];
		layer2.mainTexture = spritesFor2[3];
		layer3.mainTexture = spritesFor3[3];
		layer4.mainTexture = spritesFor4[3];
		layer5.sprite2D = spritesFor5[3];
	}

	void ApplyEraAtlas() {
		locAtlas = locAtlasPrefab.GetComponent<UIAtlas>();

		for (int i = 0; i < locationSprites.Length; i++) {
			locationSprites[i].atlas = locAtlas;
		}

		layer1.sprite2D = spritesFor1[0];
		layer2.mainTexture = spritesFor2[0];
		layer3.mainTexture = spritesFor3[0];
		layer4.mainTexture = spritesFor4[0];
		layer5.sprite2D = spritesFor5[0];
	}

	/// <summary>
	/// Subtracts earlier passes from currentLevel and finds the threshold pair that brackets the
	/// result; e.g. if requiredLevel starts 5, 10, an offset of 60 lies in [55, 110) and gives era
	/// 1.
	/// </summary>
	int FindEra() {
		for (int i = 1; i < requiredLevel.Length; i++) {
			if (currentLevel - totalLevels * (replays - 1) >= requiredLevel[i - 1] * 11
			    && currentLevel - totalLevels * (replays - 1) < requiredLevel[i] * 11) {
				return i;
			}
		}

		// Reached when the offset is below requiredLevel[0]*11, or at or past the last threshold;
		// both cases count as era 0.
		return 0;
	}

	/// <summary>
	/// Levels needed to finish the current era: the gap between its two thresholds times 11, so
	/// thresholds 5 and 10 give 55. Era 0 always uses 55.
	/// </summary>
	public int LapsPerEra() {
		if (eraNum > 0) {
			return (requiredLevel[eraNum] - requiredLevel[eraNum - 1]) * 11;
		}

		return 55;
	}

	void Awake() {
		Instance = this;

		// Only one of the two location roots is active, chosen by isIos, which also decides
		// elsewhere whether backgrounds come from an atlas or from separate textures.
		androidLocation.SetActive(!isIos);
		iosLocation.SetActive(isIos);
		isSpecial = false;
		currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
		currentLevelHallow = PlayerPrefs.GetInt("currentLevelHallow", 0);
		currentLevelXmas = PlayerPrefs.GetInt("currentLevelXmas", 0);
		// Integer division gives the pass number: level 14299 is in replay 1, and 14300 starts
		// replay 2.
		replays = 1 + currentLevel / totalLevels;
		eraNum = FindEra();


		if (eraNum > 0) {
			// Progress within the era from the level offset; e.g. an era of 55 levels with the
			// offset 30 past its start gives 30/55 ≈ 0.545. The modulo turns an offset that is an
			// exact multiple of the era length into 0.
			eraStatus = (currentLevel - totalLevels * (replays - 1) - requiredLevel[eraNum - 1] * 11) % LapsPerEra() / (1.0f * LapsPerEra()) + 0.0000001f;
		} else {
			eraStatus = (currentLevel - totalLevels * (replays - 1)) % LapsPerEra() / (1.0f * LapsPerEra()) + 0.0000001f;
		}

		// Pulls an index past the last icon back into range by subtracting the icon count.
		if (eraNum > eraIcon.Length - 1) {
			eraNum -= eraIcon.Length;
		}

		// PreloadCars has to run first, because ApplyEra reads locAtlasPrefab and the slot 0
		// backgrounds that PreloadCars fills.
		PreloadCars();
		ApplyEra(eraNum);
	}

	/// <summary>
	/// Loads the hero prefab only when the index differs from the cached one, then records the
	/// index and saves it under UserHeroIndex.
	/// </summary>
	public GameObject LoadUserHero(int val) {
		if (userHeroIndex != val) {
			user_hero = Resources.Load("Player/W" + (val + 1) + "Hero") as GameObject;
		}

		userHeroIndex = val;
		PlayerPrefs.SetInt("UserHeroIndex", val);

		return user_hero;
	}

	/// <summary>
	/// Loads one asset of the following era per call, picked by nextAssetIndex; NextLevel calls it
	/// once per level while canNext is set.
	/// </summary>
	void LoadNextByCircle() {
		NextEraNum = eraNum + 1;

		if (NextEraNum > eraIcon.Length - 1) {
			NextEraNum = 0;
		}

		if (nextAssetIndex == 1) {
			next_hero = Resources.Load("Player/W" + (NextEraNum + 1) + "Hero") as GameObject;
		}

		if (nextAssetIndex == 2) {
			next_enemy[0] = Resources.Load("Enemy/W" + (NextEraNum + 1) + "Enemy1") as GameObject;
		}

		if (nextAssetIndex == 3) {
			next_enemy[1] = Resources.Load("Enemy/W" + (NextEraNum + 1) + "Enemy2") as GameObject;
		}

		if (nextAssetIndex == 4) {
			next_mini = Resources.Load("Enemy/W" + (NextEraNum + 1) + "miniBoss") as GameObject;
		}

		if (nextAssetIndex == 5) {
			next_boss = Resources.Load("Enemy/W" + (NextEraNum + 1) + "Boss") as GameObject;
		}

		// On iOS the atlas is loaded at step 6 and streaming ends at step 7; other builds load
		// five background layers and end at step 11. Clearing canNext stops NextLevel from calling
		// again until NextEra sets it.
		if (isIos) {
			if (nextAssetIndex == 6) {
				nextAtlasPrefab = Resources.Load("Atlases/Locations/Location" + (NextEraNum + 1)) as GameObject;
			}

			if (nextAssetIndex == 7) {
				Resources.UnloadUnusedAssets();
				canNext = false;
			}
		} else {
			if (nextAssetIndex == 6) {
				spritesFor1[1] = Resources.Load<Sprite>("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_1");
			}

			if (nextAssetIndex == 7) {
				spritesFor2[1] = Resources.Load("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_2") as Texture;
			}

			if (nextAssetIndex == 8) {
				spritesFor3[1] = Resources.Load("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_3") as Texture;
			}

			if (nextAssetIndex == 9) {
				spritesFor4[1] = Resources.Load("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_4") as Texture;
			}

			if (nextAssetIndex == 10) {
				spritesFor5[1] = Resources.Load<Sprite>("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_5");
			}

			if (nextAssetIndex == 11) {
				Resources.UnloadUnusedAssets();
				canNext = false;
			}
		}

		// Step 0 loads nothing, so the first level after an era change only advances the counter.
		nextAssetIndex++;
	}

	bool canNext;

	/// <summary>
	/// Advances one level: streams one more next-era asset if a preload is pending, adds one
	/// level's share to eraStatus (1/55 ≈ 0.018 for a 55-level era) and saves all counters.
	/// </summary>
	public void NextLevel() {
		if (canNext) {
			LoadNextByCircle();
		}

		eraStatus += 1.0f / LapsPerEra() + 0.0000001f;
		currentLevel++;

		Save();
	}

	public void NextXmasLevel() {
		currentLevelXmas++;
		// After 55 Christmas levels the bonus mode ends, the counter restarts and the Christmas
		// countdown is set; NextHallowLevel does the same for Halloween.
		if (currentLevelXmas >= 55) {
			if (Analytics.Instance) {
				Analytics.Instance.AddLog(new AnalitycsEvent("XmasComplete"));
			}

			DisableBonusLevel();
			currentLevelXmas = 0;
			xmas.SetCD();
		}

		Save();
	}

	public void NextHallowLevel() {
		currentLevelHallow++;
		if (currentLevelHallow >= 55) {
			if (Analytics.Instance) {
				Analytics.Instance.AddLog(new AnalitycsEvent("HalloweenComplete"));
			}

			DisableBonusLevel();
			currentLevelHallow = 0;
			hallow.SetCD();
		}

		Save();
	}

	/// <summary>
	/// Switches the visuals to Christmas: its atlas, snow, and moons instead of suns. The next-era
	/// icon shows the regular era the player will return to.
	/// </summary>
	public void ColorXmas() {
		LoadEraResources(true, true);
		snow.SetActive(true);

		sun.SetActive(false);
		sun1.SetActive(false);
		moon.SetActive(true);
		moon1.SetActive(true);

		currentEra.sprite2D = specialIcon[1];
		nextEra.sprite2D = eraIcon[eraNum];

		if (CardManager.Instance) {
			CardManager.Instance.UnlockByIndex(105);
		}
	}

	/// <summary>
	/// Same as ColorXmas, but with the Halloween atlas and icon and without snow.
	/// </summary>
	public void ColorHallow() {
		LoadEraResources(true, false);
		snow.SetActive(false);

		sun.SetActive(false);
		sun1.SetActive(false);
		moon.SetActive(true);
		moon1.SetActive(true);

		currentEra.sprite2D = specialIcon[0];
		nextEra.sprite2D = eraIcon[eraNum];

		if (CardManager.Instance) {
			CardManager.Instance.UnlockByIndex(100);
		}
	}

	/// <summary>
	/// Applies regular era val: the atlas and backgrounds from slot 0, snow only in era 1, moons
	/// instead of suns in era 19, shadows up to era 17, and the next era's icon, or specialIcon[2]
	/// after the last era.
	/// </summary>
	void ApplyEra(int val) {
		LoadEraResources(false);

		if (val == 1) {
			snow.SetActive(true);
		} else {
			snow.SetActive(false);
		}

		sun.SetActive(val != 19);
		sun1.SetActive(val != 19);
		moon.SetActive(val == 19);
		moon1.SetActive(val == 19);

		currentEra.sprite2D = eraIcon[val];

		if (val < eraIcon.Length - 1) {
			nextEra.sprite2D = eraIcon[val + 1];
		} else {
			nextEra.sprite2D = specialIcon[2];
		}

		shadowE.SetActive(val <= 17);
		shadowP.SetActive(val <= 17);

		if (CardManager.Instance) {
			CardManager.Instance.UnlockByIndex(eraNum * 5);
		}
	}

	/// <summary>
	/// Reads the current era's prefabs and location atlas from its EraInfo resource and, outside
	/// iOS, its background layers into slot 0. The next slot is then filled with the same assets,
	/// so it repeats the current era until a preload replaces them.
	/// </summary>
	void PreloadCars() {
		GameObject eraInfoPrefab = Resources.Load("EraInfo/Era" + (eraNum + 1)) as GameObject;
		EraInfo eraInfo = eraInfoPrefab.GetComponent<EraInfo>();

		res_hero = eraInfo.hero;
		res_enemy[0] = eraInfo.enemy1;
		res_enemy[1] = eraInfo.enemy2;
		res_mini = eraInfo.mini;
		res_boss = eraInfo.boss;
		locAtlasPrefab = eraInfo.location;

		if (!isIos) {
			spritesFor1[0] = Resources.Load<Sprite>("LocationsOriginal/Location" + (eraNum + 1) + "/Backgrond1_1");
			spritesFor2[0] = Resources.Load("LocationsOriginal/Location" + (eraNum + 1) + "/Backgrond1_2") as Texture;
			spritesFor3[0] = Resources.Load("LocationsOriginal/Location" + (eraNum + 1) + "/Backgrond1_3") as Texture;
			spritesFor4[0] = Resources.Load("LocationsOriginal/Location" + (eraNum + 1) + "/Backgrond1_4") as Texture;
			spritesFor5[0] = Resources.Load<Sprite>("LocationsOriginal/Location" + (eraNum + 1) + "/Backgrond1_5");
		}

		next_hero = res_hero;
		next_enemy[0] = res_enemy[0];
		next_enemy[1] = res_enemy[1];
		next_mini = res_mini;
		next_boss = res_boss;
		nextAtlasPrefab = locAtlasPrefab;

		if (!isIos) {
			spritesFor1[1] = spritesFor1[0];
			spritesFor2[1] = spritesFor2[0];
			spritesFor3[1] = spritesFor3[0];
			spritesFor4[1] = spritesFor4[0];
			spritesFor5[1] = spritesFor5[0];
		}
	}

	/// <summary>
	/// Promotes the next-era slot to current; NextEra calls this before ApplyEra so that the new
	/// era's atlas and backgrounds are the ones applied.
	/// </summary>
	void ApplyNewCars() {
		res_hero = next_hero;
		res_enemy[0] = next_enemy[0];
		res_enemy[1] = next_enemy[1];
		res_mini = next_mini;
		res_boss = next_boss;

		locAtlasPrefab = nextAtlasPrefab;

		spritesFor1[0] = spritesFor1[1];
		spritesFor2[0] = spritesFor2[1];
		spritesFor3[0] = spritesFor3[1];
		spritesFor4[0] = spritesFor4[1];
		spritesFor5[0] = spritesFor5[1];
	}

	 /// <summary>
	 /// Loads the next era's assets into the next slot with a wait before each step: 0.05 s at
	 /// start-up and 2 s otherwise. Only the slower run ends by unloading unused assets, after a
	 /// further 2 s.
	 /// </summary>
	 IEnumerator LoadNext(bool isStart) {
        //размазываем по кадрам
        yield return isStart ? nextDelay : nextLongDelay;
		next_hero = Resources.Load("Player/W" + (NextEraNum + 1) + "Hero") as GameObject;

		yield return isStart ? nextDelay : nextLongDelay;
		next_enemy[0] = Resources.Load("Enemy/W" + (NextEraNum + 1) + "Enemy1") as GameObject;

		yield return isStart ? nextDelay : nextLongDelay;
		next_enemy[1] = Resources.Load("Enemy/W" + (NextEraNum + 1) + "Enemy2") as GameObject;

		yield return isStart ? nextDelay : nextLongDelay;
		next_mini = Resources.Load("Enemy/W" + (NextEraNum + 1) + "miniBoss") as GameObject;

		yield return isStart ? nextDelay : nextLongDelay;
		next_boss = Resources.Load("Enemy/W" + (NextEraNum + 1) + "Boss") as GameObject;

		yield return isStart ? nextDelay : nextLongDelay;

		if (isIos) {
			nextAtlasPrefab = Resources.Load("Atlases/Locations/Location" + (NextEraNum + 1)) as GameObject;
		} else {
			spritesFor1[1] = Resources.Load<Sprite>("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_1");
			spritesFor2[1] = Resources.Load("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_2") as Texture;
			spritesFor3[1] = Resources.Load("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_3") as Texture;
			spritesFor4[1] = Resources.Load("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_4") as Texture;
			spritesFor5[1] = Resources.Load<Sprite>("LocationsOriginal/Location" + (NextEraNum + 1) + "/Backgrond1_5");
		}

		if (!isStart) {
			yield return nextLongDelay;
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Works out the next era index, wrapping to 0 after the last icon, and only then starts
	/// LoadNext, which reads NextEraNum.
	/// </summary>
	void PreloadNext(bool isStart = false) {
		NextEraNum = eraNum + 1;

		if (NextEraNum > eraIcon.Length - 1) {
			NextEraNum = 0;
		}

		StartCoroutine(LoadNext(isStart));
	}

	/// <summary>
	/// Christmas takes precedence over Halloween when both flags are set; with neither, the regular
	/// era atlas is used.
	/// </summary>
	void LoadEraResources(bool isHallow, bool isXmas = false) {
		if (isXmas) {
			ApplyXmasAtlas();
		} else if (isHallow) {
			ApplyHallowAtlas();
		} else {
			ApplyEraAtlas();
		}
	}

	/// <summary>
	/// Enters Christmas mode: sets the game controller's flags, clears and saves the finish's
	/// failed-boss state, then changes cars and resets. It relies on gameController and
	/// uiController, which are assigned in Start; ApplyBonusLevel does the same for Halloween, and
	/// DisableBonusLevel returns to the regular era.
	/// </summary>
	public void ApplyXmasLevel() {
		isSpecial = true;
		ColorXmas();
		Save();
		uiController.SetBackFromHallow(true);
		gameController.SetXmas(true);
		gameController.SetHallow(false);

		MoveFinish m = gameController.finish.GetComponent<MoveFinish>();
		m.isBossFailed = false;
		m.Save();

		m.ChangeCars();
		m.ResetAll();

		gameController.UpdateGUI(true);
	}

	public void ApplyBonusLevel() {
		isSpecial = true;
		ColorHallow();
		Save();
		uiController.SetBackFromHallow(true);

		gameController.SetHallow(true);
		gameController.SetXmas(false);

		MoveFinish m = gameController.finish.GetComponent<MoveFinish>();
		m.isBossFailed = false;
		m.Save();

		m.ChangeCars();
		m.ResetAll();
		gameController.UpdateGUI(true);
	}

	public void DisableBonusLevel() {
		isSpecial = false;
		ApplyEra(eraNum);
		uiController.SetBackFromHallow(false);

		gameController.SetHallow(false);
		gameController.SetXmas(false);

		MoveFinish m = gameController.finish.GetComponent<MoveFinish>();
		m.isBossFailed = false;
		m.Save();

		m.ChangeCars();
		m.ResetAll();

		gameController.UpdateGUI(true);
	}

	/// <summary>
	/// Starts the fast preload of the next era, picks up the controllers and enters a bonus mode if
	/// one is flagged; if both flags are set, Christmas is applied last and stays.
	/// </summary>
	void Start() {
		PreloadNext(true);
		gameController = GameController.Instance;
		uiController = UIController.Instance;
		uiController.ShowPlanetButton(true);

		if (gameController.isHallow) {
			ApplyBonusLevel();
		}

		if (gameController.isXmas) {
			ApplyXmasLevel();
		}

		if (CardManager.Instance) {
			CardManager.Instance.UnlockByIndex(0);
		}
	}

	void Save() {
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetInt("currentLevelHallow", currentLevelHallow);
		PlayerPrefs.SetInt("currentLevelXmas", currentLevelXmas);
	}

	/// <summary>
	/// Jumps forward one era and sets each non-pet upgrade to a level in proportion to the era,
	/// e.g. era 4 with maxLevel 100 gives 4*100/20 = 20, then buys one boost; CheatPrev does the
	/// same going back.
	/// </summary>
	public void CheatNext() {
		CheatEra(1);

		foreach (UpgradeManager.UpgradeInfo u in UpgradeManager.Instance.upgradeInfos) {
			if (u.link.group != UpgradeManager.Group.pets) {
				u.link.level = eraNum * u.maxLevel / 20;
				u.link.BuyBoost(1);
			}
		}

		gameController.UpdateGUI(true);
		gameController.UpdateUpgrades();
	}

	public void CheatPrev() {
		CheatEra(-1);
		foreach (UpgradeManager.UpgradeInfo u in UpgradeManager.Instance.upgradeInfos) {
			if (u.link.group != UpgradeManager.Group.pets) {
				u.link.level = eraNum * u.maxLevel / 20;
				u.link.BuyBoost(1);
			}
		}

		gameController.UpdateGUI(true);
		gameController.UpdateUpgrades();
	}

	/// <summary>
	/// Moves currentLevel to the start of the new era, e.g. a requiredLevel[eraNum-1] of 10 gives
	/// level 110; era 0 gives 0.
	/// </summary>
	public void CheatEra(int val) {
		if (val > 0) {
			NextEra();
		} else {
			PreviousEra();
		}

		currentLevel = 0;

		if (eraNum > 0) {
			currentLevel = requiredLevel[eraNum - 1] * 11;
		}
	}

	/// <summary>
	/// Does nothing at era 0. Unlike NextEra, it neither swaps the asset slots nor changes replays.
	/// </summary>
	public void PreviousEra() {
		if (eraNum > 0) {
			Instantiate(neweraPopup, hoodContainer);
			eraNum -= 1;
			ApplyEra(eraNum);
			eraStatus = 0;
		}
	}

	/// <summary>
	/// Shows an interstitial 2 s after it starts.
	/// </summary>
	IEnumerator InterstAds() {
		yield return adsDelay;
		AdMob.Instance.ShowInterstitialBanner();
	}

	/// <summary>
	/// After 3 s, shows the planet button and the choice panel and activates card choosing.
	/// </summary>
	IEnumerator Selector() {
		yield return selectorDelay;
		uiController.ShowPlanetButton(true);
		UIController.Instance.ShowChoicePanel(true);
		CardManager.Instance.ChooseIsActive();
	}

	/// <summary>
	/// Plays the new-era sound and popup, logs the finished era, and on later passes grants an
	/// upgrade for the chosen hero or for the era just finished.
	/// </summary>
	public void NextEra() {
		SoundPlayer.Instance.PlaySound(SoundPlayer.Instance.sounds["NewEra"]);
		Instantiate(neweraPopup, hoodContainer);

		if (Analytics.Instance) {
			Analytics.Instance.AddLog(new AnalitycsEvent("EraComplete_" + replays + "_" + eraNum));
		}

		if (replays > 1) {
			uiController.ActivateNew(4, true);

			if (userHeroIndex >= 0) {
				CardManager.Instance.AddAvailableUpgrade(userHeroIndex);
			} else {
				CardManager.Instance.AddAvailableUpgrade(eraNum);
			}
		}

		// Past the last era the cycle wraps: eraNum goes back to 0, replays is recomputed from
		// currentLevel and the cards are reset.
		eraNum += 1;

		if (eraNum > eraIcon.Length - 1) {
			eraNum = 0;
			replays = 1 + currentLevel / totalLevels;
			CardManager.Instance.ResetAfterApoc();
			uiController.ShowCardTutorial();
			uiController.ActivateNew(1, true);
		}

		if (replays > 1) {
			StartCoroutine(Selector());
		}

		// The swap has to come before ApplyEra. Resetting canNext and nextAssetIndex restarts
		// streaming the following era through NextLevel, one asset per level.
		ApplyNewCars();
		ApplyEra(eraNum);
		eraStatus = 0;
		canNext = true;
		nextAssetIndex = 0;
		AchieveManager.Instance.AddLevel(AchieveManager.Type.ErasOpened, 1);

		if (eraNum <= 5 || eraNum % 5 == 0) {
			if (replays < 2) {
				uiController.ActivateNew(1, true);
			}
		}

		gameController.UpdateGUI(true);

		// Interstitials start from era 3 of the first pass and follow every era on later passes,
		// if AdMob is present.
		if (eraNum >= 3 || replays > 1) {
			if (AdMob.Instance) {
				StartCoroutine(InterstAds());
			}
		}
	}

	float lastEraStatus;
	float lastHallowStatus;
	int previousRequired;

	/// <summary>
	/// Two timers limit UI updates to one every 0.2 s. NextEra sets eraStatus back to 0, so it runs
	/// once each time the bar fills.
	/// </summary>
	public void CheckEra() {
		lastEraStatus -= Time.deltaTime;
		lastHallowStatus -= Time.deltaTime;

		if (eraStatus >= 1.0f) {
			NextEra();
		}

		if (gameController.isHallow) {
			if (lastHallowStatus <= 0) {
				uiController.UpdateSpecialStatus(currentLevelHallow);
				lastHallowStatus = 0.2f;
			}
		} else if (gameController.isXmas) {
			if (lastHallowStatus <= 0) {
				uiController.UpdateSpecialStatus(currentLevelXmas);
				lastHallowStatus = 0.2f;
			}
		} else {
			previousRequired = 0;

			if (eraNum > 0) {
				// Thresholds are sent in blocks of 11 plus the replay offset, 14300/11 = 1300 per
				// earlier pass, while currentLevel is sent as a plain level count.
				previousRequired = requiredLevel[eraNum - 1] + totalLevels * (replays - 1) / 11;
			}

			if (lastEraStatus <= 0) {
				uiController.UpdateEraStatus(currentLevel, requiredLevel[eraNum] + totalLevels * (replays - 1) / 11, previousRequired);
				lastEraStatus = 0.2f;
			}
		}
	}

	void Update() {
		CheckEra();
	}
}

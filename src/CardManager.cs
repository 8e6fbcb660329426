/*
 * Builds the card table one card per delay, restores bonuses from PlayerPrefs, and unlocks cards
 * by index or by current enemy. A "Card"+(index+1) key existing marks that card as unlocked. Its
 * value is set to 1 by UnlockCurrent after more than one replay and cleared back to 0 at load.
 * Awake starts the coroutine, so cards fills gradually and unbuilt slots stay null; UnlockByIndex
 * and UnlockCurrent test the slot first. Cards at multiples of five keep the prefab's type and
 * anchor the upgrade counters and choice unit icons.
 */
using System.Collections;
using UnityEngine;

public class CardManager : MonoBehaviour
{
    public static CardManager Instance;
    public int[] bonuses;
    public int levelSpeed;
    public int levelCrit;
    public int levelClick;
    public int levelGold;
    [SerializeField] GameObject cardPrefab;
    public GameObject[] cards;
    public ChoiceUnit[] choiceUnits;
    [SerializeField] Sprite[] cardsIcon;
    [SerializeField] Sprite emptyIcon;
    [SerializeField] Transform table;
    [SerializeField] UIScrollView scrollView;
    public int currentEnemy;
    public int cardsUnlocked;
    public GameObject cardInfo;
    public UI2DSprite cardInfoSprite;
    public bool canChoose;
    GameObject infoPopup;
    public UI2DSprite cardWonIcon;
    public GameObject cardWonPopup;
    /// <summary>
    /// Values 1 to 4 match i % 5 for the cards inside each group of five; indices divisible by 5
    /// are never assigned a value here.
    /// </summary>
    public enum Type
    {
        Default = 00,
        ToSpeed = 01,
        ToCrit = 02,
        ToClick = 03,
        ToGold = 04
    }

    public void OpenCardInfo(int index, int type)
    {
        infoPopup = Instantiate(cardInfo, UIController.Instance.menuPanel);
		infoPopup.GetComponent<CardInfo>().index = index;
		infoPopup.GetComponent<CardInfo>().type = type;
		// The real icon is shown only once the card's key exists; otherwise the placeholder is
		// used.
		if (PlayerPrefs.HasKey("Card" + (index + 1)))
		{
			infoPopup.GetComponent<CardInfo>().cardInfoSprite.sprite2D = cardsIcon[index];
		}
        else
        {
            infoPopup.GetComponent<CardInfo>().cardInfoSprite.sprite2D = emptyIcon;
        }
    }

    public void UnlockByIndex(int index)
    {
        // The HasKey test keeps a second unlock of the same card from counting it twice in
        // cardsUnlocked.
        if (cards[index] && !PlayerPrefs.HasKey("Card" + (index + 1)))
        {
            cards[index].GetComponent<Card>().AfterOpen();
			cardsUnlocked++;
            UnlockCard(index);
            UIController.Instance.ActivateNew(4);
        }
    }    
    
    public void UnlockCurrent()
    {
        if (cards[currentEnemy] && !PlayerPrefs.HasKey("Card" + (currentEnemy + 1)))
        {
			cards[currentEnemy].GetComponent<Card>().AfterOpen();
			cardsUnlocked++;
			UnlockCard(currentEnemy);
            UIController.Instance.ActivateNew(4);
            // For example, currentEnemy 4 gives 5 % 5 = 0, so cards 4, 9, 14 and so on unlock
            // without the won popup.
            if ((currentEnemy + 1) % 5 != 0)
            {
                cardWonPopup.SetActive(true);
                cardWonIcon.sprite2D = cardsIcon[currentEnemy];
            }
        }

        // This runs even when the card was already unlocked, writing 1 to its key whenever replays
        // exceed 1.
        if (cards[currentEnemy] && EraManager.Instance.replays > 1)
        {
            PlayerPrefs.SetInt("Card" + (currentEnemy+ 1), 1);
            cards[currentEnemy].GetComponent<Card>().AfterApocReset();
        }
    }

    public void UnlockCard(int index)
    {
        cards[index].GetComponent<UI2DSprite>().sprite2D = cardsIcon[index];
        // An existing key is left as it is, so a stored 1 survives being unlocked again.
        if (!PlayerPrefs.HasKey("Card" + (index + 1)))
        {
            PlayerPrefs.SetInt("Card" + (index + 1), 0);
        }
        // Each call posts the running total, which is still partial while the coroutine is loading
        // cards.
        if (StatisticsManager.Instance)
            StatisticsManager.Instance.SetStat(StatisticsManager.Type.totalCards, cardsUnlocked);

        if (AchieveManager.Instance)
        {
            AchieveManager.Instance.SetLevel(AchieveManager.Type.TotalCards, cardsUnlocked);
        }
    }

    WaitForSeconds cardDelay;
    GameObject card_;
    IEnumerator InstantiateCardOptimized()
    {
        for (int i = 0; i < cardsIcon.Length; i++)
        {
            yield return cardDelay;
            card_ = Instantiate(cardPrefab, table);
            card_.GetComponent<UIDragScrollView>().scrollView = scrollView;

            card_.GetComponent<Card>().cardIndex = i;
            // Example: i = 7 gives type ToCrit (2); i = 10 skips the assignment.
            if (i % 5 != 0)
            {
                card_.GetComponent<Card>().type = (Type)(i % 5);
            }
            cards[i] = card_;
            if (PlayerPrefs.HasKey("Card" + (i + 1)))
            {
                cardsUnlocked += 1;
                UnlockCard(i);
            }
            // If card 0 had no key, the branch above was skipped and this one unlocks it. If card
            // 0 had a key, UnlockCard already ran and this test is false, so card 0 is counted
            // once and is always unlocked after loading.
            if (i == 0 && !PlayerPrefs.HasKey("Card" + (i + 1)))
            {
                cardsUnlocked += 1;
                UnlockCard(i);
            }

            // The table is laid out after the last card; the Reposition in Awake runs before any
            // card exists.
            if (i == cardsIcon.Length - 1)
            {
				table.gameObject.GetComponent<UITable>().Reposition();
                if(EraManager.Instance.replays > 1 && PlayerPrefs.GetInt("CardTutorial", 0) == 0)
                {
                    UIController.Instance.ShowCardTutorial();
                }
            }

            // While currentLevel is below totalLevels, a stored 1 is reset to 0; the key stays, so
            // the card remains unlocked.
            if (EraManager.Instance.currentLevel < EraManager.Instance.totalLevels && PlayerPrefs.GetInt("Card" + (i + 1), 0) == 1)
            {
                PlayerPrefs.SetInt("Card" + (i + 1), 0);
            }
           
        }
                
    }

    public void ResetAfterApoc()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<Card>().AfterApocReset();
        }
    }

    private void Awake()
    {
        Instance = this;

        // The saved flag restores the choose button's state, and both setters write the flag back;
        // btnChoose must be assigned before Awake.
        if (PlayerPrefs.GetInt("CanChoose", 0) > 0)
        {
            ChooseIsActive();
        }
        else
        {
            ChooseIsNotActive();
        }

        cards = new GameObject[cardsIcon.Length];

        // bonuses must already hold at least five elements from the inspector; Awake only fills
        // them.
        bonuses[0] = PlayerPrefs.GetInt("CardBonus0", 0);
        bonuses[1] = PlayerPrefs.GetInt("CardBonus1", 0);
        bonuses[2] = PlayerPrefs.GetInt("CardBonus2", 0);
        bonuses[3] = PlayerPrefs.GetInt("CardBonus3", 0);
        bonuses[4] = PlayerPrefs.GetInt("CardBonus4", 0);

        currentEnemy = 0;
        cardsUnlocked = 0;
        cardDelay = new WaitForSeconds(0.005f);
		StartCoroutine(InstantiateCardOptimized());        
        
        table.gameObject.GetComponent<UITable>().Reposition();
	}
    public GameObject btnChoose;
	
    public void ChooseIsActive()
    {
        canChoose = true;
        btnChoose.SetActive(true);
        PlayerPrefs.SetInt("CanChoose", 1);
    }
    public void ChooseIsNotActive()
    {
        canChoose = false;
        btnChoose.SetActive(false);
        PlayerPrefs.SetInt("CanChoose", 0);
    }

    private void Start()
    {
        // The coroutine yields before creating its first card, so this posts the count before any
        // card has loaded; UnlockCard updates the stat as cards arrive.
        StatisticsManager.Instance.SetStat(StatisticsManager.Type.totalCards, cardsUnlocked);

        for (int i = 0; i < choiceUnits.Length; i++)
        {
            choiceUnits[i].index = i;
            // Choice unit i shows the icon of card i*5, so cardsIcon needs at least
            // 5*(choiceUnits.Length-1)+1 sprites.
            choiceUnits[i].icon.sprite2D = cardsIcon[i*5];
        }
	}
    int availableUpgrade;
	public void AddAvailableUpgrade(int i)
	{
		// The count is kept per group: i = 2 uses key "CharUpgradesAvailable3" and updates card
		// 10.
		availableUpgrade = PlayerPrefs.GetInt("CharUpgradesAvailable" + (i + 1), 0);
		availableUpgrade++;
		PlayerPrefs.SetInt("CharUpgradesAvailable" + (i + 1), availableUpgrade);
		cards[i * 5].GetComponent<Card>().UpdateCharInfo(availableUpgrade);
	}


}

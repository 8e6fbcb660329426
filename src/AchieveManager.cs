/*
 * Builds one achievement row for each Type value from the inspector tables, then forwards progress
 * updates to those rows. Awake publishes the singleton and allocates the slots. Start creates the
 * delay and starts the coroutine, which fills achieves in Type order, so each row's index equals
 * its Type value. AddLevel and SetLevel look rows up by that index, so achieveInfos and textAssets
 * must follow the same order and hold at least twelve entries each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchieveManager : MonoBehaviour
{
    public static AchieveManager Instance;

    public enum Type
    {
        Taps = 00,
        TimeInGame = 01,
        TotalGold = 02,
        TotalCrystals = 03,
        RacesWon = 04,
        RouletteTaps = 05,
        BossesWon = 06,
        ErasOpened = 07,
        PowerUps = 08,
        PrizesOpened = 09,
        ChestsOpened = 10,
        TotalCards = 11
    }

    [System.Serializable]
    public class AchieveInfo
    {
        public float[] levels;
        public string names;
        public Sprite icon;
    }

    private void Awake()
    {
        Instance = this;
        // 12 is the number of Type values. Rows stay null until the coroutine makes them, so calls
        // made before then, even from another Awake or Start, are ignored below.
        achieves = new Achieve[12];
    }

    public GameToolkit.Localization.LocalizedAssetBase[] textAssets; 
    [SerializeField] GameObject achievePrefab;
    [SerializeField] UITable par;
    [SerializeField] UIScrollView scrollView;
    public List<AchieveInfo> achieveInfos; 
    public Achieve[] achieves;
    WaitForSeconds rowDelay;
    GameObject row;

    IEnumerator InstantiateAchOptimized()
    {
        // TotalCards is the last Type value, so TotalCards + 1 equals the twelve slots allocated
        // in Awake.
        for (int i=0; i < (int)Type.TotalCards+1; i++)
        {
            // Each row waits its own delay first, so the twelve instantiations are spread over
            // time instead of landing in one frame.
            yield return rowDelay;
            row = Instantiate(achievePrefab, par.gameObject.transform);
            achieves[i] = row.GetComponent<Achieve>();
            achieves[i].type = (Type)i;
            achieves[i].achieveName = achieveInfos[i].names;
            achieves[i].localizator.textAsset = textAssets[i];
            achieves[i].icon.sprite2D = achieveInfos[i].icon;

            // Copies exactly five thresholds, so each AchieveInfo.levels and each row's levels
            // array must already hold at least five entries.
            for (int j = 0; j < 5; j++)
            {
                achieves[i].levels[j] = achieveInfos[i].levels[j];
            }

            achieves[i].Load();
            row.GetComponent<UIDragScrollView>().scrollView = scrollView;

            // The table is laid out once after the last row; the Reposition in Start runs before
            // any row exists.
            if (i == (int)Type.TotalCards)
            {
                par.Reposition();
            }
        }

    }

    private void Start()
    {
        rowDelay = new WaitForSeconds(0.01f);
        StartCoroutine(InstantiateAchOptimized());
        par.Reposition();
    } 

    public void AddLevel(Type type, float val)
    {
        if (achieves[(int)type])
        {
            achieves[(int)type].AddLevel(val);
        }
    }
    public void AddLevel(Type type, int val)
    {
        if (achieves[(int)type])
        {
            achieves[(int)type].AddLevel(val);
        }
    }    
    public void SetLevel(Type type, int val)
    {
        if (achieves[(int)type])
        {
            achieves[(int)type].SetLevel(val);
        }
    }
}

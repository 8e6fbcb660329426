// Stand-in for GameToolkit Localization: a localized text asset (one language here) and the
// component that puts its text on the NGUI label beside it.
using UnityEngine;

namespace GameToolkit.Localization
{
    public class LocalizedAssetBase : Object
    {
        public string value;
    }

    public class LocalizedLabel : MonoBehaviour
    {
        public LocalizedAssetBase textAsset;

        void OnEnable()
        {
            Start();
        }

        void Start()
        {
            if (textAsset)
            {
                GetComponent<UILabel>().text = textAsset.value;
            }
        }
    }
}

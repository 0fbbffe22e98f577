/*
 * Loads a JSON configuration stored under a fixed key through the PlayNANOO plugin and turns it
 * into flags and lists the game can query. Callers set the UUID, nickname, version code and
 * language through the write-only properties, then call Init. Init passes the identity to
 * PlayNANOO, registers OnStorageLoad and starts the load. When the load reports success, the
 * service, ad, cross-promotion and banner sections are parsed into the private fields and
 * OnObraNixDelegate is raised. Until then the getters return their defaults: false, 0, null or an
 * empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PlayNANOO;

using SimpleJSON;

namespace ObraNix
{
    public class Plugin : MonoBehaviour

    {
        /*@brief Store Key*/
        private readonly string STORAGE_KEY = "NANOO_GAME_INFO";
        /*@brief Store Game UUID*/
        private string _gameUUID;
        /*@brief Store Game Nickname*/
        private string _gameNickname;
        /*@brief Store Game Version*/
        private int _versionCode;
        /*@brief Store Game Language*/
        private string _gameLanguage = "en_US";
        /*@brief Store Banner Information*/
        private ArrayList bannerItem = new ArrayList();
        /*@brief Store Information About Forced Update*/
        private bool isUpdate = false;
        /*@brief Store Information About Blocked Version*/
        private bool isBlock = false;
        /*@brief Store CrossPromotion Information*/
        private Dictionary<string, string> crossPromotionItem = new Dictionary<string, string>();
        /*@brief Store AD Information*/
        private Dictionary<string, int> adItem = new Dictionary<string, int>();

        /*@brief PlayNANOO Plugin*/
        private PlayNANOO.Plugin _playNANOO;
        /*@brief PlayNANOO Callback Event*/
        private PlayNANOO.EventHandler _playNANOOHandler;
        /*@brief ObraNix Callback Event*/
        public ObraNixDelegate OnObraNixDelegate = new ObraNixDelegate(OnResult);
        /// <summary>
        /// Public, so it can be set from the Inspector or by other scripts; FacebookFanPage opens
        /// it unchanged.
        /// </summary>
        public string _facebookUrl;
        public string _twitterUrl;

        /*@brief Set Game UUID*/
        public string GameUUID
        {
            set { _gameUUID = value; }
        }
        /*@brief Set Game Nickname*/
        public string GameNickname
        {
            set { _gameNickname = value; }
        }
        /*@brief Set Game Version*/
        public int VersionCode
        {
            // ServiceState compares this as a string with block_version and as an integer with
            // latest_version, so it must be set before Init.
            set { _versionCode = value; }
        }
        /*@brief Set Game Language*/
        public string GameLanguage
        {
            // Read when the stored data is parsed, not at Init, so it must be set before the load
            // completes; cross-promotion and banners fall back to en_US when this language has no
            // entry.
            set { _gameLanguage = value; }
        }

        /*@brief Callback Event from ObraNix*/
        private static void OnResult()
        {
        }
        /// <summary>
        /// Both components are looked up on a GameObject named PlayNANOO; Init uses these
        /// references, so it must not run before this Awake.
        /// </summary>
        private void Awake()
        {
            /*@brief Get PlayNANOO Instance in Object*/
            _playNANOO = GameObject.Find("PlayNANOO").GetComponent<PlayNANOO.Plugin>();
            /*@brief Get PlayNANOO Callback Event Instance in Object*/
            _playNANOOHandler = GameObject.Find("PlayNANOO").GetComponent<PlayNANOO.EventHandler>();
        }

        /*@brief Returns game version status.*/
        public bool GetUpdate()
        {
            return isUpdate;
        }

        /*@brief Returns game service status.*/
        public bool GetBlock()
        {
            return isBlock;
        }

        /*@brief 광고 종류에 따른 노출 확률을 반환해줍니다.*/
        public int GetADPercent(string ad)
        {
            // Only ads whose service flag was true in the stored data are present; unknown names
            // and calls made before the load finishes give 0.
            if (adItem.ContainsKey(ad))
                return adItem[ad];
            return 0;
        }

        /*@brief Returns cross-promotion information.*/
        public Dictionary<string, string> GetCrossPromotion()
        {
            // The package key is added only when a promotion was drawn and its entry had a
            // package, so null means there is no promotion to show.
            if (crossPromotionItem.ContainsKey("package"))
            {
                Debug.Log(crossPromotionItem);
                return crossPromotionItem;
            }

            return null;
        }

        /*@brief Returns banner information.*/
        public ArrayList GetBanner()
        {
            return bannerItem;
        }

        /*@brief Connect to Google Play Store according to cross-promotion information. */
        public void OpenCrossPromotion()
        {
            if (crossPromotionItem.ContainsKey("package"))
            {
                // Builds an Android market URI from the drawn package id.
                Application.OpenURL(string.Format("market://details?id={0}", crossPromotionItem["package"]));
            }
        }
        /*@brief Connect to Google Play Store according to cross-promotion information. */
        public void OpenCrossPromotion(string package, string store_id)
        {
            // Opens the store page for the given package directly, independent of the drawn
            // promotion.
            Application.OpenURL("market://details?id=" + package);
        }

        /*@brief Game info initialization method. */
        public void Init()
        {
            _playNANOO.SetInfo(_gameUUID, _gameNickname, _versionCode);
            // Assigned before StorageLoad starts so the result has a receiver.
            _playNANOOHandler.OnStorageDelegate = OnStorageLoad;
            _playNANOO.StorageLoad(STORAGE_KEY);
        }

        public void FacebookFanPage()
        {
            Application.OpenURL(_facebookUrl);
        }

        public void TwitterFanPage()
        {
            Application.OpenURL(_twitterUrl);
        }

        private void OnStorageLoad(Dictionary<string, object> dic)
        {
            // Only SUCCESS parses data and raises OnObraNixDelegate; every other status just logs.
            if (dic["status"].Equals(ResultType.SUCCESS))
            {
                // The stored value is a JSON string; each top-level section is optional and is
                // parsed independently of the others.
                var data = JSON.Parse((string)dic["value"]);

                if (data["service"] != null)
                    ServiceState(data["service"]);
                if (data["ad"] != null)
                    ADInfo(data["ad"]);
                if (data["crosspromotion"] != null)
                    CrossPromotion(data["crosspromotion"]);
                if (data["banner"] != null)
                    Banner(data["banner"]);

                // Raised after all sections are stored, so listeners can read the getters at once.
                OnObraNixDelegate();
            }
            else if (dic["status"].Equals(ResultType.UPDATE))
            {
                Debug.LogError(string.Format("message=>{0}", dic["message"]));
            }
            else if (dic["status"].Equals(ResultType.ERROR))
            {
                Debug.LogError(string.Format("message=>{0}", dic["message"]));
            }
            else if (dic["status"].Equals(ResultType.INTERNET))
            {
                Debug.LogError(string.Format("message=>{0}", dic["message"]));
            }
            else
            {
                Debug.LogError(string.Format("message=>{0}", dic["message"]));
            }
        }

        private void ServiceState(JSONNode node)
        {
            if (node["aos"] != null)
            {
                // Blocking needs an exact text match: with version code 12, block_version "12"
                // blocks while "11" does not.
                if (node["aos"]["block_version"] != null && node["aos"]["block_version"].Value.Equals(_versionCode.ToString()))
                    isBlock = true;
                // Example: version code 5 with latest_version 7 and the update flag set makes
                // isUpdate true, while latest_version 5 does not; neither flag is reset to false
                // here.
                if (node["aos"]["update"] && node["aos"]["latest_version"] != null && node["aos"]["latest_version"].AsInt > _versionCode)
                    isUpdate = true;
            }
        }

        private void ADInfo(JSONNode node)
        {
            // Each array entry describes one ad, and disabled entries are skipped; Dictionary.Add
            // throws ArgumentException if two enabled entries share an ad name.
            for (int i = 0; i < node.AsArray.Count; i++)
            {
                if (node[i]["service"].AsBool)
                {
                    adItem.Add(node[i]["ad"].Value, node[i]["probability"].AsInt);
                }
            }
        }

        private void CrossPromotion(JSONNode node)
        {
            // The probability is a percentage on the same 0 to 100 scale as the draw in
            // Probability.
            var chance = node["probability"].AsFloat;

            // Returns 1 only when the draw falls within the first band, so the promotion is
            // offered chance percent of the time.
            var success = Probability(new double[] { chance, 0 });
            if (success != 1)
                return;

            var language = _gameLanguage;
            if (node[_gameLanguage] == null)
                language = "en_US";

            var list = node[language];
            if (list == null) return;

            // Each entry's probability becomes one band of the cumulative draw, with bands in list
            // order.
            double[] probabilities = new double[list.AsArray.Count];
            for (int i = 0; i < list.AsArray.Count; i++)
            {
                probabilities[i] = list[i]["probability"].AsFloat;
            }
            var idx = Probability(probabilities);
            if (idx != -1)
            {
                // Probability returns the index counted from the end, so this maps it back to the
                // list position. Example: with bands {30, 70} and a draw of 50, the second band is
                // hit, Probability returns 0, and item is 1.
                var item = list.AsArray.Count - 1 - idx;

                if (list[item]["package"] != null)
                    crossPromotionItem.Add("package", list[item]["package"].Value);
                if (list[item]["store_id"] != null)
                    crossPromotionItem.Add("store_id", list[item]["store_id"].Value);
                // The image fields are stored even when package is absent, but GetCrossPromotion
                // and the parameterless OpenCrossPromotion act only when package is present.
                crossPromotionItem.Add("image", list[item]["image"].Value);
                crossPromotionItem.Add("image_width", list[item]["image_width"].Value);
                crossPromotionItem.Add("image_height", list[item]["image_height"].Value);
            }
        }

        private void Banner(JSONNode node)
        {
            var language = _gameLanguage;
            // Falls back to en_US; if that is also missing, no banners are added.
            if (node[language] == null)
                language = "en_US";

            var list = node[language];
            if (list != null)
            {
                for (int i = 0; i < list.AsArray.Count; i++)
                {
                    // Each banner becomes its own string dictionary, appended to bannerItem in
                    // list order; a later successful load appends to the same list.
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("title", list[i]["title"].Value);
                    dic.Add("url", list[i]["url"].Value);
                    dic.Add("image", list[i]["image"].Value);
                    dic.Add("image_width", list[i]["image_width"].Value);
                    dic.Add("image_height", list[i]["image_height"].Value);
                    bannerItem.Add(dic);
                }
            }
        }

        public int Probability(double[] data)
        {
            // The draw lies between 0 and 100 inclusive, matching the percentages in data.
            double draw = UnityEngine.Random.Range(0.0f, 1.0f) * 100;
            double sumProb = 0;

            for (int i = 0; i < data.Length; ++i)
            {
                sumProb += data[i];
                // A band is hit when the draw is at or below the running sum; if the weights sum
                // to less than the draw, the loop ends and -1 is returned.
                if (draw <= sumProb)
                {
                    // Returns the hit position counted from the end: with three entries, a hit on
                    // index 0 returns 2.
                    return data.Length - 1 - i;
                }
            }

            return -1;
        }
    }
}

/*
 * Loads the GameData asset, reads the stored purchase state, resets the static game state and
 * works out the current stage from the active scene name, all on Awake of this singleton. Other
 * components register themselves through the setter properties, each of which logs on assignment.
 * GameManager.Start reads those references back, so they must be set before then or it gets nulls.
 * Static members hold the situation bit flags toggled by the On/Off helpers, the purchase status
 * kept in PlayerPrefs, and the stage identity that ad and BGM code checks. Clear progress is
 * stored as PlayerPrefs strings whose keys are built from a room name, an underscore and a room
 * number.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EscapeGameData
{
    /// <summary>SceneertNameに入っている文字に管理クラスの名前が入っていたらそれをもとに処理を行う。</summary>
    public class EscapeGame : Singleton<EscapeGame>
    {
        /// <summary>ゲーム本編の進行情報</summary>
        private GameData gameData;
        /// <summary>GameDataの参照を提供</summary>
        public GameData GameData { get { return gameData; } private set { gameData = value; Debug.Log("GameDataがセットされました。"); } }

        /// <summary>GameManager(シーンマネージャー)への参照を提供</summary>
        private GameManager gameManager;
        /// <summary> GameManagerへの参照を提供 </summary>
        public GameManager GameManager { get => gameManager; set { gameManager = value; Debug.Log("GameManagerがセットされました。"); } }

        /// <summary>UIの参照を提供</summary>
        private UIManager uiManager;
        /// <summary>UiMnagerへの参照を提供</summary>
        public UIManager UIManager { get => uiManager; set { uiManager = value; Debug.Log("UIManagerがセットされました。"); } }

        /// <summary>ボタン管理への参照を提供</summary>
        private BtnManager btnManager;
        /// <summary>btnManagerへの参照を提供</summary>
        public BtnManager BtnManager { get => btnManager; set { btnManager = value; Debug.Log("BtnManagerがセットされました"); } }

        /// <summary>アイテム管理への参照を提供</summary>
        private ItemManager itemManager;
        /// <summary>ItemManagerへの参照を提供</summary>
        public ItemManager ItemManager { get => itemManager; set { itemManager = value; Debug.Log("ItemManagerがセットされました"); } }

        /// <summary>部屋に関する参照を提供</summary>
        private Room room;
        /// <summary>Roomへの参照を提供</summary>
        public Room Room { get => room; set { room = value; Debug.Log("Roomクラスがセットされました"); } }

        /// <summary>全画面UI管理への参照を提供</summary>
        private UpScreen upScreen;
        /// <summary>UpScreenへの参照を提供</summary>
        public UpScreen UpScreen { get => upScreen; set { upScreen = value; Debug.Log("UpScreenクラスがセットされました"); } }

        private PlayerAction playerAction;
        public PlayerAction PlayerAction { get => playerAction; set { playerAction = value; Debug.Log("PlayerActionクラスがセットされました"); } }


        private EscapeGameSave escapeGameSave;
        public EscapeGameSave EscapeGameSave { get => escapeGameSave; set { escapeGameSave = value; Debug.Log("EscapeGameSaveクラスがセットされました"); } }

        private Serif serif;
        public Serif Serif { get => serif; set { serif = value; Debug.Log("Characterクラスがセットされました"); } }

        private SerifSetting serifSetting;
        public SerifSetting SerifSetting { get => serifSetting; set { serifSetting = value; Debug.Log("SerifSettingクラスがセットされました"); } }
           
        private Effect effect;
        public Effect Effet { get => effect; set { effect = value; Debug.Log("Effetクラスがセットされました"); } }

        private Tutorial tutorial;
        public Tutorial Tutorial { get => tutorial; set { tutorial = value; Debug.Log("Tutorialクラスがセットされました"); } }

        private ChooseWindow chooseWindow;
        public ChooseWindow ChooseWindow { get => chooseWindow; set { chooseWindow = value; Debug.Log("ChooseWindowクラスがセットされました"); } }

        private SelectManager selectManager;
        public SelectManager SelectManager { get => selectManager; set { selectManager = value; Debug.Log("SelectManagerクラスがセットされました"); } }


        /// <summary>
        /// Set from the active scene's name in GetStageInfo; GameStateInit empties it first.
        /// </summary>
        public static string SceneName { get; set; }
        //今いるシーンが脱出ゲームのステージなのか？
        public static bool IsInStage { get; private set; }
        /// <summary>
        /// Set only by CheckAllClearFreeRoom. GameStateInit does not reset it, so once true it
        /// stays true for as long as the static state lives, across scene loads.
        /// </summary>
        public static bool IsAllClaerFreeRoom { get; private set; }
        /// <summary>
        /// Holds the matching entry of sceneTypeName, or stays empty when the scene name contains
        /// none of them. IsInStage is derived from whether it is empty.
        /// </summary>
        public static string WhoStage { get; private set; }
        public static string WhoStage_J { get; private set; }
        /// <summary>
        /// The number left after letters and underscores are stripped from the scene name, for
        /// example "Genta_4" gives 4. It stays 0 outside a stage.
        /// </summary>
        public static int NowStageNo { get; private set; }
        /// <summary>
        /// These two arrays are parallel: index i in one pairs with index i in the other, so they
        /// must be edited together. "Charges" is kept last, because the free-room check loops only
        /// to Length - 1.
        /// </summary>
        private static string[] sceneTypeName = { "Garvilia", "Haibara", "Genta", "Mituhiko", "Ayumi", "Charges" };
        private static string[] sceneTypeName_J = { "コナンの部屋", "灰原の部屋", "元太の部屋", "光彦の部屋", "歩美の部屋" ,"ステージ"};
        public static string[] SceneTypeName { get => sceneTypeName; }
        /// <summary>課金ステージか否か</summary>
        public static bool isChargesStage{ get; private set; }
        
        /// <summary>課金情報を１ロードにて保存するために定義。</summary>
        public static bool isCharged { get; private set; }

        /// <summary>
        /// The inspector value here is overwritten by GameManager.SetAdShowMode with the scene
        /// controller's own setting.
        /// </summary>
        [SerializeField]
        private AdShowMode adShowMode;
        public AdShowMode AdShowMode { get => adShowMode;  set => adShowMode = value; }

        /// <summary>
        /// ゲームで起きている現象をフラグで保存する。
        /// 初期化や一括処理、フラグ間の排他制御に使用する。
        /// </summary>
        private static SituationFlag situation;
        /// <summary>
        /// Every change through this setter, including all the On/Off helpers, runs
        /// NowSituationFlagStage afterwards. SituationInit writes the field directly and so does
        /// not.
        /// </summary>
        public static SituationFlag Situation { get => situation; private set { situation = value; NowSituationFlagStage(); } }
        /// <summary>
        /// Each flag is an independent bit. This is true whenever upNow is set, whatever other bits
        /// are set.
        /// </summary>
        public static bool IsUpNow => situation.HasFlag(SituationFlag.upNow);
        public static bool IsItemUpNow => situation.HasFlag(SituationFlag.itemUpNow);
        public static bool IsShowTextWindow => situation.HasFlag(SituationFlag.showTextWindow);
        public static bool IsConversation => situation.HasFlag(SituationFlag.conversatonNow);
        public static bool IsMenuNow => situation.HasFlag(SituationFlag.menuNow);

        /// <summary>
        /// Order matters here. isCharged is read before anything else uses it, and GameStateInit
        /// clears the stage statics before GetStageInfo fills them, so no values carry over from
        /// the previous scene.
        /// </summary>
        protected virtual void Awake()
        {
            GameData = Resources.Load<GameData>("GameData/GameData");
            isCharged = IsCharged();
            GameStateInit();
            GetStageInfo();
            GetPriceInfo();
        }

        #region ゲームの状態を管理するものたち
        /// <summary>
        /// Resets the situation flags and the stage fields only; isCharged and IsAllClaerFreeRoom
        /// are left as they are.
        /// </summary>
        private void GameStateInit()
        {
            SituationInit();
            IsInStage = false;
            isChargesStage = false;
            NowStageNo = 0;
            SceneName = string.Empty;
            WhoStage = string.Empty;
            WhoStage_J = string.Empty;
        }
        private static void SituationInit()
        {
            situation = SituationFlag.none;
        }
        public static void NowSituationFlagStage() { }
        /// <summary>
        /// Each helper sets one bit with |= or clears it with &amp;= ~, leaving the other bits
        /// alone. For example, with upNow and menuNow set, UpOff leaves only menuNow. Calling On
        /// twice has no further effect.
        /// </summary>
        public static void UpOn() => Situation |= SituationFlag.upNow;
        public static void UpOff() => Situation &= ~SituationFlag.upNow;
        public static void ItemUpOn() => Situation |= SituationFlag.itemUpNow;
        public static void ItemUpOff() => Situation &= ~SituationFlag.itemUpNow;
        public static void TextWindowOn() => Situation |= SituationFlag.showTextWindow;
        public static void TextWindowOff() => Situation &= ~SituationFlag.showTextWindow;
        public static void ConversationOn() => Situation |= SituationFlag.conversatonNow;
        public static void ConversationOff() => Situation &= ~SituationFlag.conversatonNow;
        public static void MenuOn() => Situation |= SituationFlag.menuNow;
        public static void MenuOff() => Situation &= ~SituationFlag.menuNow;

        #endregion

        #region ゲームの課金情報を取り扱うものたち

        /// <summary>ゲームの課金価格を取り扱うプロパティ フォーマット済み</summary>
        public static string Price { get; private set; }
        private static bool IsSetPrice { get; set; }

        /// <summary>ゲームの価格情報を取得し、マネージャに渡す。</summary>
        public void GetPriceInfo()
            => Price = Purchaser.s_Price;

        /// <summary>課金処理を開始する　</summary>
        public void OnCharging()
        {
            // Once the purchase is recorded, the store purchase is not started again.
            if (isCharged) return;
            Purchaser.Instance.BuyNonConsumable();
        }


        /// <summary>課金成功時の処理その２　</summary>
        public void ReceiveChargingResult()
        {
            // The window is hidden both before and after logging. ChargingLog writes "true" under
            // "Charging", so the IsCharged call at the end then returns true.
            if (SelectManager != null) SelectManager.HideChargingWindow();
            ChargingLog();
            if (SelectManager != null)
            {
                SelectManager.ReleaseChargingRoom();
                //ChargingWindowがアクティブならかくす。
                SelectManager.HideChargingWindow();
            }
            isCharged = IsCharged();
        }
        public static void ChargingLog()
            => PlayerPrefs.SetString("Charging", "true");
        public void RestoreProc()
            => Purchaser.Instance.RestorePurchases();
        /// <summary>
        /// Once the static isCharged is true, this returns true without reading PlayerPrefs.
        /// Otherwise it is true only when "Charging" holds exactly "true"; a missing key yields an
        /// empty string and so false.
        /// </summary>
        public static bool IsCharged()
        {
            //１回trueになったらそれ以降はロックを解除する。
            if (isCharged) return true;
            var charged = false;
            charged = PlayerPrefs.GetString("Charging", string.Empty) == "true";
            return charged;
        }
        #endregion

        #region ステージの情報を取得するものたち
        /// <summary>
        /// SceneName must be set before GetInfoWhoStage searches it, and IsInStage before
        /// GetNowStageNo, which parses only inside a stage.
        /// </summary>
        private void GetStageInfo()
        {
            SceneName = SceneManager.GetActiveScene().name;
            GetInfoWhoStage();
            IsInStage = WhoStage != string.Empty;
            GetNowStageNo();
        }
        private void GetInfoWhoStage()
        {
            // Matching uses Contains rather than equality and the loop has no break, so if several
            // names occur in the scene name, the last one in array order wins.
            for (int i = 0; i < sceneTypeName.Length; i++)
            {
                if (SceneName.Contains(sceneTypeName[i]))
                {
                    WhoStage = sceneTypeName[i];
                    WhoStage_J = sceneTypeName_J[i];
                }
            }
            isChargesStage = WhoStage == "Charges";
        }
        private void GetNowStageNo()
        {
            
            if (IsInStage)
            {
                Debug.Log(" WhoStageの中身" + WhoStage);
                // Removes ASCII letters and underscores, so only the other characters remain. If
                // nothing remains, or the rest is not a valid integer, int.Parse throws a
                // FormatException.
                var regex = new Regex("[A-Za-z_]");
                var reName = regex.Replace(SceneName, string.Empty);
                Debug.Log("　reNameの中身" + reName);
                NowStageNo = int.Parse(reName);
            }
        }
        #endregion

        #region ステージの状態を取得する系のメソッド
        /// <summary>
        /// Does nothing once the flag is set or unless the current stage number is 6. Otherwise it
        /// checks every name except the last ("Charges") and sets the flag when none returned
        /// false.
        /// </summary>
        public static void CheckAllClearFreeRoom()
        {
            if(IsAllClaerFreeRoom)
            {
                return;
            }
            if(NowStageNo != 6)
            {
                return;
            }
            var flags = new List<bool>();
            for (int i = 0; i < sceneTypeName.Length - 1; i++)
            {
                string _name = sceneTypeName[i];
                bool flag = IsAllClearCharacterRoom(_name);
                flags.Add(flag);
            }

            Debug.Log("無料部屋は全てクリアされているか？？？？？？？？？？？？？？？？"+ ! flags.Contains(false));
            if (! flags.Contains(false))
            {
                IsAllClaerFreeRoom = true;
            }
        }

        /// <summary>
        /// Checks the keys built by StringBuild from the name, "_" and each number from 1 through
        /// 6. The result is true only when all six hold "Clear"; a missing key reads as empty and
        /// counts as not cleared.
        /// </summary>
        private static bool IsAllClearCharacterRoom(string _name)
        {
            var flags = new List<bool>();
            for (int no = 1; no <= 6; no++)
            {
                string key = PublicMethod.StringBuild(_name, "_", no);
                bool flag = PlayerPrefs.GetString(key,string.Empty) == "Clear";
                flags.Add(flag);
            }
            return  ! flags.Contains(false);
        }


        /// <summary>
        /// Writes "Clear" for rooms 1 through 6 of every entry in sceneTypeName, including
        /// "Charges".
        /// </summary>
        private static void SetClearFlagAllCharacterRoom()
        {
            var names = new List<string>();
            names.AddRange(sceneTypeName);
            names.ForEach(t =>
            {
                for (int no = 1; no <= 6; no++)
                {
                    string key = PublicMethod.StringBuild(t, "_", no);
                    PlayerPrefs.SetString(key, "Clear");
                    bool flag = PlayerPrefs.GetString(key) == "Clear";
                }
            });
        }

        /// <summary>
        /// Marks rooms 1 through 6 of every name as cleared, then the keys built from "Charges_"
        /// and each number from 1 through Constans.MaxStageNum.
        /// </summary>
        private static void SetAllClearFlag()
        {
            var names = new List<string>();
            names.AddRange(SceneTypeName);
            names.ForEach(t =>
            {
                for (int no = 1; no <= 6; no++)
                {
                    string key = PublicMethod.StringBuild(t, "_", no);
                    PlayerPrefs.SetString(key, "Clear");
                }
            });
            for (int no = 1; no <= Constans.MaxStageNum; no++)
            {
                string key = PublicMethod.StringBuild("Charges_", no);
                PlayerPrefs.SetString(key, "Clear");
            }

        }
        #endregion

        #region ゲームでよく使う処理
        /// <summary>
        /// Unboxing the object to int succeeds only for a boxed int or an enum whose underlying
        /// type is int; any other type throws InvalidCastException.
        /// </summary>
        public static int GetIntEnum(object _enum)
        {
            return (int)_enum;
        }
        /// <summary>開かれたアイテムボックスにに移動したいアイテムが含まれているそのアイテムを返す。</summary>
        public static GameObject GetContainItem(List<GameObject> item, string _name)
        {
            // Linear scan comparing GameObject names exactly. It returns the first match, or null
            // when there is no match or the list is empty.
            for (int i = 0; i < item.Count; i++)
            {
                if (item[i].name == _name)
                {
                    return item[i];
                }
            }
            return null;
        }

        /// <summary>　コループチンリセット　</summary>
        public void EndResetCoroutine(ref IEnumerator _iterator)
        {
            // Because the parameter is passed by ref, setting it to null clears the caller's own
            // field; UnMatcTenkey relies on this for commonCoroutine.
            if (!_iterator.IsNull())
            {
                StopCoroutine(_iterator);
                _iterator = null;
            }
        }
        #endregion

        #region 広告設定系
        /// <summary>ズーム視点のときの広告設定をおこなう</summary>
        public static void ZoomUpAdSetting()
        {
            // Paid stages and ad-disabled states leave the banners untouched; otherwise the
            // "下段バナー" banner is hidden while zoomed in.
            if (isChargesStage) return;
            if (!AdManager.IsAd) return;
            AdManager.Instance.BannerHide("下段バナー");
        }
        /// <summary>ズーム視点から戻った後の広告設定を行う。</summary>
        public static void ZoomOutAdSetting()
        {
            // Reverses ZoomUpAdSetting with the same guards: the "下段バナー" banner is shown again and
            // the "下段Up中バナー" banner is hidden.
            if (isChargesStage) return;
            if (!AdManager.IsAd) return;
            AdManager.Instance.BannerShow("下段バナー");
            AdManager.Instance.BannerHide("下段Up中バナー");
        }
        #endregion
        #region UI呼び出し
        /// <summary>投稿画面へ移動する</summary>
        public void OnReport()
        {
            AudioController.Play("UIボタン系");
            string address = "bugreport@studio.example";
            string magazineHeader = "脱出コナン" + "：不具合報告";
            // The subject is escaped with MyEscapeURL before being appended after "?subject=", and
            // Application.OpenURL hands the mailto link to the platform.
            magazineHeader = PublicMethod.StringBuild(PublicMethod.MyEscapeURL(magazineHeader));
            string url = PublicMethod.StringBuild("mailto:", address,"?subject=",magazineHeader);
            Application.OpenURL(url);
        }
        /// <summary>ReviewURLへアクセスする。</summary>
        public void OnReview()
        {
            AudioController.Play("UIボタン系");
            // The ReviewFin mark is written before the URL is opened. The URL comes from the
            // PlayerPrefs key "reviewurl", which yields an empty string when the key is missing.
            PlayerPrefs.SetString("ReviewFin", "Fin");
            var reviewURL = PlayerPrefs.GetString("reviewurl");
            Application.OpenURL(reviewURL);
        }
        #endregion

    }
}

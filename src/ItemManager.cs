/*
 * Keeps the player's item bar: a fixed row of slots, each with an item sprite, a box sprite, a
 * stored name and two selection flags, all held in parallel lists indexed by slot. Tapping a box
 * drives a three-step cycle through UseItem, PushFlagOn and PushedDecision: select the box, open
 * the close-up screen, then close it. Other game code asks which item is selected through
 * GetUsingItemName and UseItemCheck, removes items with UseItemViewDisable, and adds items through
 * ItemGet. ItemGet stores each new item in a free slot via InToItemBox. Start must run before any
 * of these, because it sizes the lists and binds the slot sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    private BtnManager btnManager;
    private Serif serif;
    /// <summary>
    /// Name stored in each slot, index-aligned with ownItem, ownItemBox and both flag lists; an
    /// empty string marks a free slot, and the name also serves as the item's sprite name.
    /// </summary>
    private List<string> itemName = new List<string>();
    public ItemGetEvent itemGetEvent;
    private List<UISprite> ownItemBox = new List<UISprite>();
    private List<UISprite> ownItem = new List<UISprite>();
    /// <summary>
    /// Per-slot flag set by the first tap, when the slot is selected and its box shows the on
    /// sprite.
    /// </summary>
    private List<bool> isItemPush = new List<bool>();
    /// <summary>
    /// Per-slot flag set once a second tap has opened the close-up screen for that slot.
    /// </summary>
    private List<bool> isItemUpPush = new List<bool>();
    /// <summary>
    /// Slot index that InToItemBox tries first for the next item; it is recomputed after every
    /// store and after items are removed.
    /// </summary>
    private int itemEmpty;
    /// <summary>
    /// One-based number of the box tapped last; it stays 0 until the first tap, and no box has that
    /// number.
    /// </summary>
    private int preTapItemBox;

    public List<String> ItemName{ get { return itemName; } private set { itemName = value; } }

    private void OnEnable()
    {
        // Registers itself with the shared game object so other code can reach it; this is skipped
        // when that instance is absent.
        if(MyExtention.IsNull(Singleton<EscapeGameData.EscapeGame>.Instance)) return;
        Singleton<EscapeGameData.EscapeGame>.Instance.ItemManager = this;
    }

    void Start()
    {
        const int itemBoxCount = Constans.MaxItemNum;
        this.btnManager = Singleton<EscapeGameData.EscapeGame>.Instance.BtnManager;
        this.serif = Singleton<EscapeGameData.EscapeGame>.Instance.Serif;

        // Filling each list with MaxItemNum default entries sizes it up front, so the loop below
        // can assign by index.
        this.itemName.AddList(new String[itemBoxCount]);
        this.isItemPush.AddList(new bool[itemBoxCount]);
        this.isItemUpPush.AddList(new bool[itemBoxCount]);

        for(int i =0; i < itemBoxCount; i++)
        {
            // Sprites are found by one-based scene names, OwnItem1 to OwnItemN, and stored at
            // index i, so box number k lives at index k-1.
            this.ownItem.Add(GameObject.Find("OwnItem" + (i + 1)).GetComponent<UISprite>());
            this.ownItemBox.Add(GameObject.Find("OwnItemBox" + (i + 1)).GetComponent<UISprite>());

            this.itemName[i] = string.Empty;
        }
    }

    /**
		The close2 push.
	 */
    public void BtnClose2Push(string _itemUpName)
    {
        // Finds the first slot whose name equals the given one and resets that box to unselected;
        // a name that no slot holds changes nothing.
        int itemBoxNo = -1;
        for (int i = 0; i < this.ItemName.Count; i++) {
            if (this.ItemName[i] == _itemUpName) {
                itemBoxNo = i;
                break;
            }
        }
        if (itemBoxNo < 0) return;
        this.ownItemBox [itemBoxNo].spriteName = "UI_itembox_off";
        this.isItemPush [itemBoxNo] = false;
        this.isItemUpPush [itemBoxNo] = false;
    }

    /**
		タップしたアイテムボックスの番号を取得
	 */
    public void OnPushItemBox()
    {
        string name = UIEventTrigger.current.name;
        // The tapped object's name carries the box number, so OwnItemBox3 becomes 3; a name with
        // any other text makes int.Parse throw.
        int itemBoxNo = int.Parse(name.Replace("OwnItemBox", string.Empty));

        this.UseItem(itemBoxNo);
    }

    //タップアイテム使用
    public void UseItem(int _no)
    {
        // A tap on an empty slot, whose item sprite is not rendered, does nothing; _no is
        // one-based.
        if (ownItem[_no - 1].isRenderer())
        {
            if (!isItemPush[_no - 1])
            {
                this.PushFlagOn(_no);
            }
            else
            {//選択後
                this.PushedDecision(_no);
            }
        }
    }

    //プッシュトリガーアクティブ
    void PushFlagOn(int _no)
    {
        // Selecting a different box first clears every slot's flags and box sprites, so only the
        // tapped box ends up selected.
        if (_no != preTapItemBox)
            this.ResetPushFlag();

        this.ownItemBox[_no - 1].spriteName = "UI_itembox_on";
        this.isItemPush[_no - 1] = true;
        this.preTapItemBox = _no;	
        AudioController.Play("アイテム選択,入手_セリフ_アップ画面_タップ,閉じるボタン");
    }

    //タップ情報のリセット
    void ResetPushFlag()
    {
        for (int i = 0; i < isItemPush.Count; i++)
        {
            this.isItemPush[i] = false;
            this.isItemUpPush[i] = false;
            this.ownItemBox[i].spriteName = "UI_itembox_off";
        }
    }

    //プッシュトリガーアクティブ後の処理
    void PushedDecision(int _no)
    {
        // A second tap on the selected box opens its close-up screen and a third tap closes it; a
        // tap on a flagged box that is not the last one tapped restarts selection there.
        if (_no == this.preTapItemBox && !this.isItemUpPush[_no-1])
        {//アイテムアップ処理

            Singleton<EscapeGameData.EscapeGame>.Instance.UpScreen.ShowItemUpScreen(this.ItemName[_no - 1]);

            this.isItemUpPush[_no - 1] = true;
        }
        else if (_no == this.preTapItemBox && this.isItemUpPush[_no-1])
        {//アイテムを戻す処理
            // While the dialogue text is still typing, this tap only finishes the text and the
            // close-up stays open.
            if (!serif.IsCompleteDispText) {
                serif.ShowAllChar();
                return;
            }
            this.ownItemBox[_no-1].spriteName = "UI_itembox_off";
            this.isItemPush[_no - 1] = false;
            this.isItemUpPush[_no - 1] = false;
            Singleton<EscapeGameData.EscapeGame>.Instance.UpScreen.HideItemUp();
            AudioController.Play("アイテム選択,入手_セリフ_アップ画面_タップ,閉じるボタン");
        }
        else
        {
            this.ResetPushFlag();
            this.PushFlagOn(_no);
        }
    }

    /// <summary>
    /// 今の所持アイテムに _name の単語が含まれているか検索
    /// </summary>
    public bool isHaveItem(string _name)
    {
        // This is an exact match on a whole stored name, not a substring search.
        bool result = this.ItemName.Contains(_name);
        return result;
    }

    /// <summary>
    /// 今使用しているアイテム名を取得
    /// </summary>
    public string GetUsingItemName()
    {
        // Returns the name in the first selected slot, or an empty string when no slot is
        // selected.
        for (int i = 0; i < this.isItemPush.Count; i++)
        {
            if (this.isItemPush[i])
            {
                return this.ItemName[i];
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// now_item_nameの画像とアイテム名をchange_nameに変更する。
    /// </summary>
    public void ChangeItemState(string _nowItemName, string _changeName = "")
    {
        for (int i = 0; i < this.isItemPush.Count; i++)
        {
            // Every slot holding _nowItemName is renamed and re-skinned, because the name doubles
            // as the sprite name; an empty _changeName changes nothing.
            if (this.ItemName[i] == _nowItemName && _changeName != string.Empty)
            {
                this.ownItem[i].spriteName = _changeName;
                this.ItemName[i] = _changeName;
                MyExtention.FitItemBox(this.ownItem[i], 70);
            }
        }
    }

    /// <summary>
    /// アイテム使用確認処理
    /// </summary>
    /// <returns>指定したアイテムを使用していればtrue | アイテムを使用していなければはfalse</returns>
    /// <param name="_name">調べたいアイテム</param>
    /// <param name="_nowDisable">アイテムを使用した証にOFFに切り替えれたい場合はtrue</param>
    public bool UseItemCheck(string _name = "", bool _nowDisable = false)
    {
        // An empty name never matches, so free slots can't be reported as in use.
        if(_name == string.Empty) return false;

        for (int i = 0; i < isItemPush.Count; i++)
        {
            // Succeeds only when a selected slot holds exactly _name; the name is then recorded in
            // usedItemName and, with _nowDisable, the item is removed from the bar.
            if (isItemPush[i] && ItemName[i] == _name)
            {
                this.UsedItemNameChecker(_name);
                if (_nowDisable) this.UseItemViewDisable(_name);
                return true;
            }
        }
        return false;
    }

    private void UsedItemNameChecker(string _name){ this.usedItemName = _name; }
    /// <summary>
    /// Last name confirmed by UseItemCheck; it keeps that value after the item is removed.
    /// </summary>
    public string usedItemName { get; private set; }

    /// <summary>
    /// Item思考用のパネルを表示した時にアイテムボックスやアイテム画像をグレーにする
    /// </summary>
    public void EnableItemBoxProtect()
    {
        for (int i = 0; i < ownItem.Count; i++)
        {
            // The collider is turned off as well as the tint, so greyed boxes can't be tapped
            // until DisableItemBoxProtect restores them.
            ownItemBox[i].InVailCollider();
            ownItem[i].Gray();
            ownItemBox[i].Gray();
        }
    }

    /// <summary>
    /// Item思考用のパネルを消した時にアイテムボックスやアイテム画像をもとに戻す
    /// </summary>
    public void DisableItemBoxProtect()
    {
        for (int i = 0; i < ownItem.Count; i++)
        {
            ownItemBox[i].VailCollider();
            ownItem[i].White();
            ownItemBox[i].White();
        }
    }

    /// <summary>
    /// アイテム使用端末
    /// </summary>
    public void UseItemViewDisable(string UseItemName)
    {
        bool bFirst = false;
        for (var i = 0; i < ownItem.Count; i++)
        {
            // Every slot with this name is cleared and unselected, not only the first one.
            if (UseItemName == ItemName[i])
            {//所持アイテムから使用アイテムを名前で検索
                ItemName[i] = string.Empty;
                ownItem[i].Hide();
                ownItemBox[i].spriteName = "UI_itembox_off";
                isItemPush[i] = false;
                isItemUpPush[i] = false;
            }
            // itemEmpty becomes the first slot whose sprite is hidden, checked after that slot was
            // cleared; if every slot stays shown, itemEmpty keeps its old value.
            if (!ownItem[i].isRenderer() && !bFirst){
                 bFirst = true;
                 itemEmpty = i;
            }
        }
    }

    /// <summary>
    /// アイテムボトルの最大数チェック
    /// </summary>
    /// <returns>ボトルが最大数まで使われている場合はtrue | ボトル内に空室がある場合はfalse</returns>
    public bool isMaxItemStrage()
    {
        // Counts the non-empty names and returns true when all slots are filled; before Start the
        // list is empty, so 0 equals 0 and the result is true.
        int cnt = 0;
        for (int i = 0; i < ItemName.Count; i++)
        {
            if (ItemName[i] != string.Empty) cnt++;
        }
        if (cnt == ItemName.Count) return true;
        return false;
    }

    /// <summary>
    /// 見つかったアイテムのときに表示していたBGオブジェクトを覚えておく
    /// </summary>
    public GameObject TapItemBgObject { get; set; }

    /// <summary>
    /// アイテムの3Dオブジェクトを非表示にする
    /// </summary>
    void DisableBgObject()
    {
        // Hides the object that GameManager remembered and drops its reference; the object kept in
        // TapItemBgObject is hidden, but the property still points at it.
        if (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.tapItemBgObject != null)
        {
            Singleton<GameManager>.Instance.tapItemBgObject.SetActive(false);
            Singleton<GameManager>.Instance.tapItemBgObject = null;
        }

        if(!TapItemBgObject.IsNull()){
            TapItemBgObject.SetActive(false);
        }
    }

    /// <summary>
    /// アイテムをゲットした時の格納処理(アイテムボトルにアイテムを収める)
    /// </summary>
    /// <param name="_messageArgment"> Hierarchy上で表示されているアイテム</param>
    /// <param name="_upMode"> On の時はアイテムのアップ画面を表示する。</param>
    public void ItemGet(int _messageArgment, ScreenUp _upMode = ScreenUp.OFF)
    {
        // With no free slot, the pickup is ignored and the scene item stays visible.
        if (!this.ItemName.Contains(string.Empty)) return;
        string spriteName;
        // The scene object Item<n> is read as a tk2d sprite first; any exception there, such as a
        // missing component, falls back to a Unity SpriteRenderer. Either sprite's name becomes
        // the stored item name.
        try {
            tk2dSprite sprite = GameObject.Find("Item" + _messageArgment).GetComponent<tk2dSprite>();
            spriteName = sprite.GetCurrentSpriteDef().name;
            sprite.Hide();
        } catch (Exception) {
            SpriteRenderer sprite = GameObject.Find("Item" + _messageArgment).GetComponent<SpriteRenderer>();
            spriteName = sprite.sprite.name;
            sprite.Hide();
        }

        if (!serif.IsCompleteDispText) {
            serif.ShowAllChar();
        }

        this.InToItemBox(spriteName, _upMode);
    }

    /// <summary>
    /// Overload for items given as a Sprite; unlike the other overload, it opens the close-up by
    /// default and notifies itemGetEvent subscribers with the name first.
    /// </summary>
    public void ItemGet(Sprite _sprite, ScreenUp _upMode = ScreenUp.On)
    {
        string spriteName = _sprite.name;

        if(itemGetEvent.NotNull()) itemGetEvent(spriteName);

        if (!serif.IsCompleteDispText) {
            serif.ShowAllChar();
        }

        this.InToItemBox(spriteName, _upMode);
    }

    private void InToItemBox(string _itemSpriteName, ScreenUp _upMode = ScreenUp.On)
    {
        // The fast path uses itemEmpty when that slot's sprite is hidden; otherwise the names are
        // searched for the first empty slot. The two paths fit the sprite to 65 and 70
        // respectively, and an itemEmpty at or past the slot count stores nothing.
        if (itemEmpty < ownItem.Count && !this.ownItem[itemEmpty].isRenderer())
        {//itemEmptyに格納できるスペースがある場合
            this.ItemName[itemEmpty] = _itemSpriteName;
            this.ownItem[itemEmpty].spriteName = ItemName[itemEmpty];
            this.ownItem[itemEmpty].Show();
            ownItem[itemEmpty].FitItemBox(65);
            this.ownItemBox[itemEmpty].spriteName = "UI_itembox_off";
            this.DisableBgObject();
            if (_upMode == ScreenUp.On)
            {
                Singleton<EscapeGameData.EscapeGame>.Instance.UpScreen.ShowItemUpScreen(_itemSpriteName);
            }
        }
        else if(itemEmpty < this.ownItem.Count)
        {
            bool isFull = true;
            //空いてるボトル検索
            for (var i = 0; i < this.ItemName.Count; i++)
            {
                if (ItemName[i] == string.Empty)
                {
                    itemEmpty = i;
                    isFull = false;
                    break; 
                }
            }
            // No empty name means the bar is full; returning here also skips the itemEmpty recount
            // below.
            if(isFull)
                return;

            this.ItemName[itemEmpty] = _itemSpriteName;
            this.ownItem[itemEmpty].Show();
            this.ownItem[itemEmpty].spriteName = ItemName[itemEmpty];
            ownItem[itemEmpty].FitItemBox(70);
            this.ownItemBox[itemEmpty].spriteName = "UI_itembox_off";
            this.DisableBgObject();
            if (_upMode == ScreenUp.On) Singleton<EscapeGameData.EscapeGame>.Instance.UpScreen.ShowItemUpScreen(_itemSpriteName);
        }
        // itemEmpty is reset to the count of shown slots: with slots 0 and 1 shown and slot 2
        // hidden it becomes 2, which is the next free slot when items fill from the front.
        itemEmpty = 0;
        for (int i = 0; i < ownItem.Count; i++) {
            if (ownItem[i].isRenderer()) {
                itemEmpty ++;
            }
        }
    }

    public bool IsChooseAnyItemBox(){
        // True while any slot is selected by a first tap.
        return isItemPush.Contains(true);
    }

    /// <summary>
    /// Signature of handlers for itemGetEvent, which are called with the picked item's sprite name.
    /// </summary>
    public delegate void ItemGetEvent(string itemName);
    public enum ScreenUp
    {
        OFF,
        On,
    }
}

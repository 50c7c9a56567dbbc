/*
 * Swaps memo 1 for memo 2 when the memo is clicked and shows memo 2 in the up screen. It then
 * sends "GetHint" to the current GameManager; the stage 2 manager answers that by turning the
 * accelerometer on.
 */
using UnityEngine;
using EscapeGameData;



//このスクリプトは
//メモがクリックした時の、
//メモのアイテムを書き換えます。
public class Haibara2Memo : MonoBehaviour {

    ItemManager itemManager;
    UpScreen upScreen;

    void Start()
    {
        itemManager = EscapeGame.Instance.ItemManager;
        upScreen = EscapeGame.Instance.UpScreen;
    }
	
    //メモのアイテムを書き換える
    public void ChangeitemState()
    {//メモ１をメモ２に書き換える
        itemManager.ChangeItemState("h_st2_memo_1", "h_st2_memo_2");

        //アップ画像にメモ２を表示させる
        upScreen.HideAllUpScreen();
        upScreen.ShowItemUpScreen("h_st2_memo_2");
        //ヒントを得たフラグ
        EscapeGame.Instance.GameManager.ReceiveEventResult("GetHint", true);
    }
}

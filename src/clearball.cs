/*
 * Places a clear ball in a wall slot of the up view when the player holds m_st4_ball. It tells the
 * current game manager which slot was used and takes the ball away again when the up view closes.
 */
using UnityEngine;
using EscapeGameData;

public class ClearBall : MonoBehaviour {
    
    Mituhiko4 test;
    ItemManager itemManager;
    UpScreen upScreen;

    [SerializeField]
    UI2DSprite whiteCircle;

    [SerializeField]
    TapSerifPoint2D clearBall;

    string myName;
    void Start() {
        itemManager = EscapeGame.Instance.ItemManager;
        upScreen = EscapeGame.Instance.UpScreen;
        myName = transform.name;
    }

    public void SetClearBall() {
        // The ball is already placed. Returning here also keeps RemoveClearBall from being
        // subscribed twice.
        if (clearBall.ActiveSelf()) {
            return;
        }
        //使用可能なアイテムを扱う場合、enumを使って片隅に入れて置いたほうが認識しやすい             
        if (!itemManager.UseItemCheck("m_st4_ball", false)) {//使用可能なアイテムでないならreturn
            return;
        }

        clearBall.SetActive(true);
        //名前を送る
        SendName();
        //UPが閉じられたら元に戻す
        upScreen.onUpClose += RemoveClearBall;
    }

    void RemoveClearBall() {
        clearBall.SetActive(false);
        upScreen.onUpClose -= RemoveClearBall;
    }

    void SendName() {
        //"Upm_st4_wall_ball_"を取る
        string name = myName.Replace("Upm_st4_wall_ball_", string.Empty);

        EscapeGame.Instance.GameManager.ReceiveName("BallName", name);
    }




}

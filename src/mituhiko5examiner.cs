/*
 * Counts device shakes through PlayerAction's per-update delegate, but only while an up view is
 * open and no menu is. After 20 counted shakes it unhooks itself, swaps the examiner sprite and
 * reports a true ten-key answer to the current game manager.
 */
using UnityEngine;
using EscapeGameData;

public class Mituhiko5Examiner : MonoBehaviour {

    GameManager gameManager;
    PlayerAction playerAction;

    [SerializeField]
    UI2DSprite examiner;
    [SerializeField]
    Sprite aftersprite;

    

    bool resetFlag;//検出エリアから揺れをとる用
    int shakeCount;

    void Start() {
        gameManager = EscapeGame.Instance.GameManager;
        playerAction = EscapeGame.Instance.PlayerAction;
        playerAction.updateDelegate += GetAccel;

    }

    void GetAccel() {
        bool couldNotAccel = !EscapeGame.IsUpNow || EscapeGame.IsMenuNow;//UPが開いていないかメニューが開いていればreturn
        if (couldNotAccel) {
            return;
        }
        Vector3 accel = Input.acceleration;
        UseAccel(accel);
    }

    //渡されたベクトルで使う処理
    void UseAccel(Vector3 _accel) {

        // A reading arms the counter only near rest, and counts only beyond 0.8 on x or y. The two
        // ranges never overlap, so each count needs a rest reading first. For example, (0,0) arms,
        // (0.9,0) counts and disarms, and a second (0.9,0) is ignored.
        bool isZero = _accel.x >= -0.2f && _accel.x <= 0.2f && _accel.y <= 0.2f;
        bool isRegion = _accel.x >= 0.8f || _accel.y >= 0.8f || _accel.x <= -0.8f;
        if (isZero) {
            resetFlag = true;
        }


        Counter(isRegion);
    }

    void Counter(bool _isRegion) {
        if (!resetFlag)
            return;

        if (_isRegion) {
            shakeCount++;
            resetFlag = false;
            JudgeCounter();
        }
    }

    void JudgeCounter() {
        if (shakeCount >= 20) {
            playerAction.updateDelegate -= GetAccel;
            ChangeSpriteExaminer();
            SendChangeSpriteEvent();
        }
    }
    void ChangeSpriteExaminer() {
        examiner.sprite2D = aftersprite;
    }

    void SendChangeSpriteEvent() {
        gameManager.GetAnswerWithTenkey(true);
    }
}

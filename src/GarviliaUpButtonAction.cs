/*
 * Up-screen blue button. PushButton swaps in the pressed sprite, records the press and sends
 * PushUpBlueBtn to the registered game manager, which Garvilia5 handles.
 */
using UnityEngine;

public class GarviliaUpButtonAction : MonoBehaviour {

    /// <summary> ボタンスプライト </summary>
    UI2DSprite button;

    /// <summary> 押したときのスプライト </summary>
    [SerializeField]
    private Sprite sprite;

    /// <summary> ボタンを押したか？ </summary>
    public bool IsPushButton { get { return isPushButton; } }

    /// <summary> ボタンを押したかどうか？ </summary>
    private bool isPushButton;

    void Start() {
        // The renderer is fetched in Start, so calling PushButton before Start would dereference a
        // null field.
        button = GetComponent<UI2DSprite>();
        
    }

    public void PushButton() {
        button.sprite2D = sprite;
        isPushButton = true;
        SendAction();
    }

    private void SendAction() {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.ReceiveEventResult( "PushUpBlueBtn", true );
    }
}

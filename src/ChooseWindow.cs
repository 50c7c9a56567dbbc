/*
 * Runs a three-choice answer window. On Start it registers itself with the EscapeGame instance and
 * hides. ActiveOn and ActiveOff toggle it, and SendChooseInfo, used as a button listener, sends
 * the chosen label's text to the GameManager and hides the window again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseWindow : MonoBehaviour
{
    // 3つの選択肢ボタン
    [SerializeField]
    private List<UISprite> btn = new List<UISprite>();

    // 3つのラベル
    [SerializeField]
    private List<UILabel> label = new List<UILabel>();

    public List<UISprite> Btn
    {
        get
        {
            return btn;
        }

        set
        {
            btn = value;
        }
    }

    public List<UILabel> Label
    {
        get
        {
            return label;
        }

        set
        {
            label = value;
        }
    }

    
    private void Start()
    {
        // Registration happens before hiding, so the game can reach this window while it is
        // inactive.
        Singleton<EscapeGameData.EscapeGame>.Instance.ChooseWindow = this;
        // 非表示にする用
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 表示
    /// </summary>
    public void ActiveOn()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public void ActiveOff()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// リスナーで渡すメソッド
    /// </summary>
    public void SendChooseInfo()
    {
        // 番号を取得
        string changeStr = UIEventTrigger.current.name.Replace("ChooseAnswer", string.Empty);
        // パースして値にいれ
        int number = int.Parse(changeStr);

        // 名前を取る
        var text = label[number].text;

        // GameManagerに送り
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.ReceiveName("Choosing", text);
        // The window closes only after ReceiveName returns; the label index came from the pressed
        // object's name, so ChooseAnswer2 gives label[2], and a name without a trailing integer
        // makes int.Parse throw before this point.
        ActiveOff();
    }
}

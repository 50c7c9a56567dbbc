/*
 * Wraps an NGUI UILabel with text, width and alpha properties, and tracks whether its animation
 * has finished.
 */
using UnityEngine;

public class NumberTextScript : BaseObject {

    [SerializeField]
    UILabel label;
    
    //--------------------------------------

    /// <summary>表示してるテキスト</summary>
    public string Text { get { return label.text; } set { label.text = value; } }

    /// <summary>テキストの横幅</summary>
    public int   Width { get { return label.width; } }
    
    /// <summary>α</summary>
    public float Alpha {
        set { label.alpha = value; }
        get { return label.alpha; }
    }

    /// <summary>アニメーションが終了したらTrue</summary>
    public bool IsFinish { get; private set; }

    void OnEnable() {
        // Each activation clears the finished flag and restores full opacity, so a reused label
        // starts out visible and unfinished.
        IsFinish = false;
        Alpha = 1;
    }

    //-----------------------------------------------

    void OnAnimationFinish() {
        IsFinish = true;
    }
}

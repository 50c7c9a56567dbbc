using EscapeGameData;
using UnityEngine;

/// <summary>
/// ステージ３　歩美シーン
/// </summary>
public class Ayumi3Button : MonoBehaviour
{
    //ボタンの色
    [SerializeField]
    private string ボタンの色;

    /// <summary>
    /// ボタンを押す
    /// </summary>
    private void OnMouseDown()
    {
        Debug.Log(" ボタンの色は　？？？？？？？？？？？？？？？？？？？？？？？？　"+ボタンの色);
    }
}

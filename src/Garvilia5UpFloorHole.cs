using UnityEngine;

public class Garvilia5UpFloorHole : MonoBehaviour {
    /// <summary> 水槽上のフロアにある穴 </summary>
    UI2DSprite floorHole;

    /// <summary> フロアの床板が外れているスプライト </summary>
    [SerializeField]
    UI2DSprite cover;

    /// <summary> カバーを外せましたか？ </summary>
    public bool IsRemoveCover { get; set; }


    void Start() {
        floorHole = GetComponent<UI2DSprite>();
    }

    /// <summary> 床のカバーを取る </summary>
    public void RemoveCover() {
        cover.Hide();
    }
}

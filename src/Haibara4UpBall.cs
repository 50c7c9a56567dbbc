/*
 * Flips the ball's label on each tap, showing 裏 on the first tap, 表 on the next, and so on.
 * IsShowBackSide remembers which side is shown.
 */
using UnityEngine;


public class Haibara4UpBall : MonoBehaviour
{
    [SerializeField] UILabel ラベル;

    bool IsShowBackSide { get; set; }

    public void OnTapBall()
    {
        ChageViewPoint();
    }
    void ChageViewPoint()
    {
        string viewPoint = string.Empty;

        if(IsShowBackSide == false)
        { 
            viewPoint = "裏";
            IsShowBackSide = true;
        }
        else if (IsShowBackSide == true)
        {
            viewPoint = "表";
            IsShowBackSide = false;
        }

        ラベル.text = viewPoint;
    }
}

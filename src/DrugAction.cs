/*
 * Lets the player drag this object with the mouse. OnMouseDown stores the object's screen depth
 * and the offset between the object and the world point under the cursor. OnMouseDrag reuses both
 * to turn each new cursor position into a position, optionally clamped per axis between mixPos and
 * maxPos. Nothing moves when the mode is 不許可.
 */
using UnityEngine;

public class DrugAction : MonoBehaviour
{
    /// <summary>
    /// 指に合わせて動かす用
    /// </summary>
    private Vector3 screenPoint;
    private Vector3 offset;

    // ドラッグする動き
    public enum DragClamp
    {
        なし,
        x軸,
        y軸,
        x_y軸,

        /// <summary>
        /// ドラックを動かせない
        /// </summary>
        不許可
    }

    [SerializeField]
    private DragClamp dragClamp;

    public DragClamp DrugClamp
    {
        get
        {
            return dragClamp;
        }

        set
        {
            dragClamp = value;
        }
    }

    [SerializeField]
    private Vector3 mixPos;

    [SerializeField]
    private Vector3 maxPos;

    /// <summary>
    /// マウスを押したとき
    /// </summary>
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(this.transform.localPosition);
        float mouseX = Input.mousePosition.x;
        float mouseY = Input.mousePosition.y;
        // Keeping this offset stops the object from jumping so that its origin sits under the
        // cursor; the pressed point keeps its place relative to the object.
        offset = this.transform.localPosition - Camera.main.ScreenToWorldPoint(new Vector3(mouseX, mouseY, screenPoint.z));
    }

    /// <summary>
    /// マウスをドラックしたとき
    /// </summary>
    void OnMouseDrag()
    {
        if (dragClamp == DragClamp.不許可)
        {
            return;
        }

        float mouseX = Input.mousePosition.x;
        float mouseY = Input.mousePosition.y;
        Vector3 pos = Vector3.zero;
        Debug.Log(mouseX.ToString() + " - " + mouseY.ToString());

        // The depth taken at the press is reused, so the cursor maps onto the same plane for the
        // whole drag.
        Vector3 currentScreenPoint = new Vector3(mouseX, mouseY, screenPoint.z);
        Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;

        if (dragClamp == DragClamp.なし)
        {
            pos = new Vector3(currentPosition.x, currentPosition.y, currentPosition.z);
        }

        if (dragClamp == DragClamp.x軸)
        {
            // For example, with mixPos.x at -2 and maxPos.x at 2, a cursor-derived x of 3.5
            // becomes 2, while y and z follow freely.
            float x = Mathf.Clamp(currentPosition.x, mixPos.x, maxPos.x);
            pos = new Vector3(x, currentPosition.y, currentPosition.z);

        }
        else if (dragClamp == DragClamp.y軸)
        {
            float y = Mathf.Clamp(currentPosition.y, mixPos.y, maxPos.y);
            pos = new Vector3(currentPosition.x, y, currentPosition.z);
        }
        else if (dragClamp == DragClamp.x_y軸)
        {
            float x = Mathf.Clamp(currentPosition.x, mixPos.x, maxPos.x);
            float y = Mathf.Clamp(currentPosition.y, mixPos.y, maxPos.y);
            pos = new Vector3(x, y, currentPosition.z);
        }
        // Every allowed mode sets pos before this line, because 不許可 has already returned.
        transform.localPosition = pos;
    }
   
}

/*
 * Turns raw input into game calls each frame. A mouse press is ray-cast against 3D colliders from
 * the main camera and point-tested against 2D colliders at the UI camera, and any hits go to
 * GameManager. Touches raise begin and end events per finger. Swipe and accelerometer data go to
 * GameManager only while their inspector switches are on, and updateDelegate lets other code run
 * its own per-frame logic from here.
 */
using UnityEngine;

/// <summary>
/// player action.
/// </summary>
public class PlayerAction : MonoBehaviour
{
    //すべてのゲームメゾットを実行する場所
    public System.Action updateDelegate;

    [SerializeField]
    private tk2dCamera tk2dCamera;
    [SerializeField]
    private tk2dCamera bgCamera;
    [SerializeField]
    private UICamera uiCamera;
    [SerializeField]
    private isUseSwipe スワイプを使うか;
    [SerializeField]
    private isUseAccelerate 加速度を取得するか;

    public delegate void OnTouchBigin(Touch touch);
    public event OnTouchBigin onTouchBigin;//Input.Getタッチ
    public delegate void OnTouchDelegate(Transform hit);
    public OnTouchDelegate onTouchDelegate;//レイのあたり判定を取る
    public delegate void OnTouchEnd(Touch touch);
    public event OnTouchEnd onTouchEnd;//Input.Getタッチ

    /// <summary> The event on bigin. </summary>
    public event System.Action onBigin;
    /// <summary> The event on end. </summary>
    public event System.Action onEnd;
    public enum isUseSwipe{使用する,使用しない}
    public enum isUseAccelerate{取得する,取得しない}
    public static bool IsTouching { get; private set; }

    private GameManager GameManager{ get; set; }

    public tk2dCamera Tk2dCamera{ get { return tk2dCamera; } }
    public tk2dCamera BgCamera{ get { return bgCamera; } }
    public UICamera UICamera{ get { return uiCamera; } }

    public isUseSwipe p_スワイプを使うか{ get { return スワイプを使うか; } set { スワイプを使うか = value; } }
    public isUseAccelerate p_加速度は必要か{ get { return 加速度を取得するか; } set { 加速度を取得するか = value; } }

    void OnEnable()
    {
        // Registers itself and caches GameManager when enabled, so both singletons must exist by
        // then.
        Singleton<EscapeGameData.EscapeGame>.Instance.PlayerAction = this;
        this.GameManager = Singleton<GameManager>.Instance;
    }

    /// <summary>
    /// デフォルトのアップデートメゾット
    /// </summary>
    void Update()
    {
        // Caller-supplied per-frame logic runs first, before this frame's input is handled.
        if(this.updateDelegate != null) updateDelegate();
        if (Input.GetMouseButtonDown(0))
        {
            // One mouse press is checked against both 3D and 2D colliders, so a single click may
            // reach both CommonTouchAction and CommonTouchAction2D.
            this.Get3DTounchInfo();
            this.Get2DTouchInfo();
        }
        if(Input.touchCount > 0){
            this.ForeachTouches();
            this.GetSwipeInfo();
        }
        this.SendAccelerateInfo();
    }

    /// <summary>
    /// Returns the nearest 3D hit along the ray through the touch point, or null when the ray hits
    /// nothing.
    /// </summary>
    public static Transform GetRayHitResult(Touch _touch)
    {
        Ray ray = Camera.main.ScreenPointToRay (_touch.position);
        RaycastHit hit;

        bool isHit = Physics.Raycast(ray, out hit, Mathf.Infinity);
        if (isHit) {
            return hit.transform;
        }
        return null;
    }

    private int fingerID{ get; set; }

    void ForeachTouches()
    {
        foreach(Touch touch in Input.touches)
        {
            // Holds the id of the last touch handled in this frame.
            this.fingerID = touch.fingerId;
            switch(touch.phase)
            {
                case TouchPhase.Began:
                    if(this.onBigin != null) this.onBigin();
                    if(this.onTouchBigin != null) this.onTouchBigin(touch);
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Moved:
                    break;
                case TouchPhase.Ended:
                    if(this.onEnd != null) this.onEnd();
                    if(this.onTouchEnd != null) this.onTouchEnd(touch);
                    break;
            }
        }
    }

    void Get3DTounchInfo()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        bool isHit = Physics.Raycast(ray, out hit, Mathf.Infinity);
        if (isHit) {
            var hitInfo = hit.transform;
            Debug.Log("3D Hit Name =======" + hitInfo);
            if (this.GameManager != null) {
                this.GameManager.CommonTouchAction(hitInfo);
            }
        }
    }

    void Get2DTouchInfo()
    {
        // Without a UI camera, the 2D test is skipped.
        if (uiCamera == null) {
            return;
        }
        Vector3 point = uiCamera.cachedCamera.ScreenToWorldPoint(Input.mousePosition);
        // OverlapPoint returns one collider at the point, or null, which the check below treats as
        // false.
        var hitInfo = Physics2D.OverlapPoint(point);
        if (hitInfo) {
            var hitCollider = hitInfo.transform;
            Debug.Log("2D Hit Name =======" + hitCollider);
            if (this.GameManager != null) {
                this.GameManager.CommonTouchAction2D(hitCollider);
            }
        }
    }

    void GetSwipeInfo()
    {
        if(スワイプを使うか != isUseSwipe.使用する) return;

        // The ray is cast from Input.mousePosition rather than from a touch's position, and this
        // runs only while touches are present.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        bool isHit = Physics.Raycast(ray, out hit, Mathf.Infinity);
        if(isHit)
        {
            var hitInfo = hit.transform;
            SendSwipeInfo(hitInfo);
        }
    }

    void SendSwipeInfo(Transform _hit)
    {
        this.GameManager.GetTouchInfo(_hit);
    }

    void SendAccelerateInfo()
    {
        // While enabled, the accelerometer is read every frame, not only during touches.
        if(加速度を取得するか != isUseAccelerate.取得する) return;

        this.GameManager.GetAccelerateInfo();
    }

    /// <summary>
    /// These switches set the same fields as the inspector settings and the p_ properties.
    /// </summary>
    public void SwipeOn(){ 
        スワイプを使うか = isUseSwipe.使用する; 
        Debug.Log("now swipe switch ========= on");
    }

    public void SwipeOFF(){ 
        スワイプを使うか = isUseSwipe.使用しない; 
        Debug.Log("now swipe switch ========= off");
    }

    public void AccelOn(){ 
        加速度を取得するか = isUseAccelerate.取得する;
        Debug.Log("now accel switch ========= on");
    }

    public void AccelOFF(){ 
        加速度を取得するか = isUseAccelerate.取得しない;
        Debug.Log("now accel switch ========= off");        
    }



}//class_end

/*
 * Provides screen effects for the current game. In Awake it registers itself as the EscapeGame
 * instance's Effet. In Start it finds the Blur on the player's tk2d camera and the Animation
 * components on the UI camera and the room. BlurSwitch toggles the blur, and the shake methods
 * play those animations.
 */
using UnityEngine;
using EscapeGameData;
using UnityStandardAssets.ImageEffects;

public class Effect : MonoBehaviour
{
    // UIカメラ用のシェイク   
    private Animation shakeUICameraAnime;
    
    // 画面用のシェイク  
    private Animation shakeRoomAnime;

    public Blur Blur
    {
        get;
        private set;
    }

    private void Awake()
    {
        if (!Singleton<EscapeGame>.Instance.IsNull())
        {
            Singleton<EscapeGame>.Instance.Effet = this;
        }
    }


    private void Start()
    {
        GetEffectClass();
        Init();
    }

    private void Init()
    {
        // Each Animation is looked up only when its owner exists, so a missing owner leaves that
        // shake field null.
        if (Singleton<EscapeGame>.Instance.PlayerAction != null)
        {
            shakeUICameraAnime = Singleton<EscapeGame>.Instance.PlayerAction.UICamera.GetComponent<Animation>();
        }

        if (Singleton<EscapeGame>.Instance.Room != null)
        {
            shakeRoomAnime = Singleton<EscapeGame>.Instance.Room.GetComponent<Animation>();
        }
    }

    private void GetEffectClass()
    {
        if (Singleton<EscapeGame>.Instance == null)
        {
            return;
        }

        Blur = Singleton<EscapeGame>.Instance.PlayerAction.Tk2dCamera.GetComponent<Blur>();
        
    }

    public void BlurSwitch(bool _value)
    {
        // A missing Blur makes the switch do nothing.
        if (Blur != null)
        {
            Blur.enabled = _value;
        }
    }

    /// <summary>
    /// UIカメラシェイク
    /// </summary>
    public void ShakeUICamera()
    {
        shakeUICameraAnime.Play();
    }

    /// <summary>
    /// 画面シェイク
    /// </summary>
    public void ShakeRoom()
    {
        shakeRoomAnime.Play();
    }
}

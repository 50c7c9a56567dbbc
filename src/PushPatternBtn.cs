/*
 * Turns a press on a 2D button into a number for its PatternTenkey, then plays a press effect.
 * SendPattern is the entry point. It optionally plays 音名, then parses the digits left in the
 * GameObject name after removing 除去したい文字列 and passes them to pearent.ReceivePattern. With 切る it
 * also switches its own collider off. The effect either swaps to the pressed sprite and back after
 * エフェクト効果時間 seconds, keeps the pressed sprite (画像切替維持), or tints the sprite gray and restores it
 * to white. ResetBtnSprite undoes both the kept sprite and the collider change.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class PushPatternBtn : MonoBehaviour
{
	[SerializeField] PatternTenkey pearent;
	[SerializeField] string 除去したい文字列;
	[SerializeField] ReturnType type;
	[SerializeField] HowColliderOnPushBtn ボタンを押した時コライダーを;
	[SerializeField] public WitchPushEffet witchEffet;
	[SerializeField] float エフェクト効果時間;
	[SerializeField] Sprite 元の画像, 押した時に表示する画像;
	[SerializeField]
	[Space(5)]
	EscapeGameData.IsPlaySound ボタンの音を;
	[SerializeField]
	string 音名;

	UI2DSprite thisSprite;

	public enum HowColliderOnPushBtn
	{
		切らない, 切る
	}

	enum ReturnType
	{
		数値_int, 名前
	}

	public enum WitchPushEffet
	{
		行わない, 画像切替, 明暗, 画像切替維持
	}
	
	void Awake()
	{
		thisSprite = GetComponent<UI2DSprite>();
	}
	
	public void SendPattern()
	{
		if (ボタンの音を == EscapeGameData.IsPlaySound.ある) AudioController.Play(音名);
		if (type == ReturnType.数値_int)
		{
			SendInt();
		}
		else if (type == ReturnType.名前)
		{
			SendString();
		}
		PushEffet();
	}
	
	void SendInt()
	{
		var _name = transform.name;
		// For example, a name "Btn3" with 除去したい文字列 "Btn" parses to 3. Any non-digit text left over
		// makes int.Parse throw, so the object name must reduce to a number.
		int _returnNo = int.Parse(_name.Replace(除去したい文字列, string.Empty));
		pearent.ReceivePattern(_returnNo);
		if(ボタンを押した時コライダーを == HowColliderOnPushBtn.切る){
			this.ColliderOff();
		}
	}
	
	void SendString()
	{
		//典型メソッドは無し
	}

	#region Effets

	void PushEffet()
	{
		if (witchEffet == WitchPushEffet.行わない)
		{
			return;
			
		}
		if (witchEffet == WitchPushEffet.画像切替 || witchEffet == WitchPushEffet.画像切替維持)
		{
            On_OffSpriteEffect();
		}
		else if (witchEffet == WitchPushEffet.明暗)
		{
			LightDown();
		}
	}
	
	void On_OffSpriteEffect()
	{
		if (witchEffet == WitchPushEffet.行わない)
		{
			return;
		}
		ShowPushStateSprite();
	}
	
	void ShowPushStateSprite()
	{
		if (witchEffet == WitchPushEffet.行わない)
		{
			return;
		}
		thisSprite.sprite2D = 押した時に表示する画像;
		if(witchEffet == WitchPushEffet.画像切替維持){
			return;
		}
		// Invoke finds HidePushStateSprite by its name string, so renaming that method stops the
		// revert without a compile error.
		Invoke("HidePushStateSprite", エフェクト効果時間);
	}
    
	public void HidePushStateSprite()
	{
		if (witchEffet ==	WitchPushEffet.行わない)
		{
			return;
		}
		thisSprite.sprite2D = 元の画像;
	}

	/// <summary>
	/// The collider is switched back on only when this button is set to 切る, the same condition
	/// under which SendInt switched it off.
	/// </summary>
	public void ResetBtnSprite(){
		thisSprite.sprite2D = 元の画像;
        if(ボタンを押した時コライダーを == HowColliderOnPushBtn.切る){
            this.ColliderOn();
        }
    }
	
	void LightDown()
	{
		thisSprite.color = Color.gray;
		Invoke("LightUp", エフェクト効果時間);
	}
	
	void LightUp()
	{
        thisSprite.White();
    }

	#endregion Effets
}

/*
 * Handles a 3D push button. A mouse release over its BoxCollider plays an optional sound, then the
 * digits left in the object name after removing 除去したい文字列 are parsed and sent to
 * PatternTenkey3D.ReceivePattern. The SpriteRenderer then either swaps to the pressed sprite for
 * エフェクト効果時間 seconds or is grayed and restored to white, both through Invoke. It has no kept-sprite
 * mode and never touches its collider.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PushPatternBtn3D : MonoBehaviour
{
	[SerializeField]
	PatternTenkey3D pearent;
	[SerializeField]
	string 除去したい文字列;
	[SerializeField]
	ReturnType type;
	[SerializeField] 
	WitchPushEffet witchEffet;
	[SerializeField]
	float エフェクト効果時間;
	[SerializeField]
	Sprite 元の画像, 押した時に表示する画像;
	[SerializeField]
	EscapeGameData.IsPlaySound ボタンをおした時の音を;
	[SerializeField]
	string 音名;

	SpriteRenderer thisSprite;
	
	enum ReturnType
	{
		数値_int, 名前
	}
	
	enum WitchPushEffet
	{
		行わない, 画像切替, 明暗
	}

	// Use this for initialization
	void Start()
	{
		// The renderer is fetched only here, so any effect needs Start to have run before
		// SendPattern is called.
		thisSprite = GetComponent<SpriteRenderer>();
	}
	
	void OnMouseUp()
	{
		PlaySE();
		SendPattern();
	}

	void PlaySE()
	{
		if(ボタンをおした時の音を == EscapeGameData.IsPlaySound.ある)
		{
			AudioController.Play(音名);
		}
	}
	
	public void SendPattern()
	{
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
		int _returnNo = int.Parse(_name.Replace(除去したい文字列, string.Empty));
		pearent.ReceivePattern(_returnNo);
	}
	
	void SendString()
	{
		//典型メソッドは無し
	}
	
	#region witchEffet
	
	void PushEffet()
	{
		if (witchEffet == WitchPushEffet.行わない)
		{
			return;
			
		}
		if (witchEffet == WitchPushEffet.画像切替)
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
		ShowPushStateSprite();
	}
	
	void ShowPushStateSprite()
	{
		thisSprite.sprite = 押した時に表示する画像;
		Invoke("HidePushStateSprite", エフェクト効果時間);
	}
	
	void HidePushStateSprite()
	{
		thisSprite.sprite = 元の画像;
	}
	
	void LightDown()
	{
		thisSprite.Gray();
		Invoke("LightUp", エフェクト効果時間);
	}
	
	void LightUp()
	{
        thisSprite.White();
	}
	
	#endregion witchEffet
}

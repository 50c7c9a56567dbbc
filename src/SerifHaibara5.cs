/*
 * Dialogue for stage Haibara5. It shows the stage-start conversation 0.2 seconds after Start
 * unless that setting is off, and it offers short lines for the water gun and for using it on the
 * drop mark with or without water. The common correct and incorrect lines follow the base
 * behaviour.
 */
using UnityEngine;

public class SerifHaibara5 : SerifSetting 
{
	private Haibara5 Manager { get; set; }

	protected override void Start()
	{
		base.Start();
		Manager = GetComponent<Haibara5>();
		Invoke("SetStartSerif", 0.2f);
	}

	/// <summary> ステージ開始時の会話 </summary>
	private void SetStartSerif(){
		if(最初の会話を表示するか == IsEnableConversation.しない)return;

		//セリフをセッティング
		LoadStageConversationSerif( "ステージ開始イベント" );
			
		//セリフをセット
		SetConversaion(StageConversation,SerifCounter);
	}
	
	
	public override void CallTapPointSerif( string _objectName ) {
		// Only ItemWaterGun has a tap line; any other name is ignored.
		if( _objectName == "ItemWaterGun" ) WaterGunSerif();
	}
	
	//=========================
	
	public void WaterGunSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "水鉄砲アップ" );
	}
	
	public void NotContainWaterSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "雫マークに水鉄砲を水無で使う" );
	}

	public void ClaerCharacterSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "雫マークに水鉄砲水有りで使う" );
	}

    public override void MatchSerif()
    {
        base.MatchSerif();
		LoadSetCommonShortSerif( "灰原正解" );
    }

    public override void UnMatchSerif()
    {
        base.UnMatchSerif();
		LoadSetCommonShortSerif( "灰原不正解" );
    }
}

/*
 * Dialogue for stage Haibara6. It shows the stage-start conversation 0.2 seconds after Start
 * unless that setting is off, maps the ItemInk tap to the paint line, and adds the common correct
 * and incorrect lines after the base behaviour.
 */
using UnityEngine;

public class SerifHaibara6 : SerifSetting 
{
	private Haibara6 Manager { get; set; }
	
	protected override void Start() {
		base.Start();
		Manager = GetComponent<Haibara6>();
		Invoke("SetStartSerif", 0.2f);
	}
	
	private void SetStartSerif() {
		
		if(最初の会話を表示するか == IsEnableConversation.しない)return;
		
		//セリフをセッティング
		LoadStageConversationSerif( "ステージ開始イベント" );
		
		//セリフをセット
		SetConversaion(StageConversation,SerifCounter);
	}
	
	public override void CallTapPointSerif( string _objectName ) {
		if( _objectName == "ItemInk" )  PenkiSerif();
	}
	
	//=========================
	
	public void PenkiSerif() {
		// Calls base.MatchSerif and not this class's override, so only the base behaviour runs
		// before the paint line, without the common correct line.
		base.MatchSerif();
		LoadSetStageShortSerif( "ペンキアップ" );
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

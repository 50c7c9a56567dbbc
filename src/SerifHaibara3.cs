/*
 * Dialogue for stage Haibara3. It shows the stage-start conversation 0.2 seconds after Start
 * unless that setting is off, and it offers short lines for the mixed test tubes and the book. The
 * common correct and incorrect lines follow the base behaviour.
 */
using UnityEngine;

public class SerifHaibara3 : SerifSetting 
{
	private Haibara3 Manager { get; set; }

	protected override void Start()
	{
		base.Start();
		Manager = GetComponent<Haibara3>();
		Invoke("SetStartSerif", 0.2f);
	}
	
	/// <summary>
	/// ステージ開始時の会話
	/// </summary>
	private void SetStartSerif(){
		
		if(最初の会話を表示するか == IsEnableConversation.しない)return;

		//セリフをセッティング
		LoadStageConversationSerif( "ステージ開始イベント" );
			
		//セリフをセット
		SetConversaion(StageConversation,SerifCounter);
	}
	
	/// <summary>
	/// Tapped objects have no lines in this stage.
	/// </summary>
	public override void CallTapPointSerif( string _objectName ) {
		
	}
	
	//=========================
	
	/// <summary> 試験管を混ぜ合わせた後にＢＴＮに触れた時 </summary>
	public void MixLiquidSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "試験管混ぜあわせた後" );
	}

	/// <summary> 本アップ </summary>
	public void BookSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "本アップ" );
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

/*
 * Dialogue for stage Haibara1. 0.2 seconds after Start it loads and shows the stage-start
 * conversation unless that setting is off. The first text-window close then shows the beginner
 * tutorial once. The class also provides short lines for sprinkler and can taps, plus the common
 * correct and incorrect lines after the base behaviour.
 */
using UnityEngine;

public class SerifHaibara1 : SerifSetting {
	private Haibara1 Manager { get; set; }

	protected override void Start()
	{
		base.Start();
		Manager = GetComponent<Haibara1>();
		// The subscription happens in the same Start, before the delayed conversation appears, so
		// the tutorial follows the first window close. If the conversation is disabled, the
		// tutorial waits for whichever window closes first.
		Invoke("SetStartSerif", 0.2f);
		
		//最初の会話を読み終わったら
		Serif.onCloseTextWindow += ShowTutorialWindow;
	}

	/// <summary> チュートリアルを表示 </summary>
	private void ShowTutorialWindow(){
		Singleton<EscapeGameData.EscapeGame>.Instance.Tutorial.LectureToBeginner();
		// The handler removes itself, so the tutorial is shown only once per stage.
		Serif.onCloseTextWindow -= ShowTutorialWindow;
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
	
	public override void CallTapPointSerif( string _objectName ) {

	}
	
	//=========================
	
	public void SprinklerSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "スプリンクラータップ" );
	}
	
	public void KanSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "缶タップ" );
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

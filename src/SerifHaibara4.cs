/*
 * Dialogue for stage Haibara4. It shows the stage-start conversation 0.2 seconds after Start
 * unless that setting is off, and it adds the common correct and incorrect lines after the base
 * behaviour.
 */
using UnityEngine;

public class SerifHaibara4 : SerifSetting 
{
	private Haibara4 Manager { get; set; }

	protected override void Start()
	{
		base.Start();
		Manager = GetComponent<Haibara4>();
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

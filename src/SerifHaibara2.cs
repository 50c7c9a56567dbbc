/*
 * Dialogue for stage Haibara2. 0.2 seconds after Start it shows the stage-start conversation
 * unless that setting is off. Tapped item names are mapped to short lines, and the other public
 * methods give the memo, shelf-driver and door lines to outside callers. The match and mismatch
 * lines are not overridden here.
 */
using UnityEngine;

public class SerifHaibara2 : SerifSetting 
{
	private Haibara2 Manager { get; set; }

	protected override void Start()
	{
		base.Start();
		Manager = GetComponent<Haibara2>();
		Invoke("SetStartSerif", 0.2f);
	}
	
	/// <summary> ステージ開始時の会話 </summary>
	private void SetStartSerif()
	{
		if(最初の会話を表示するか == IsEnableConversation.しない)return;

		//セリフをセッティング
		LoadStageConversationSerif( "ステージ開始イベント" );
			
		//セリフをセット
		SetConversaion(StageConversation,SerifCounter);
	}
	
	public override void CallTapPointSerif( string _objectName ) {
		// Only ItemDriver and ItemMemo2 have lines here; any other name is ignored.
		if( _objectName == "ItemDriver" ) DriverSerif();
		
		else if( _objectName == "ItemMemo2" ) CloseMemoSerif();
	}
	
	
	/// <summary> 棚の上のドライバーをタップ </summary>
	public void OnShelfDriverSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "棚の上のドライバーアップ" );
	}
	
	/// <summary> 開いた状態のメモをタップ </summary>
	public void OpenMemoSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "開いた状態のメモアップ" );
	}
	
	/// <summary> ２つ折りにしたメモ </summary>
	public void CloseMemoSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "２つ折りにしたメモアップ" );
	}

	/// <summary> ドライバーをアップ </summary>
	public void DriverSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "ドライバーアップ" );
	}
	
	/// <summary> ドアをタップ </summary>
	public void DoorSerif() {
		Serif.EnableUpSerif( string.Empty );
		LoadSetStageShortSerif( "ドアをタップ" );
	}
}

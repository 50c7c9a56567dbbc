/*
 * Loads the common, per-stage and item zoom-up prefabs as children of two parents when enabled. It
 * hides them all 0.1 seconds after Start, then raises onFinishInit. Zoom-ups and item zoom-ups are
 * each kept as a stack list. Showing one activates it and hides the previous top; hiding one
 * removes it and reactivates the new top. When a stack empties, the global flag is cleared,
 * BtnSetter refreshes the buttons, and the backing and defence collider are hidden. An item
 * zoom-up opened over a zoom-up hides the whole zoom-up parent until the item stack empties.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UpScreen : MonoBehaviour {
	private UIManager UIManager { get; set; }	
	private BtnManager BtnManager { get; set; }
	private Serif Serif { get; set; }
	
	//field
	[SerializeField] private GameObject upBase;		//アップ画面の下地
	[SerializeField] private GameObject upObjectParent;
	[SerializeField] private GameObject itemUpParent;
	
	private GameObject nowUpObject;		//現在のアップ画面
	private List<GameObject> commonUp = new List<GameObject>();	//共通アップ
	private List<GameObject> upObject = new List<GameObject>();
	private List<GameObject> itemUpObject = new List<GameObject>();
	private List<GameObject> memoryUpObject = new List<GameObject>();		//上に重なった順に格納するリスト

	//アップ画面解除時のデリゲート
	public Action onUp;
	public Action onUpClose;

	private GameObject nowItemUpObject;		//現在のアイテムアップ画面
	private List<GameObject> memoryItemUp = new List<GameObject>();		//上に重なった順に格納するリスト
	public Action onItemUp;
	public Action onItemUpClose;
	
	private Action finishInitAction;
	public event Action onFinishInit{
		add{finishInitAction+=value;}
		remove{finishInitAction-=value;}
	}
		
	//property

	public GameObject UpParent{
		get{return this.upObjectParent;}
	}
	public GameObject ItemUpParent{
		get{return this.itemUpParent;}
	}
	public List<GameObject> CommonUp{
		get{ return this.commonUp; }
		set{ this.commonUp = value; }
	}
	public List<GameObject> UpObject{
		get{ return this.upObject; }
		set{ this.upObject = value; }
	}
	public List<GameObject> ItemUpObject{
		get{ return this.itemUpObject; }
		set{ this.itemUpObject = value; }
	}
		
		
	//method
	void Awake (){
	}
	void OnEnable(){
		if(!Singleton<EscapeGameData.EscapeGame>.Instance.IsNull())
			Singleton<EscapeGameData.EscapeGame>.Instance.UpScreen = this;
		// These lookups run on every enable, and MakeFilePath loads and adds the prefabs again
		// each time.
		UIManager = Singleton<EscapeGameData.EscapeGame>.Instance.UIManager;
		BtnManager = Singleton<EscapeGameData.EscapeGame>.Instance.BtnManager;
		Serif = Singleton<EscapeGameData.EscapeGame>.Instance.Serif;
		MakeFilePath ();
	}
	void Start(){
		Invoke("AllUpObjectHide",0.1f);
	}


	// アップファイルの読み込み
	void MakeFilePath(){
		// Outside a stage nothing is loaded and the lists stay empty.
		if(!EscapeGameData.EscapeGame.IsInStage)
			return;
		
			string whoStage = EscapeGameData.EscapeGame.WhoStage;
			int stageNo = EscapeGameData.EscapeGame.NowStageNo;
			string filePath
			=	PublicMethod.StringBuild("StagePrefab/",whoStage,"/",whoStage,"_",stageNo,"/","ZoomUp");
			string itemFilePath = filePath.Replace("ZoomUp", "ItemZoomUp");
			// Common screens go under the zoom-up parent before the stage's own, so they come
			// first in the child order.
			LoadCommonUpOnject();
			LoadPerStageUpOnject(filePath);
			LoadItemUpOnject(itemFilePath);
	}
	
	void LoadCommonUpOnject(){
		string commonPass = PublicMethod.StringBuild("StagePrefab/Common");
		GameObject[] commonUps = Resources.LoadAll<GameObject>(commonPass);
		for(int i=0; i < commonUps.Length; i++)
			NGUITools.AddChild(this.upObjectParent, commonUps[i]);
		
		ReNameObjcet(this.upObjectParent, this.upObject);
	}
	void LoadPerStageUpOnject(string _filePath){
		GameObject[] upObjects = Resources.LoadAll<GameObject>(_filePath);
		for(int i=0; i < upObjects.Length; i++)
			NGUITools.AddChild(this.upObjectParent, upObjects[i]);
		
		// This walks every child of the shared parent, including the common screens recorded by
		// the previous pass, so those appear in upObject twice.
		ReNameObjcet(this.upObjectParent, this.upObject);
	}
	void LoadItemUpOnject(string _filePath){
		GameObject[] upObjects = Resources.LoadAll<GameObject>(_filePath);
		for(int i=0; i < upObjects.Length; i++)
			NGUITools.AddChild(this.itemUpParent, upObjects[i]);
		
		ReNameObjcet(this.itemUpParent, this.itemUpObject);
	}
	
	//(Clone)を取るだけ
	void ReNameObjcet(GameObject _parent, List<GameObject> _memory){
		int childCount = _parent.transform.childCount;
		for(int i=0; i < childCount; i++){
			GameObject upObject = _parent.transform.GetChild(i).gameObject;
			// Instantiated copies carry the "(Clone)" suffix. Stripping it lets name lookups, such
			// as the "Up…" names built by the zoom points, match.
			upObject.name = upObject.name.Replace("(Clone)", string.Empty);
			_memory.Add(upObject);
		}
	}
	
	//初期状態ですべてのアップ画面を非アクティブにする
	void AllUpObjectHide(){
		this.upObject.ForEach (t => t.SetActive (false));
		this.itemUpObject.ForEach (t => t.SetActive (false));
		
		if(this.upBase.activeSelf)
			this.upBase.SetActive(false);

		// Subscribers to onFinishInit run here, after every screen and the backing are hidden.
		if(!finishInitAction.IsNull())finishInitAction.Invoke();
	}

	//アップ画面の下地アクティブ化
	void ShowUpBase(){
		if(!this.upBase.activeSelf)	
			this.upBase.SetActive(true);
		if(!ActiveExtention.ActiveSelf(Singleton<EscapeGameData.EscapeGame>.Instance.UIManager.defenceCollier))
			ActiveExtention.SetActive(Singleton<EscapeGameData.EscapeGame>.Instance.UIManager.defenceCollier, true);
		Singleton<EscapeGameData.EscapeGame>.Instance.UIManager.defenceCollier.ColliderOn<tk2dSprite>();
	}
	//アップ画面の下地非アクティブ化
	void HideUpBase(){
		if(this.upBase.activeSelf)
			this.upBase.SetActive(false);
		if(ActiveExtention.ActiveSelf(Singleton<EscapeGameData.EscapeGame>.Instance.UIManager.defenceCollier))
			ActiveExtention.SetActive(Singleton<EscapeGameData.EscapeGame>.Instance.UIManager.defenceCollier, false);
		Singleton<EscapeGameData.EscapeGame>.Instance.UIManager.defenceCollier.ColliderOff<tk2dSprite>();
	}





		/*アップ画面*/
		//現在のアップ画面の名前　取得
		public string NowUpObjectName{
			get{
				// Returns an empty string, not null, when no zoom-up is open.
				return (nowUpObject == null)? string.Empty: nowUpObject.name;
			}
		}
		
		public void ShowUpScreen(string _upName, EscapeGameData.SoundSwitch _switch=EscapeGameData.SoundSwitch.ON){
			GameObject upObject = MyExtention.SearchList(this.upObject, _upName);
			// An unknown name leaves flags, buttons and stacks unchanged.
			if(upObject.IsNull())
				return;
			
			EscapeGameData.EscapeGame.UpOn();
			BtnManager.BtnSetter();
			
			ShowUpBase();
			AddUpScreen(upObject);
			if(_switch == EscapeGameData.SoundSwitch.ON)
				AudioController.Play("アイテム選択,入手_セリフ_アップ画面_タップ,閉じるボタン");
			if(onUp != null)	onUp();
		}
		
		//つまりはスタック格納　アップされた順に追加
		void AddUpScreen(GameObject _obj){
			// The count is taken before the push, so memoryCount-1 indexes the previous top.
			// Example: with [A], showing B pushes B, shows it and hides A. Showing A again with
			// [A,B] does not push A: it shows A and hides B, leaving [A,B] with A current.
			int memoryCount = this.memoryUpObject.Count;
			if(!memoryUpObject.Contains(_obj))
				memoryUpObject.Add(_obj);
			
			this.nowUpObject = _obj;
			_obj.SetActive(true);
			
			if(memoryCount >= 1 && this.memoryUpObject[memoryCount-1] != _obj)
				this.memoryUpObject[memoryCount-1].SetActive(false);
		}
		
		//アップ画面を非アクティブにする
		public void HideUpScreen(){
			if(!this.nowUpObject.IsNull())
				this.nowUpObject.SetActive(false);
			// Removing a null current does nothing. Otherwise the current entry is removed
			// wherever it sits, and ReUpScreen shows the last remaining one. Example: with [A,B]
			// and A current, A is removed and B becomes current and visible.
			this.memoryUpObject.Remove(this.nowUpObject);
			ReUpScreen();
			if(!this.onUpClose.IsNull())
				this.onUpClose();
		}

		//アップ画面の撤去 スタック格納を考慮したもの
		void ReUpScreen(){
			int memoryCount = this.memoryUpObject.Count;
			if(memoryCount >= 1){
				GameObject nextObject =  this.memoryUpObject[memoryCount-1];
				this.nowUpObject = nextObject;
				nextObject.SetActive(true);
			}
			if(memoryCount == 0){
				EscapeGameData.EscapeGame.UpOff();
				BtnManager.BtnSetter();
				this.nowUpObject = null;
				HideUpBase();
			}
			
		}





		/*アイテムアップ画面*/
		//現在アイテムアップ画面の名前　取得
		public string NowItemUpObjectName{
			get{
				return (nowItemUpObject == null)? string.Empty: nowItemUpObject.name;
			}
		}
		
		//名前を指定していっするメソッド
		public void ShowItemUpScreen(string _name){
			// Example: "Key" looks up "Item_Key".
			string upName = "Item_" +_name;
			GameObject itemUp = MyExtention.SearchList(this.itemUpObject, upName);
			if(itemUp.IsNull())
				return;

			// An open zoom-up is not removed from its stack. Only its parent is deactivated, and
			// it returns when the item stack empties.
			if(EscapeGameData.EscapeGame.IsUpNow)
				SwitchFromUpObjectToItemUp();

			EscapeGameData.EscapeGame.ItemUpOn();
			BtnManager.BtnSetter();
			
			ShowUpBase();
			AddItemUp(itemUp);

			if(onItemUp != null) onItemUp();
		}

		//つまりはスタック格納　アイテムアップされた順に追加
		void AddItemUp(GameObject _obj){
			int memoryCount = this.memoryItemUp.Count;
			if(!this.memoryItemUp.Contains(_obj))
				this.memoryItemUp.Add(_obj);
			
			this.nowItemUpObject = _obj;
			_obj.SetActive(true);
			
			if(memoryCount >= 1 && this.memoryItemUp[memoryCount-1] != _obj)
				this.memoryItemUp[memoryCount-1].SetActive(false);
		}
		
		//アイテムアップ画面を非アクティブにするメソッド
		public void HideItemUp(){
			// Runs first because it reads the current item-up's name, which ReItemUp replaces.
			// Expects an item-up to be open, since nowItemUpObject is used directly here and
			// below.
			CallFunctionItemBoxFlagOff();
			
			this.nowItemUpObject.SetActive(false);
			this.memoryItemUp.Remove(this.nowItemUpObject);
			int memoryCount = this.memoryItemUp.Count;
			ReItemUp(memoryCount);
			
			// ReItemUp with zero entries hides the backing. So when a zoom-up lay underneath,
			// SwitchFromItemUpToUpObject reactivates its parent and shows the backing again.
			if(EscapeGameData.EscapeGame.IsUpNow)
				if(memoryCount == 0)
						SwitchFromItemUpToUpObject();
			
			if(!this.onItemUpClose.IsNull())
				this.onItemUpClose();

		}

		//アイテムアップ画面の撤去 スタック格納を考慮したもの
		void ReItemUp(int _upCount){
			if(_upCount >= 1){
				GameObject nextUp = this.memoryItemUp[_upCount-1];
				this.nowItemUpObject = nextUp;
				nextUp.SetActive(true);
			}
			
			if(_upCount == 0){
				this.nowItemUpObject = null;
				HideUpBase();
				Serif.DisableSerif();
				EscapeGameData.EscapeGame.ItemUpOff();
				BtnManager.BtnSetter();
			}
			
		}
		
		//Item_名前　から Itemを除く
		void CallFunctionItemBoxFlagOff(){
			// Example: "Item_Key" becomes "Key", the name passed to the item manager.
			string itemName = this.nowItemUpObject.name.Replace("Item_", string.Empty);
            Singleton<EscapeGameData.EscapeGame>.Instance.ItemManager.BtnClose2Push(itemName);
		}
		
		/*相互遷移*/
		//アップ画面からアイテム画面へ
		void SwitchFromUpObjectToItemUp(){
			if(this.upObjectParent.activeSelf)
				this.upObjectParent.SetActive(false);
		}
		//アイテム画面からアップ画面へ
		void SwitchFromItemUpToUpObject(){
			if(!this.upObjectParent.activeSelf)
				this.upObjectParent.SetActive(true);
			ShowUpBase();
		}
		
		//カーソルタップを有効にするメソッド
		public void HideAllUpScreen(){
			if(!nowUpObject.IsNull())
				this.nowUpObject.SetActive(false);
			if(!nowItemUpObject.IsNull())
				this.nowItemUpObject.SetActive(false);
			
			// Both stacks and both flags are reset together. The zoom-up parent is reactivated in
			// case an item-up had hidden it.
			this.memoryUpObject.Clear();
			this.memoryItemUp.Clear();
			EscapeGameData.EscapeGame.UpOff();
			EscapeGameData.EscapeGame.ItemUpOff();
			this.nowUpObject = null;
			this.nowItemUpObject = null;
			upObjectParent.SetActive(true);	
			BtnManager.BtnSetter();
			HideUpBase();
		}
}

/*
 * Moves between rooms that are children of this object, taken in child order, with the current
 * room placed at the local origin. The current room number is held both in RoomNo and in the
 * Session key 部屋番号, and ArrowMove reads the previous number back from Session, so the two must
 * stay in step. After each move the buttons are refreshed and afterMoveDelegate runs.
 */
using System.Collections.Generic;
using System;
using EscapeGameData;
using UnityEngine;

/**
* 部屋移動基礎
*/
public class Room : Singleton<Room>
{
    private UIManager uiManager;
    private BtnManager btnManager;
    private Serif serif;
    private List<GameObject> roomObject = new List<GameObject>();
    /// <summary>
    /// Starting local position of each room, in child order.
    /// </summary>
    private List<Vector3> roomPos = new List<Vector3>();
    public Action afterMoveDelegate;

    public int RoomNo{ get; set; }
    public int PreRoomNo{ get; set; }

    void Awake()
    {
        this.RoomInit();
    }

    //シーン内の部屋を管理する。
    void RoomInit()
    {
        this.RoomNo = 0;
        Session.SetInt("部屋番号", this.RoomNo);

        this.GetRoomObject();
    }

    void GetRoomObject()
    {
        int childCount = this.transform.childCount;
        for(int i = 0; i < childCount; i++)
        {
            roomObject.Add(this.transform.GetChild(i).gameObject);
            roomPos.Add(roomObject[i].transform.localPosition);
        }
    }

    void Start()
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.Room = this;
        uiManager = Singleton<EscapeGameData.EscapeGame>.Instance.UIManager;
        btnManager = Singleton<EscapeGameData.EscapeGame>.Instance.BtnManager;
        serif = Singleton<EscapeGameData.EscapeGame>.Instance.Serif;
    }

    public void ArrowMove(string _vectol)
    {
        // The previous room comes from Session, not from RoomNo; a direction other than Right or
        // Left leaves RoomNo as it was.
        int preRoomNo = Session.GetInt("部屋番号", 0);
        switch(_vectol)
        {
            case "Right" :
                this.RoomNo = preRoomNo + 1;
                this.ControlRoomNo(_vectol);
                break;
            case "Left" :
                this.RoomNo = preRoomNo - 1;
                this.ControlRoomNo(_vectol);
                break;
        }
        Session.SetInt("部屋番号", this.RoomNo);

        this.StageMove(preRoomNo);
        btnManager.BtnSetter();
        AudioController.Play("街から街の移動");
        if(!this.afterMoveDelegate.IsNull()) this.afterMoveDelegate();
    }

    void ControlRoomNo(string _vectol)
    {
        // Wraps around: Left from room 0 gives -1, which becomes 7, and Right reaching
        // Constans.RoomNum becomes 0.
        if (_vectol == "Left") {
            if (this.RoomNo == -1) {
                this.RoomNo = 7;
            }
        } else if (_vectol == "Right") {
            if (this.RoomNo == Constans.RoomNum) {
                this.RoomNo = 0;
            }
        }
    }

    /// <summary>
    /// Jumps straight to a given room; the caller supplies the room being left, which StageMove
    /// moves out of view.
    /// </summary>
    public void OptionalRroomToMove(int _preRoomNo, int _goToRoomNo, SoundSwitch _switch = SoundSwitch.ON)
    {
        this.PreRoomNo = _preRoomNo;
        this.RoomNo = _goToRoomNo;
        Session.SetInt("部屋番号", this.RoomNo);
        this.StageMove(this.PreRoomNo);
        if(!Singleton<EscapeGameData.EscapeGame>.Instance.BtnManager.IsNull())
            Singleton<EscapeGameData.EscapeGame>.Instance.BtnManager.BtnSetter();
            
        if(_switch == SoundSwitch.ON)AudioController.Play("出入り_店_城_教会");

        if(!this.afterMoveDelegate.IsNull()) this.afterMoveDelegate();
    }

    void StageMove(int _prevstage)
    {
        // Swaps the rooms: the old room takes the new room's position, then the new room moves to
        // the origin. For example, moving from 0 to 1, room 0 takes room 1's old spot.
        roomObject[_prevstage].transform.localPosition = roomObject[this.RoomNo].transform.localPosition;
        roomObject[this.RoomNo].transform.localPosition = Vector3.zero;
    }
}

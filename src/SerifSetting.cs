/*
 * Stage-side subclass of SerifBase that routes player taps to serif methods. A hit object whose
 * name passes the check in SetCharactorsSerif runs ShihoSerif. Tapped object names are compared
 * exactly to run TestFunction or TapTenkeySerif. ShihoSerif, UnMatchSerif and MatchSerif call
 * EnableUpSerif with an empty string.
 */
using UnityEngine;

public class SerifSetting : SerifBase {

	#region --MonoBehaviourMethods--

	protected override void Start()
	{
		base.Start();
	}
	#endregion

	#region --CharaEventSerif--

	public override void SetCharactorsSerif(Transform _hit)
	{
		if (_hit.name.Contains("Shiho"))
		{
			ShihoSerif();
		}
	}

    protected override void ShihoSerif()
    {
        var _no = Random.Range(0, 3);
        Serif.EnableUpSerif(string.Empty);
    }
	#endregion

	#region --everyObjectCallSerif-

	/// <summary>
	/// Uses exact string comparisons; a name that matches none of them does nothing.
	/// </summary>
	public override void CallTapPointSerif(string _objectName)
	{
        if (_objectName == "FireExtinguisher")
        {
            TestFunction();
        }
		else if (_objectName == "ItemPlate_O")
		{
            TestFunction();
		}
		else if (_objectName == "TenkeyBase")
        {
            TapTenkeySerif();
        }
	}

    public virtual void TapTenkeySerif()
    {
        
    }
	#endregion

	#region --CheaterEvemtSerif--

	public virtual void UnMatchSerif()
    {
        Serif.EnableUpSerif(string.Empty);
    }
    #endregion

	public virtual void MatchSerif()
	{
        Serif.EnableUpSerif(string.Empty);
	}
}

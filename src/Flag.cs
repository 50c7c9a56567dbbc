/*
 * Packs up to 32 boolean flags into one uint, using an enum value's integer as the bit index. The
 * constructor's argument is an enum value whose type drives the whole-set methods, and its integer
 * value sizes the array GetFlags returns. ErrorCheck rejects indices outside 0 to 31.
 */
using System;
using UnityEngine;

public class Flag<T> where T : System.IConvertible
{
    const int MAX_FLAG = 32;
    uint BASE_FLAG = 1;
    uint flag;
    T flagMax;
    
    public Flag(T arg_flag_max)
    {
        flagMax = arg_flag_max;
    }
    
    //========================================
    // エラーチェック
    //========================================
    bool ErrorCheck(T num)
    {
        // Returns true when the index is invalid, that is below 0 or 32 and above; callers act
        // only when it returns false.
        if (num.ToInt32(null) >= MAX_FLAG) {
            return true;
        }
        else if (num.ToInt32(null) < 0) {
            return true;
        }
        
        return false;
    }
    
    //========================================
    // フラグをオンにする
    //========================================
    public void OnFlag(T num)
    {
        if (!ErrorCheck(num)) {
            flag |= BASE_FLAG << (num.ToInt32(null) & 31);
        }
        else {
            Debug.LogWarning("Not able to turn ON the " + num);
        }
    }
    
    //========================================
    // フラグをオフにする
    //========================================
    public void OffFlag(T num)
    {
        if (!ErrorCheck(num)) {
            flag &= ~(BASE_FLAG << (num.ToInt32(null) & 31));
        }
        else {
            Debug.LogWarning("Not able to turn OFF the " + num);
        }
    }


	/// <summary>
	/// Works like OnFlag or OffFlag, but ignores an invalid index without a warning.
	/// </summary>
	public void SetFlag(T num, bool arg_flag )
    {
        if(arg_flag) {
            if (!ErrorCheck(num)) { flag |= BASE_FLAG << (num.ToInt32(null) & 31); }
        }
        else if (!ErrorCheck(num)) { flag &= ~(BASE_FLAG << (num.ToInt32(null) & 31)); }
    }

	/// <summary>
	/// Applies the value to every enum value except the last in value order: for an enum A, B, C,
	/// Max the loop touches A, B and C.
	/// </summary>
	public void SetFlag( bool arg_flag )
    {
        String[] names = Enum.GetNames(flagMax.GetType());
        Array _array = Enum.GetValues(flagMax.GetType());

        // numのループ
        for (int loop = 0; loop < names.Length - 1; loop++)
        {
            SetFlag((T)_array.GetValue(loop), arg_flag);
        }
    }
    
    //========================================
    // フラグを取得する
    //========================================
    public bool GetFlag(T num)
    {
        // True only when the bit is set and the index is in range.
        if (((flag & (BASE_FLAG << num.ToInt32(null))) != 0) && !ErrorCheck(num)) {
            return true;
        }
        
        return false;
    }
    
    //========================================
    // 全フラグを取得する
    //========================================
    public bool[] GetFlags()
    {
        // The array length is flagMax's integer value, and slot i holds the flag of the i-th enum
        // value; with flagMax Max = 3 the slots are A, B and C.
        bool[] flags = new bool[flagMax.ToInt32(null)];
        Array _array = Enum.GetValues(flagMax.GetType());

        for (int loop = 0; loop < flags.Length; loop++) {
            flags[loop] = GetFlag((T)_array.GetValue(loop));
        }

        return flags;
    }
    
    //========================================
    // フラグの状態をデバッグログに吐く
    //========================================
    public void ShowFlag(T num)
    {
        // Logs in the form TypeName.Value: True or False.
        Debug.Log( string.Concat( num.GetType().Name,".", num.ToString() , ": ", GetFlag(num))) ;
    }
    
    //========================================
    // 全フラグの状態をデバッグログに吐く
    //========================================
    public void ShowAllFlag()
    {
        String[] names = Enum.GetNames(flagMax.GetType());
        Array _array = Enum.GetValues(flagMax.GetType());
        // numのループ
        for (int loop = 0; loop < names.Length - 1; loop++) {
            Debug.Log("" + flagMax.GetType().Name + "." + names[loop] + ": " + GetFlag((T)_array.GetValue(loop)));
        }
    }
}

/*
 * A static toolbox of helpers used across the game: timing logs, fade coroutines for sprite alpha,
 * string joining and casing, component lookup, angle conversions, prefab cloning, weighted random
 * choice, large-number formatting with Japanese unit suffixes, and guessing the text encoding of
 * raw bytes. The only shared state is the start time that TimerStart records for TimerStop. The
 * coroutine helpers do nothing alone; callers must run them with StartCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using UnityEngine;

public class PublicMethod
{ // 総合メソッド

    //TimerStart()とTimerStop()の間の処理の計測
    static DateTime starttime;
    public static void TimerStart()
    {
        starttime = DateTime.Now;
        var st = new System.Diagnostics.StackTrace(true);
        // Frame 1 is the method that called TimerStart, so the log shows the caller's file and
        // line when debug symbols provide them.
        var sf = st.GetFrame(1);
        var num = sf.GetFileLineNumber();
        var filename = sf.GetFileName();
        Debug.Log(StringBuild(filename, "->" + "(", num.ToString(), ")", " PublicMethod:TimerStart"));
    }

    public static void TimerStop()
    {
        var st = new System.Diagnostics.StackTrace(true);
        var sf = st.GetFrame(1);
        var num = sf.GetFileLineNumber();
        var filename = sf.GetFileName();


        // Wall-clock seconds since the last TimerStart. Without one, starttime is the default
        // DateTime and the result is very large.
        double time = (DateTime.Now - starttime).TotalSeconds;
        Debug.Log(StringBuild(filename, "->" + "(", num.ToString(), ")", " TimerStop--> :" + time.ToString()));
    }

    //フェードイン、フェードアウト
    public static IEnumerator AlphaLerp(SpriteRenderer sprite, float interval, bool addalpha)
    {
        if (sprite == null)
        {
            yield break;
        }
        // Fades alpha from min to max over interval seconds of level time. Fading in (addalpha
        // true) goes 0 to 1, and fading out goes 1 to 0. The object is activated first so the fade
        // is visible, and it stays active at the end only when fading in.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        var min = (addalpha) ? 0 : 1;
        var max = (!addalpha) ? 0 : 1;
        sprite.gameObject.SetActive(true);
        sprite.SetColor((!addalpha) ? max : min);
        while (diff <= interval)
        {
            // Time is re-read after the loop check, so the last frame passes diff/interval above
            // 1, which Mathf.Lerp clamps to max.
            diff = Time.timeSinceLevelLoad - starttime;
            float aplpha = Mathf.Lerp(min, max, diff / interval);
            sprite.SetColor(aplpha);

            yield return null;
        }
        sprite.gameObject.SetActive(addalpha);
    }

    //フェードイン、フェードアウト
    public static IEnumerator AlphaLerp(UISprite sprite, float interval,
    bool addalpha
    )
    {
        if (sprite == null)
        {
            yield break;
        }
        // Same fade as the SpriteRenderer overload, but activity is switched through
        // UISprite.SetActive.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        var min = (addalpha) ? 0 : 1;
        var max = (!addalpha) ? 0 : 1;
        sprite.SetActive(true);
        sprite.SetColor((!addalpha) ? max : min);
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float aplpha = Mathf.Lerp(min, max, diff / interval);
            sprite.SetColor(aplpha);

            yield return null;
        }
        sprite.SetActive(addalpha);
    }

    // 複数文字列のつなげ
    public static string StringBuild(params object[] param)
    {
        // Each argument goes through StringBuilder.Append(object), so null entries add nothing and
        // other values add their ToString text.
        StringBuilder str = new StringBuilder();
        for (int i = 0; i < param.Length; ++i)
        {
            str.Append(param[i]);
        }
        return str.ToString();
    }

    // 文字列の頭文字を大文字に
    public static string InitialsUpper(string arg_str)
    {
        // An empty string throws because index 0 does not exist. For example, "attack" becomes
        // "Attack".
        char inistial = arg_str[0];
        return inistial.ToString().ToUpper() + arg_str.Substring(1);
    }

    //ゲームオブジェクト名から探す　(string型指定)
    public static Type FindGetComponent<Type>(string gameObjectName) where Type : MonoBehaviour
    {
        // GameObject.Find only finds active objects. When none matches, default(Type) is returned,
        // which is null for a component type.
        GameObject gameobj = GameObject.Find(gameObjectName);

        if (null != gameobj)
        {
            return gameobj.GetComponent<Type>();
        }
        return default(Type);
    }

    public static string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    // オブジェクトの表示と非表示の切り替え
    public static void SetActive(GameObject arg_obj, bool arg_active_flag)
    {
        // Only the renderer and collider are switched; the GameObject, its scripts and its
        // children stay active.
        if (arg_obj.GetComponent<Renderer>())
        {
            arg_obj.GetComponent<Renderer>().enabled = arg_active_flag;
        }
        if (arg_obj.GetComponent<Collider>())
        {
            arg_obj.GetComponent<Collider>().enabled = arg_active_flag;
        }
    }

    // 条件分岐
    public static bool Comparison(int arg_reference_value, int arg_comparison_value)
    {
        // True only when the reference value is strictly smaller; equal values give false.
        if (arg_reference_value < arg_comparison_value)
        {
            return true;
        }
        return false;
    }

    // X,Y,Z軸の角度を返す
    public static Vector3 Acceleration()
    {
        Vector3 accval = Vector3.zero;
        // Each accelerometer axis goes through Rad2Deg, so every component ends up in 0..180.
        accval.x = Rad2Deg(Input.acceleration.x);
        accval.y = Rad2Deg(Input.acceleration.y);
        accval.z = Rad2Deg(Input.acceleration.z);
        return accval;
    }

    // ラジアンから度数
    static float Rad2Deg(float rad)
    {
        // Shifts the reading by 0.5, adds another 0.5 if it is still negative, then multiplies by
        // Mathf.Rad2Deg times pi (that is, by 180) and clamps to 0..180. For example, 0 becomes
        // 0.5 and then 90; 0.5 becomes 180; -1 becomes -0.5, then 0, then 0.
        float ret = rad;
        ret += 0.5F;                // 加速度の傾き補正
        ret = ret < 0 ? ret + 0.5f : ret;
        return Mathf.Clamp(Mathf.Rad2Deg * ret * Mathf.PI, 0, 180);
    }

    // 疑似マルチタスク処理（ベタ書き排除）
    public static IEnumerator PseudoTask(Action[] arg_action)
    {
        // Runs one action per frame in array order, spreading the work across frames. A null entry
        // throws when it is reached.
        foreach (Action action in arg_action)
        {
            action.Invoke();
            yield return null;
        }
    }

    // 指定秒数待ち処理
    public static IEnumerator WaitMethod(float arg_wait_time, Action arg_action = null)
    {
        // WaitForSeconds counts scaled time, so the wait stretches when Time.timeScale is lowered.
        yield return new WaitForSeconds(arg_wait_time);
        if (arg_action != null)
        {
            arg_action();
        }
    }

    // 度数からラジアンに
    public static float DegToRad(float arg_degree)
    {
        // For example, 90 gives pi/2 and 180 gives pi.
        return (arg_degree / 180) * Mathf.PI;
    }

    // ラジアンから度数に
    public static float RadToDeg(float arg_radian)
    {
        return arg_radian * 180 / Mathf.PI;
    }

    // プレハブのクローン作成関数　第１引数：元になるプレハブ
    public static GameObject PrefabMake(GameObject arg_prefab)
    {
        // Instantiate names the copy after the prefab plus "(Clone)". Removing it lets lookups by
        // name use the prefab's own name; only the first occurrence is removed.
        GameObject obj = (GameObject)GameObject.Instantiate(arg_prefab);
        // (Clone) を消して返す
        string destroy_word = "(Clone)";
        int destroy_word_index = obj.name.IndexOf(destroy_word);
        if (destroy_word_index >= 0)
        {
            obj.name = obj.name.Remove(destroy_word_index, destroy_word.Length);
        }
        return obj;
    }

    // プレハブのクローン作成関数  第１引数：元になるプレハブ　第２引数：位置（Vector3指定）
    public static GameObject PrefabMake(GameObject arg_prefab, Vector3 arg_position)
    {
        // Same as the one-argument overload, but placed at arg_position with no rotation.
        GameObject obj = GameObject.Instantiate(arg_prefab, arg_position, Quaternion.identity) as GameObject;
        // (Clone) を消して返す
        string destroy_word = "(Clone)";
        int destroy_word_index = obj.name.IndexOf(destroy_word);
        if (destroy_word_index >= 0)
        {
            obj.name = obj.name.Remove(destroy_word_index, destroy_word.Length);
        }
        return obj;
    }

    // ルーレット処理（割合をfloat型で指定しないといけない場合）
    public static int Choose(float[] probs)
    {
        // Picks index i with chance probs[i]/total by walking a random point through the weights
        // and subtracting each weight it passes. For weights {1,3}, total is 4; Random.value 0.5
        // gives point 2, which is not below 1, so it drops to 1, which is below 3, and index 1 is
        // returned.
        float total = 0;
        foreach (float elem in probs)
        {
            total += elem;
        }
        float randomPoint = UnityEngine.Random.value * total;
        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        // Covers a point left past the last weight, for example when Random.value is exactly 1. An
        // empty array returns -1.
        return probs.Length - 1;
    }

    // 最小値、最大値の取得（インスペクター上にある数値のみ取得可能）
    public static MyRangeAttribute GetMyRange(Type arg_type, string arg_variable_name)
    {
        // Looks up an instance field of any visibility by name and returns its MyRangeAttribute,
        // or null if it has none. An unknown field name passes null to GetCustomAttribute, which
        // throws.
        return Attribute.GetCustomAttribute(
        arg_type.GetField(arg_variable_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), typeof(MyRangeAttribute)) as MyRangeAttribute;
    }

    public static string ConvertEncoding(string arg_str, Encoding arg_enco)
    {
        // Converts the UTF-8 bytes into arg_enco and decodes them with the same encoding.
        // Characters that encoding cannot hold come back as its fallback replacement.
        byte[] byteStr = Encoding.UTF8.GetBytes(arg_str);

        byte[] byteCon = Encoding.Convert(Encoding.UTF8, arg_enco, byteStr);
        return arg_enco.GetString(byteCon);
    }

    //単位変換　3.0.0~
    public static string UnitConvert(decimal value)
    {
        string result = string.Empty;//表示される文字列
        var num = value;
        // Indices 4 to 8 hold the suffixes for 10^4, 10^8, 10^12, 10^16 and 10^20; indices 0 to 3
        // are not used.
        string[] Unit = { string.Empty, string.Empty, string.Empty, string.Empty, " 万", " 億", " 兆", " 京", " 垓" };

        int num_length = value.ToString().Length;

        // Each band divides by its unit size and shows one decimal. For example, 123456 / 10^4 =
        // 12.3456, which is shown as "12.3" with the 10^4 suffix.
        if (value >= 10000 && value < 100000000)
        {
            decimal digit = (decimal)(Math.Pow(10, 4)); //該当する桁を単位に使われるものにあわせる	
            num = value / digit; //もともと1桁のものに10000をかける結果が出る
            result = StringBuild(num.ToString("#,##0.0"), Unit[4]); //表示形式を#.#,#に変換 単位追加
        }
        else if (value >= 100000000 && value < 1000000000000)
        {
            decimal digit = (decimal)(Math.Pow(10, 8));
            num = value / digit;
            result = StringBuild(num.ToString("#,##0.0"), Unit[5]);
        }
        else if (value >= 1000000000000 && value < 10000000000000000)
        {
            decimal digit = (decimal)(Math.Pow(10, 12));
            num = value / digit;
            result = StringBuild(num.ToString("#,##0.0"), Unit[6]);
        }
        else if (value >= 10000000000000000 && value < 100000000000000000000m)
        {
            decimal digit = (decimal)(Math.Pow(10, 16));
            num = value / digit;
            result = StringBuild(num.ToString("#,##0.0"), Unit[7]);
        }
        else if (value >= 100000000000000000000m)
        {
            decimal digit = (decimal)(Math.Pow(10, 20));
            num = value / digit;
            result = StringBuild(num.ToString("#,##0.0"), Unit[8]);
        }
        else if (value < 10000)//0-9999表示そのまま	
        {
            result = StringBuild(num.ToString("#,##0"));
        }
        return result;
    }

    /* 
     * バイト配列からエンコーディングを判別する
     * bytes:        エンコーディングを調べるデータ
     * 戻り値：    適当と思われるEncodingオブジェクト。判断できなかった時はnull。
     */
    public static Encoding GetCode(byte[] bytes)
    {
        const byte bEscape = 0x1B;
        const byte bAt = 0x40;
        const byte bDollar = 0x24;
        const byte bAnd = 0x26;
        const byte bOpen = 0x28;
        const byte bB = 0x42;
        const byte bD = 0x44;
        const byte bJ = 0x4A;
        const byte bI = 0x49;

        int len = bytes.Length;
        byte b1, b2, b3, b4;

        //Encode::is_utf8 は無視

        bool isBinary = false;

        int i;
        // First pass: any of the listed control-range bytes marks the data as binary, which
        // returns null after the loop. The first zero byte followed by a byte up to 0x7F returns
        // Encoding.Unicode at once, even if binary bytes came before it.
        for (i = 0; i < len; i++)
        {
            b1 = bytes[i];
            if (b1 <= 0x06 || b1 == 0x7F || b1 == 0xFF)
            {
                //'binary'
                isBinary = true;
                if (b1 == 0x00 && i < len - 1 && bytes[i + 1] <= 0x7F)
                {
                    //smells like raw unicode
                    return System.Text.Encoding.Unicode;
                }
            }
        }

        if (isBinary)
        {
            return null;
        }

        //not Japanese
        bool notJapanese = true;
        int j;
        // With no bEscape byte and no byte of 0x80 or above, the data is treated as ASCII. Empty
        // input also ends here and gets ASCII.
        for (j = 0; j < len; j++)
        {
            b1 = bytes[j];
            if (b1 == bEscape || 0x80 <= b1)
            {
                notJapanese = false;
                break;
            }
        }

        if (notJapanese)
        {
            return Encoding.ASCII;
        }

        int k;
        // Looks for escape sequences that start with bEscape; any match returns code page 50220,
        // which the comments label JIS. The loop bound keeps three bytes readable, and the four-
        // and six-byte checks add their own bounds.
        for (k = 0; k < len - 2; k++)
        {
            b1 = bytes[k];
            b2 = bytes[k + 1];
            b3 = bytes[k + 2];

            if (b1 == bEscape)
            {
                if (b2 == bDollar && b3 == bAt)
                {
                    //JIS_0208 1978
                    //JIS
                    return Encoding.GetEncoding(50220);
                }
                if (b2 == bDollar && b3 == bB)
                {
                    //JIS_0208 1983
                    //JIS
                    return Encoding.GetEncoding(50220);
                }
                if (b2 == bOpen)
                {
                    if (b3 == bB || b3 == bJ)
                    {
                        //JIS_ASC
                        //JIS
                        return Encoding.GetEncoding(50220);
                    }
                    if (b3 == bI)
                    {
                        //JIS_KANA
                        //JIS
                        return Encoding.GetEncoding(50220);
                    }
                }
                if (k < len - 3)
                {
                    b4 = bytes[k + 3];
                    if (b2 == bDollar && b3 == bOpen && b4 == bD)
                    {
                        //JIS_0212
                        //JIS
                        return Encoding.GetEncoding(50220);
                    }
                    if (k < len - 5 &&
                         b2 == bAnd && b3 == bAt && b4 == bEscape &&
                            bytes[k + 4] == bDollar && bytes[k + 5] == bB)
                    {
                        //JIS_0208 1990
                        //JIS
                        return Encoding.GetEncoding(50220);
                    }
                }
            }
        }

        //should be euc|sjis|utf8
        int sjis = 0;
        int euc = 0;
        int utf8 = 0;
        // Each of the three passes scores the bytes that form valid SJIS, EUC or UTF-8 sequences.
        // After a match the index skips past the sequence so its bytes are not counted twice.
        for (int k2 = 0; k2 < len - 1; k2++)
        {
            b1 = bytes[k2];
            b2 = bytes[k2 + 1];
            if (((0x81 <= b1 && b1 <= 0x9F) || (0xE0 <= b1 && b1 <= 0xFC)) &&
                    ((0x40 <= b2 && b2 <= 0x7E) || (0x80 <= b2 && b2 <= 0xFC)))
            {
                //SJIS_C
                sjis += 2;
                k2++;
            }
        }
        for (int k3 = 0; k3 < len - 1; k3++)
        {
            b1 = bytes[k3];
            b2 = bytes[k3 + 1];
            if (((0xA1 <= b1 && b1 <= 0xFE) && (0xA1 <= b2 && b2 <= 0xFE)) ||
                    (b1 == 0x8E && (0xA1 <= b2 && b2 <= 0xDF)))
            {
                //EUC_C
                //EUC_KANA
                euc += 2;
                k3++;
            }
            else if (k3 < len - 2)
            {
                b3 = bytes[k3 + 2];
                if (b1 == 0x8F && (0xA1 <= b2 && b2 <= 0xFE) &&
                                (0xA1 <= b3 && b3 <= 0xFE))
                {
                    //EUC_0212
                    euc += 3;
                    k3 += 2;
                }
            }
        }
        for (int k4 = 0; k4 < len - 1; k4++)
        {
            b1 = bytes[k4];
            b2 = bytes[k4 + 1];
            if ((0xC0 <= b1 && b1 <= 0xDF) && (0x80 <= b2 && b2 <= 0xBF))
            {
                //UTF8
                utf8 += 2;
                k4++;
            }
            else if (k4 < len - 2)
            {
                b3 = bytes[k4 + 2];
                if ((0xE0 <= b1 && b1 <= 0xEF) && (0x80 <= b2 && b2 <= 0xBF) &&
                                (0x80 <= b3 && b3 <= 0xBF))
                {
                    //UTF8
                    utf8 += 3;
                    k4 += 2;
                }
            }
        }

        // The strictly highest score wins. A tie for the top, such as all three at zero, returns
        // null.
        if (euc > sjis && euc > utf8)
        {
            //EUC
            return Encoding.GetEncoding(51932);
        }
        if (sjis > euc && sjis > utf8)
        {
            //SJIS
            return Encoding.GetEncoding(932);
        }
        if (utf8 > euc && utf8 > sjis)
        {
            //UTF8
            return Encoding.UTF8;
        }

        return null;
    }
}

/*
 * Displays one character portrait through a UISprite found among its children in Awake. Setting
 * CharacterDifine picks a name and a height from two parallel arrays, builds the sprite name from
 * that name and the expression type held by serif, and resizes the sprite. Show, hide, gray and
 * white calls pass through to that sprite.
 */
using UnityEngine;
using System;
using GameTextData;

public class Character : MonoBehaviour
{
    private const string baseName = "chara_";

    // キャラの表情を持つ
    [SerializeField]
    private Serif serif;

    // キャラ画像
    private UISprite person;

    // 表示するキャラを定義する
    private CharaName difine;

    /// <summary>
    /// Indexed by the CharaName value, in step with characterHeight; the last entry is empty, and
    /// it makes ChangeSprite return without changing anything.
    /// </summary>
    private string[] characterNameList =
        {"garvilia", "haibara", "genta", "mitsuhiko", "ayumi", "agasa",string.Empty};

    //  各キャラ画像の大きさ
    private int[] characterHeight = { 500, 510, 550, 525, 480, 568, 0 };

    /// <summary>
    /// キャラが表示されているか
    /// </summary>
    public bool IsShow
    {
        get; set;
    }

    /// <summary>
    /// キャラの画像
    /// </summary>
    public UISprite Person
    {
        get
        {
            return person;
        }

        set
        {
            person = value;
        }
    }

    public CharaName CharacterDifine
    {
        get
        {
            return difine;
        }

        set
        {
            difine = value;
            ChangeSprite();
        }
    }

    public CharacterType CharaType
    {
        get
        {
            return serif.CharaType;
        }
    }

    public CharacterType Type
    {
        get
        {
            return serif.CharaType;
        }
    }

    private void Awake()
    {
        GetCharacterSprite();
    }

    /// <summary>
    /// 親を除く子のスプライトを取得
    /// </summary>
    private void GetCharacterSprite()
    {
        var childSpList = this.transform.GetAllChildren<UISprite>(true);
        childSpList.ForEach(t =>
        {
            if (t != null)
            {
                // Each non-null child overwrites person, so the last one in the returned list is
                // the one kept.
                person = t;
            }
        });
    }

    /// <summary>
    /// 出現
    /// </summary>
    public void ShowCharacter()
    {
        Person.Show();
        IsShow = true;
    }

    /// <summary>
    /// 消える
    /// </summary>
    public void HideCharacter()
    {
        Person.Hide();
        IsShow = false;
    }

    /// <summary>
    /// キャラを変更
    /// </summary>
    public void ChangeSprite()
    {
        int number = (int)difine;
        var charaName = characterNameList[number];
        int charaType = (int)CharaType;
        string spName = string.Empty;

        // キャラ画像の高さ
        int height = characterHeight[number];
        if (charaName == string.Empty)
        {
            return;
        }

        if (difine != CharaName.博士)
        {
            // For example, a CharaName of value 2 with expression 1 gives chara_genta_1 and a
            // height of 550; 博士 gets no expression suffix.
            spName = PublicMethod.StringBuild(baseName, charaName, "_", charaType);
        }
        else if (difine == CharaName.博士)
        {
            spName = PublicMethod.StringBuild(baseName, charaName);
        }
        person.spriteName = spName;
        ReSizeImage(height);
    }

    /// <summary>
    /// 画像の大きさを変更する
    /// </summary>
    private void ReSizeImage(int _height)
    {
        // Free aspect lets MakePixelPerfect restore the sprite's native size; switching to
        // BasedOnHeight afterwards keeps that ratio, so setting the height also scales the width.
        person.keepAspectRatio = UIWidget.AspectRatioSource.Free;

        person.MakePixelPerfect();

        person.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        person.height = _height;
    }

    /// <summary>
    /// 灰色に変更する
    /// </summary>
    public void Gray()
    {
        person.Gray();
    }

    /// <summary>
    /// 白に変更する
    /// </summary>
    public void White()
    {
        person.White();
    }
}

/*
 * Builds keypad fixtures on Up screens and drives them. Pad places a BG_ zoom point and adds the
 * keypad component under the matching Up screen. Buttons and Parts create numbered children under
 * the pad, and Counter combines them into a counting keypad with Key buttons, Display sprites and
 * an optional OK button. Tap, Enter, Dial and Close press through Player, while Pressable, Sprite,
 * Tk2d and Alpha read back colliders, sprite names and alpha for assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>アップ画面にあったキーパッドと、場面の物（アイテムの置き場、フェード）を作る</summary>
public static class Keys
{
    /// <summary>アップ画面 Up{name} に置いたキーパッド（BG_{name} をタップすると開く）</summary>
    public static T Pad<T>(string name = "Tenkey", string padName = null) where T : Component
    {
        // The BG_{name} point is wired to OnPressObject. The pad is added under Up{name} and named
        // padName, or else its type name; for example, Pad<TextTenkey>() gives TextTenkey under
        // UpTenkey.
        Scenes.Point<ZoomPoint2D>("BG_" + name, null, p => p.OnPressObject);
        return Kit.Add<T>(padName ?? typeof(T).Name, Scenes.Up("Up" + name).transform);
    }

    /// <summary>ボタンの「親」の欄をキーパッドにつなぐ</summary>
    static void Join(Component button, Component pad)
    {
        // Every non-public instance field whose type can hold the pad is set, so a button with
        // several such fields has all of them linked.
        foreach (FieldInfo f in button.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            if (f.FieldType.IsInstanceOfType(pad)) f.SetValue(button, pad);
    }

    /// <summary>
    /// キーパッドのボタン {name}0..n-1（NGUI のトリガーで press が呼ばれる）。
    /// strip は名前から番号を取るときに除く文字列の欄
    /// </summary>
    public static List<B> Buttons<B>(Component pad, string name, int n, Func<B, EventDelegate.Callback> press = null, string strip = null, Type with = null) where B : Component
    {
        var list = new List<B>();
        for (int i = 0; i < n; i++)
        {
            // Objects are named name0 to name(n-1); for example, Key with n of 2 gives Key0 and
            // Key1.
            GameObject go = Kit.Obj(name + i, pad);
            UIEventTrigger trigger = go.AddComponent<UIEventTrigger>();
            if (with != null) go.AddComponent(with);
            // The extra component from with may already be a B, so B is only added when missing.
            B b = go.GetComponent<B>() ?? go.AddComponent<B>();
            // A BoxCollider2D is added only if nothing else brought a collider, so every button
            // has one for Pressable to check.
            if (go.GetComponent<Collider2D>() == null && go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider2D>();
            Join(b, pad);
            // The base name goes into the strip field; for example, Knob for both Knob0 and Knob1.
            if (strip != null) Kit.Set(b, strip, name);
            // press is called with this button, so each trigger calls its own button's method.
            if (press != null) trigger.onClick.Add(new EventDelegate(press(b)));
            list.Add(b);
        }
        return list;
    }

    /// <summary>表示の部品 {name}0..n-1</summary>
    public static List<T> Parts<T>(Component pad, string name, int n) where T : Component
    {
        return Enumerable.Range(0, n).Select(i => Kit.Add<T>(name + i, pad)).ToList();
    }

    /// <summary>OK ボタン（押せなくする UI2DSprite 付き）</summary>
    public static UI2DSprite Ok<B>(Component pad, Func<B, EventDelegate.Callback> press) where B : Component
    {
        // Buttons names the object OK0, so renaming it to OK lets tests tap "OK".
        B ok = Buttons(pad, "OK", 1, press, null, typeof(UI2DSprite))[0];
        ok.gameObject.name = "OK";
        return ok.GetComponent<UI2DSprite>();
    }

    /// <summary>数を数えるテンキー：Key0..（上のボタン）、Display0..、ok なら OK ボタンで答え合わせ</summary>
    public static T Counter<T>(int digits, int max, bool ok) where T : Tenkey
    {
        T pad = Pad<T>();
        // The up buttons are Key0 to Key(digits-1), each counting 0 to max, with matching Display
        // sprites.
        Kit.Set(pad, "ボタンの名前", "Key");
        Kit.Set(pad, "カウント上限値", max);
        Kit.Set(pad, "upCountBtn", Buttons<TenkeyBtn>(pad, "Key", digits, b => b.SendBtnName));
        Kit.Set(pad, "tenkeyDisplay", Parts<UISprite>(pad, "Display", digits));
        if (ok)
        {
            Kit.Set(pad, "答え合わせのタイプ", "OKボタンを押して答え合わせ");
            Kit.Set(pad, "okBtn", Ok<TenkeyOkBtn>(pad, b => b.CallAnswerChecker));
        }
        return pad;
    }

    /// <summary>数字のテンキー（0-9、OK ボタンで答え合わせ）</summary>
    public static NumberTenkey Number(params int[] answer)
    {
        // One digit per answer entry, each counting 0 to 9; for example, Number(4, 1, 7) gives
        // Key0 to Key2.
        NumberTenkey pad = Counter<NumberTenkey>(answer.Length, 9, true);
        Kit.Set(pad, "数字の基本画像名", "num");
        Kit.Set(pad, "answer", answer);
        return pad;
    }

    /// <summary>ボタンを times 回押す</summary>
    public static void Tap(string name, int times = 1)
    {
        for (int i = 0; i < times; i++) Player.Tap(name);
    }

    /// <summary>キーパッドを開き、ボタンを順に押す</summary>
    public static void Enter(string name, params string[] buttons)
    {
        // Opens the pad through BG_{name} before any button is pressed.
        Player.Tap("BG_" + name);
        foreach (string b in buttons) Player.Tap(b);
    }

    /// <summary>3D のパターンのボタン {name}0..n-1（離したときに押される）</summary>
    public static void Buttons3D(PatternTenkey3D pad, string name, int n)
    {
        var buttons = Enumerable.Range(0, n).Select(i => Scenes.Point<PushPatternBtn3D>(name + i, pad)).ToList();
        // 除去したい文字列 gets the base name and pearent gets the pad. The pad's btn list gets the
        // SpriteRenderers added here.
        buttons.ForEach(b => { b.gameObject.AddComponent<SpriteRenderer>(); Kit.Set(b, "pearent", pad); Kit.Set(b, "除去したい文字列", name); });
        Kit.Set(pad, "btn", buttons.Select(b => b.GetComponent<SpriteRenderer>()));
    }

    /// <summary>数字のテンキーを開いて桁ごとに押し、OK を押す</summary>
    public static void Dial(params int[] digits)
    {
        Player.Tap("BG_Tenkey");
        // Key i is pressed digits[i] times, so Dial(4, 1, 7) presses Key0 four times, Key1 once
        // and Key2 seven times.
        for (int i = 0; i < digits.Length; i++) Tap("Key" + i, digits[i]);
        Player.Tap("OK");
    }

    /// <summary>台詞を読み終え、アップ画面を閉じる</summary>
    public static void Close()
    {
        Play.Talk();
        Player.Tap("ZoomCloseBtn");
        // Waits 0.3 s after closing, before the next step.
        Player.Wait(0.3f);
    }

    /// <summary>その物のコライダーが効いているか</summary>
    public static bool Pressable(string name)
    {
        GameObject go = Player.Find(name);
        // True if any 3D or 2D collider on the object is enabled; Player.Find must find the
        // object.
        return go.GetComponents<Collider>().Any(c => c.enabled) || go.GetComponents<Collider2D>().Any(c => c.enabled);
    }

    public static string Sprite(string name) { return Player.Find(name).GetComponent<UISprite>().spriteName; }

    /// <summary>
    /// Returns the name of the tk2d sprite definition currently shown.
    /// </summary>
    public static string Tk2d(string name) { return Player.Find(name).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }

    /// <summary>番号 n のアイテム（スプライト名 item）を置いた場所 BG_{name}（タップで入手）</summary>
    public static ItemZoomPoint Item(string name, string item, int n, Component parent = null)
    {
        ItemZoomPoint point = Scenes.Point<ItemZoomPoint>("BG_" + name, parent);
        // Item n is shown by a tk2d sprite child named Item{n} under the point, using sprite item.
        Kit.Set(point, "アイテム番号", n);
        Scenes.Point<tk2dSprite>("Item" + n, point).SetSprite(item);
        return point;
    }

    /// <summary>止まっている 0→1 のフェード（場面の物 name）</summary>
    public static TweenAlpha Fade(string name, Component parent = null)
    {
        // Starts from 0 with the tween disabled and alpha 0, so it stays invisible until something
        // enables it. Alpha then reads how far it got, for example 1 when done.
        TweenAlpha fade = Scenes.Point<UISprite>(name, parent).gameObject.AddComponent<TweenAlpha>();
        fade.from = 0f;
        fade.enabled = false;
        fade.GetComponent<UISprite>().alpha = 0f;
        return fade;
    }

    public static float Alpha(TweenAlpha fade) { return fade.GetComponent<UISprite>().alpha; }
}

// The scenes, built from the classes the code names for them (the scene files are not in the
// project). Each builder makes what the scene held in the editor: objects, components, the
// inspector references the code needs; Kit.Fill gives every other reference a blank object.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>最初のシーン（ServerCheck があるもの）</summary>
    public const string Boot = "Boot";

    public static void Build(string name)
    {
        switch (name)
        {
            case Boot: BuildBoot(); break;
            case "Title": BuildTitle(); break;
            case "Opening": BuildOpening(); break;
            case "StageSelect": BuildStageSelect(); break;
            case "Ending1": BuildEnding1(); break;
            case "Ending2": BuildEnding2(); break;
            case "Result": BuildResult(); break;
            case "Ending": BuildEndingGallery(); break;
            default:
                if (IsStage(name)) BuildStage(name);
                else Console.WriteLine("(this host has no scene named " + name + ")");
                break;
        }
        Extra?.Invoke();
        Extra = null;
        foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null).ToList())
        {
            Kit.Fill(root);
            // NGUI の物は UI レイヤー（メインカメラのレイは当たらない）
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
                if (c is UIRect || c is UIEventTrigger || c is UIAnchor) c.gameObject.layer = Engine.UILayer;
        }
    }

    /// <summary>Unity の Script Execution Order（プロジェクトの設定）</summary>
    public static int ExecutionOrder(Type type)
    {
        if (typeof(EscapeGameData.EscapeGame).IsAssignableFrom(type)) return -100;
        if (typeof(GameManager).IsAssignableFrom(type) || typeof(SerifBase).IsAssignableFrom(type)) return -60;
        if (type == typeof(UIManager) || type == typeof(BtnManager) || type == typeof(Serif) || type == typeof(EscapeGameSave)) return -50;
        if (type == typeof(Room)) return -45;
        if (type == typeof(UpScreen) || type == typeof(ItemManager) || type == typeof(PlayerAction)) return -40;
        return 0;
    }

    /// <summary>ゲームとスタンドインのクラスを名前で探す</summary>
    public static Type FindType(string name)
    {
        foreach (System.Reflection.Assembly a in new[] { typeof(ServerCheck).Assembly, typeof(GameObject).Assembly, typeof(UIWidget).Assembly })
        {
            Type t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
            if (t != null) return t;
        }
        return null;
    }

    /// <summary>NGUI のボタン（コライダーとトリガー、押すとメソッドが呼ばれる）</summary>
    public static UIEventTrigger Button(string name, Component parent, EventDelegate.Callback onClick, float z = -1f)
    {
        GameObject go = Kit.Obj(name, parent, z);
        go.AddComponent<BoxCollider>();
        UIEventTrigger trigger = go.AddComponent<UIEventTrigger>();
        if (onClick != null) trigger.onClick.Add(new EventDelegate(onClick));
        return trigger;
    }

    /// <summary>画面全体を覆う NGUI の物（コライダー付き）</summary>
    public static T Cover<T>(string name, Component parent, float z) where T : Component
    {
        T c = Kit.Add<T>(name, parent, z);
        Engine.ScreenCovers.Add(c.gameObject.AddComponent<BoxCollider>());
        return c;
    }

    #region 起動とタイトル

    static void BuildBoot()
    {
        Transform root = Kit.Obj("UI Root").transform;
        GameObject boot = Kit.Obj("ServerCheck", root);
        boot.AddComponent<LoadValueFromServer>();
        FadeManager fade = boot.AddComponent<FadeManager>();
        Kit.Set(fade, "ngui", Cover<UISprite>("Fade", root, -10f));
        boot.AddComponent<ServerCheck>();
    }

    static void BuildTitle()
    {
        Transform root = Kit.Obj("UI Root").transform;
        TitleManager title = Kit.Add<TitleManager>("TitleManager", root);
        Kit.Set(title, "fadesprite", Cover<UISprite>("Fade", root, -10f));
        Button("StartBtn", root, title.OnPressStartBtn);
        Button("SelectBtn", root, title.OnpressSelectBtn);
        Button("EndingBtn", root, title.OnPressEndingBtn);
        Button("EluaBtn", root, title.OnPressEluaBtn);
        Button("InqBtn", root, title.OnPressInqBtn);
    }

    #endregion
}

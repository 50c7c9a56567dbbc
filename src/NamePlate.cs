/*
 * Name plate built from a UISprite on this object and a label found among its children. Showing
 * and hiding only change the sprite's alpha, while Gray and White swap both colors to gray and
 * back.
 */
using UnityEngine;
using System.Collections.Generic;

public class NamePlate : MonoBehaviour {

	

    UISprite box;
    UILabel label;
    string nameText;
    public bool IsShow { get;  set; }
    public string NameText
    {
        get { return nameText; }
        set
        {
            nameText = value;
            label.text = nameText;
        }
    }
    
    Color preBoxGrayColor;
    Color preLabelGrayColor;
    void Awake()
    {
        GetLabelComponent();
        box = GetComponent<UISprite>();
        
    }

    void GetLabelComponent()
    {
        // Each loop pass overwrites label, so if several child labels exist, the last non-null one
        // in the returned list is kept.
        List<UILabel> labels = MyExtention.GetAllChildren<UILabel>(transform,true);
        labels.ForEach(t =>
        {
            if(t!=null)
            {
                label = t;
            }
        });

    }
	
    public void ShowPlate()
    {
        box.alpha = 1;
        IsShow = true;
    }
    public void HidePlate()
    {
        box.alpha = 0;
        IsShow = false;
    }
    public void Gray()
    {
        // White restores exactly what is saved here, so it depends on Gray having run before it.
        preBoxGrayColor = box.color;
        preLabelGrayColor = label.color;
        box.color = Color.gray;
        label.color = Color.gray;
    }
    public void White()
    {
        box.color = preBoxGrayColor;
        label.color = preLabelGrayColor;
    }
}

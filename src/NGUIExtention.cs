/*
 * Extension methods that shorten common NGUI widget updates: writing numbers into labels with an
 * optional format, toggling a texture's GameObject, and setting a widget's colour or only its
 * alpha.
 */
using UnityEngine;

public static class NGUIExtention
{
    /// <summary>
    /// A null or empty format falls back to the plain ToString; otherwise it is used as a numeric
    /// format, so 1234 with "N0" gives 1,234 in an English culture.
    /// </summary>
    public static void SetText(this UILabel _this, int value, string format = "")
    {
        _this.text = string.IsNullOrEmpty(format) ? value.ToString() : value.ToString(format);
    }

    public static void SetText(this UILabel _this, decimal value, string format = "")
    {
        _this.text = string.IsNullOrEmpty(format) ? value.ToString() : value.ToString(format);
    }

    public static void SetText(this UILabel _this, float value, string format = "")
    {
        _this.text = string.IsNullOrEmpty(format) ? value.ToString() : value.ToString(format);
    }

    /// <summary>
    /// Toggles the whole GameObject, so its children and other components follow.
    /// </summary>
    public static void SetActive(this UITexture _this, bool active)
    {
        _this.gameObject.SetActive(active);
    }

    public static void SetColor(this UITexture _this, Color arg_color)
    {
        _this.color = arg_color;
    }

    /// <summary>
    /// Keeps the current RGB and replaces only alpha, so (1, 0.5, 0, 1) with 0.3 becomes (1, 0.5,
    /// 0, 0.3).
    /// </summary>
    public static void SetColor(this UITexture _this, float arg_alpha)
    {
        _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
    } 

    public static void SetColor(this UISprite _this, Color arg_color)
    {
        _this.color = arg_color;
    }

    public static void SetColor(this UISprite _this, float arg_alpha)
    {
        _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
    }


    /// <summary>
    /// Takes RGB from arg_color but ignores its alpha and uses arg_alpha instead.
    /// </summary>
    public static void SetColor(this UISprite _this, Color arg_color, float arg_alpha)
    {
        _this.color = new Color(arg_color.r, arg_color.g, arg_color.b, arg_alpha);
    }

    public static void SetColor(this UILabel _this, Color arg_color)
    {
        _this.color = arg_color;
    }

    public static void SetColor(this UILabel _this, float arg_alpha)
    {
        _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
    }


    public static void SetColor(this UILabel _this, Color arg_color, float arg_alpha)
    {
        _this.color = new Color(arg_color.r, arg_color.g, arg_color.b, arg_alpha);
    }
}

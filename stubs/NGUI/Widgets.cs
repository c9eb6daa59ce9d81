// Stands in for the NGUI UI library: its widgets (panel, widget, label, sprite, texture) and
// controls (button, toggle, slider, grid). Each shows one line when the host prints the scene.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;

    internal static string F(float value) { return value.ToString("F2", CultureInfo.InvariantCulture); }
}

public class UIPanel : UIRect
{
    protected internal override string Describe() { return "panel alpha " + F(alpha); }
}

public class UIWidget : UIRect
{
    public int height = 100;
    public Color color = new Color(1f, 1f, 1f);

    protected internal override string Describe() { return "widget alpha " + F(alpha) + " height " + height; }
}

public class UILabel : UIWidget
{
    public string text;
    public Color effectColor;

    protected internal override string Describe()
    {
        return "label \"" + text + "\" alpha " + F(alpha) + (effectColor.a > 0f ? " outline " + effectColor : "");
    }
}

public class UISprite : UIWidget
{
    public string spriteName;

    protected internal override string Describe() { return "sprite \"" + spriteName + "\" alpha " + F(alpha); }
}

public class UITexture : UIWidget
{
    public float fillAmount = 1f;

    protected internal override string Describe() { return "texture fill " + F(fillAmount) + " alpha " + F(alpha); }
}

// The OnClick message runs onClick while the button is enabled.
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public List<EventDelegate> onClick;

    public void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }

    protected internal override string Describe() { return isEnabled ? "button enabled" : "button disabled"; }
}

// Setting value to a new value runs onChange.
public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange;
    [SerializeField] bool _value;

    public bool value
    {
        get { return _value; }
        set
        {
            if (_value == value) return;
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }

    protected internal override string Describe() { return _value ? "toggle on" : "toggle off"; }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange;
    [SerializeField] float _value;

    public float value
    {
        get { return _value; }
        set
        {
            value = Mathf.Clamp(value, 0f, 1f);
            if (_value == value) return;
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }

    protected internal override string Describe() { return "slider " + UIRect.F(_value); }
}

// On its next Update after repositionNow is set, lays its children out in a column.
public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public float cellHeight = 60f;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).localPosition = new Vector3(0f, -i * cellHeight, 0f);
    }
}

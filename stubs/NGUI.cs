// Stand-in for NGUI, the UI toolkit: labels, sprites, panels, textures and tweens keep the values set on
// them; NGUITools.SetActive switches an object on or off.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIPanel : MonoBehaviour { }

public class UITexture : MonoBehaviour { }

public class TweenScale : MonoBehaviour { }

public class TweenPosition : MonoBehaviour { }

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

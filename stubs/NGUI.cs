// Stand-in for NGUI, the menu widgets: only the members that the game's scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour { }

public class UIFilledSprite : UISprite
{
    public float fillAmount;
}

// Stand-in for EZ GUI (Above and Beyond Software): only the members Stupid Zombies calls.
using UnityEngine;
public class PackedSprite : MonoBehaviour
{
    public float width;
    public string anim;
    public bool reversed;
    /// <summary>
    /// Only records the animation name and direction, while EZ GUI's PackedSprite also plays the
    /// animation's frames.
    /// </summary>
    public void PlayAnim(string n) { anim = n; reversed = false; }
    public void PlayAnimInReverse(string n) { anim = n; reversed = true; }
}
public class SpriteText : MonoBehaviour
{
    public string Text;
    public float characterSize = 1;
    public float totalWidth { get { return (Text ?? "").Length * characterSize; } }
}
public class UIButton : MonoBehaviour
{
    public bool controlIsEnabled = true;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;
    public virtual void Tap() { if (controlIsEnabled && scriptWithMethodToInvoke) scriptWithMethodToInvoke.gameObject.SendMessage(methodToInvoke); }
}
public class UIStateToggleBtn : UIButton
{
    public int StateNum;
    public void ToggleState() { StateNum = 1 - StateNum; }
    public override void Tap() { if (controlIsEnabled) { ToggleState(); base.Tap(); } }
}
public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    void Awake() { instance = this; }
    public void UnlockInput() { }
}

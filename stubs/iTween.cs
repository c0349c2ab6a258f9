// Stand-in for iTween (Bob Berkebile, Pixelplacement): only the members Stupid Zombies calls.
using System;
using System.Collections;
using UnityEngine;
public class iTween : MonoBehaviour
{
    public enum LoopType { none, pingPong }
    public enum EaseType { linear }
    Func<Action<float>> makeSetter;
    Action<float> set;
    float elapsed, time;
    bool pong, back;
    string done;
    public static Hashtable Hash(params object[] a)
    {
        Hashtable h = new Hashtable();
        // An odd count of arguments makes this stub throw an index error, while iTween's Hash logs
        // an error and returns null.
        for (int i = 0; i < a.Length; i += 2) h[a[i]] = a[i + 1];
        return h;
    }
    static void AddTween(GameObject go, Hashtable h, Func<Action<float>> m)
    {
        iTween tween = go.AddComponent<iTween>();
        object l = h["looptype"];
        tween.makeSetter = m;
        tween.time = Convert.ToSingle(h["time"]);
        tween.elapsed = -Convert.ToSingle(h["delay"]);
        tween.pong = LoopType.pingPong.Equals(l) || "pingpong".Equals(l);
        tween.done = h["oncomplete"] as string;
    }
    public static void MoveTo(GameObject go, Hashtable h)
    {
        Transform r = go.transform;
        Vector3 b = (Vector3)h["position"];
        AddTween(go, h, () => { Vector3 a = r.position; return p => r.position = a + (b - a) * p; });
    }
    public static void ScaleTo(GameObject go, Vector3 s, float time) { ScaleTo(go, Hash("scale", s, "time", time)); }
    public static void ScaleTo(GameObject go, Hashtable h)
    {
        Transform r = go.transform;
        Vector3 b = (Vector3)h["scale"];
        AddTween(go, h, () => { Vector3 a = r.localScale; return p => r.localScale = a + (b - a) * p; });
    }
    public static void ColorTo(GameObject go, Color c, float time)
    {
        Func<Action<float>> m = () =>
        {
            Renderer[] rs = go.GetComponentsInChildren<Renderer>(true);
            Color[] a = Array.ConvertAll(rs, r => r.material.color);
            return p =>
            {
                for (int i = 0; i < rs.Length; i++)
                {
                    Color f = a[i];
                    rs[i].material.color = new Color(f.r + (c.r - f.r) * p, f.g + (c.g - f.g) * p, f.b + (c.b - f.b) * p, f.a + (c.a - f.a) * p);
                }
            };
        };
        if (time > 0) AddTween(go, Hash("time", time), m); else m()(1);
    }
    void Update()
    {
        if ((elapsed += Time.deltaTime) < 0) return;
        if (set == null) set = makeSetter();
        // Progress here is always linear, while iTween applies the easetype key and falls back to
        // easeOutExpo when none is given.
        if (elapsed + 1e-4f < time) { set(back ? 1 - elapsed / time : elapsed / time); return; }
        set(back ? 0 : 1);
        if (done != null) gameObject.SendMessage(done);
        if (pong) { back = !back; elapsed -= time; } else Destroy(this);
    }
}

// Tween plug-in stand-in: RotateBy and MoveTo run on the target over their time (linearly), then
// send their oncomplete message to their oncompletetarget.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, spring }

    Vector3 from, to;
    bool rotating, stopped;
    float time, elapsed;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 amount = (Vector3)args["amount"];
        Launch(target, args, true, target.transform.localEulerAngles, target.transform.localEulerAngles + amount * 360);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false, target.transform.position, (Vector3)args["position"]);
    }

    static void Launch(GameObject target, Hashtable args, bool rotating, Vector3 from, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.rotating = rotating;
        tween.from = from;
        tween.to = to;
        // Only time, oncomplete and oncompletetarget are read here; keys such as easetype, delay
        // and speed are ignored, unlike iTween.
        tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = (args["oncompletetarget"] as GameObject) ?? target;
    }

    public static void Stop()
    {
        foreach (iTween tween in FindObjectsOfType(typeof(iTween)).Cast<iTween>())
        {
            tween.Halt();
        }
    }

    public static void Stop(GameObject target)
    {
        // Tweens on children stop too, whereas iTween's Stop(GameObject) stops only those on the
        // object itself.
        foreach (iTween tween in target.GetComponentsInChildren<iTween>())
        {
            tween.Halt();
        }
    }

    void Halt()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        Vector3 value = Vector3.Lerp(from, to, t);
        if (rotating)
        {
            transform.localEulerAngles = value;
        }
        else
        {
            transform.position = value;
        }
        if (t >= 1)
        {
            Halt();
            if (oncomplete != null && oncompletetarget)
            {
                oncompletetarget.SendMessage(oncomplete);
            }
        }
    }
}

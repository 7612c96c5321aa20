/*
 * Drives one scene object, found by name, for a tracked marker. On detection it places the object,
 * loops its idle clip and shows a tap hint for one second. While active, a left click during idle
 * is mapped by screen region to one of five clips; each clip queues idle again, plays a sound and
 * schedules callbacks that report completion through Root. Losing the marker cancels tweens,
 * pending Invokes and sound, then parks the object far away.
 */
using UnityEngine;

public class MarkerBahaviour13 : MonoBehaviour
{

    private GameObject spiderman;
    private bool isActive;
    /// <summary>
    /// Base delay for the rope callbacks in Update, multiplied by a frame count; for example 18 ×
    /// 0.41666666 ≈ 7.5 s and 23 × 0.41666666 ≈ 9.58 s.
    /// </summary>
    private float keyFrameTime = 0.41666666f;
    // Use this for initialization
    void Start()
    {
        // Looked up once by name, so the object must already be in the scene; onDetectMarker and
        // Update use it without a null check.
        spiderman = GameObject.Find("marker13");
    }

    public void onDetectMarker()
    {
        spiderman.transform.position = new Vector3(-0.1312463f, 0f, 0f);
        spiderman.animation.Play("13_Idle1");

        isActive = true;
        Root.singletonRef.setTapTextVisible(true);
        Root.singletonRef.canShowIndicator = true;
        Root.singletonRef.canShowIndicatorTransparent = false;
        // Hides the tap hint again after one second, unless stopAnimation's CancelInvoke drops the
        // call first.
        Invoke("hideText", 1f);
        hideRope();
    }

    private void hideText()
    {
        Root.singletonRef.setTapTextVisible(false);
    }

    /// <summary>
    /// Scheduled in Update for the length of the chosen shot clip, so Root hears of completion when
    /// that clip ends.
    /// </summary>
    private void finishFirstAnimation()
    {
        isActive = true;
        Root.singletonRef.onFinishAnimation();
    }

    public void onLoseMarker()
    {
        stopAnimation();
        isActive = false;
        Root.singletonRef.canShowIndicator = false;

        if (spiderman)
        {
            // Moves the object out of view instead of disabling it, so the next onDetectMarker
            // only has to set its position again.
            spiderman.transform.position = new Vector3(9999, 9999, 9999);
        }
    }

    public void onReplayAnimation()
    {

    }

    public void stopAnimation()
    {
        iTween.Stop();
        // Drops every pending Invoke on this component, including finishFirstAnimation and the
        // rope calls, so none of them fire after a stop.
        CancelInvoke();
        Root.singletonRef.stopSound();

        isActive = false;
        if (spiderman)
        {
            spiderman.animation.Stop();
        }
    }

    private void hideRope()
    {
    }

    private void showRope()
    {
    }

    void Update()
    {
        if (!isActive)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Taps count only while the idle clip plays, so a tap during a shot clip is ignored
            // until the queued idle resumes.
            if (spiderman.animation.IsPlaying("13_Idle1"))
            {
                Root.singletonRef.setTapTextVisible(false);
                Root.singletonRef.canShowIndicatorTransparent = true;

                // Input.mousePosition starts at the bottom-left, so y above 70% of the height is
                // the top. The branches are tested in order and the first match wins. A tap
                // matching no region only hides the hint.
                if (Input.mousePosition.x > Screen.width * 0.7f && Input.mousePosition.y > Screen.height * 0.7f)
                {
                    spiderman.animation.CrossFade("13_ShootLeft", 0.2f);
                    // Queuing idle after the shot makes the IsPlaying check pass again, which
                    // re-enables taps.
                    spiderman.animation.PlayQueued("13_Idle1");
                    Root.singletonRef.playARSound("Audio/TASM_AR_anim13_shootLEFT");
                    Invoke("showRope", keyFrameTime * 18);
                    Invoke("hideRope", keyFrameTime * 23);
                    Invoke("finishFirstAnimation", spiderman.animation["13_ShootLeft"].length);
                }
                else if (Input.mousePosition.x < Screen.width * 0.3f && Input.mousePosition.y > Screen.height * 0.7f)
                {
                    spiderman.animation.CrossFade("13_ShootRight", 0.2f);
                    spiderman.animation.PlayQueued("13_Idle1");
                    Root.singletonRef.playARSound("Audio/TASM_AR_anim13_shootRIGHT");
                    Invoke("showRope", keyFrameTime * 13);
                    Invoke("hideRope", keyFrameTime * 17);
                    Invoke("finishFirstAnimation", spiderman.animation["13_ShootRight"].length);
                }
                else if (Input.mousePosition.y < Screen.height * 0.5f && Input.mousePosition.x < Screen.width * 0.3f)
                {
                    spiderman.animation.CrossFade("13_ShootDown", 0.2f);
                    spiderman.animation.PlayQueued("13_Idle1");
                    Root.singletonRef.playARSound("Audio/TASM_AR_anim13_shootLOW");
                    Invoke("showRope", keyFrameTime * 10);
                    Invoke("hideRope", keyFrameTime * 17);
                    Invoke("finishFirstAnimation", spiderman.animation["13_ShootDown"].length);
                }
                else if (Input.mousePosition.y > Screen.height * 0.45f && Input.mousePosition.y < Screen.height * 0.7f &&
                         Input.mousePosition.x > Screen.width * 0.3f && Input.mousePosition.x < Screen.width * 0.7f)
                {
                    spiderman.animation.CrossFade("13_Combo", 0.2f);
                    spiderman.animation.PlayQueued("13_Idle1");
                    Root.singletonRef.playARSound("Audio/TASM_AR_anim13_shootCOMBO");
                    Invoke("showRope", keyFrameTime * 18);
                    Invoke("hideRope", keyFrameTime * 23);
                    Invoke("finishFirstAnimation", spiderman.animation["13_Combo"].length);
                }
                else if (Input.mousePosition.y < Screen.height * 0.5f && Input.mousePosition.x > Screen.width * 0.7f)
                {
                    spiderman.animation.CrossFade("13_ShootMiddle", 0.2f);
                    spiderman.animation.PlayQueued("13_Idle1");
                    Root.singletonRef.playARSound("Audio/TASM_AR_anim13_shootTHROW");
                    Invoke("showRope", keyFrameTime * 29);
                    Invoke("hideRope", keyFrameTime * 37);
                    Invoke("finishFirstAnimation", spiderman.animation["13_ShootMiddle"].length);
                }
            }
        }

    }
}

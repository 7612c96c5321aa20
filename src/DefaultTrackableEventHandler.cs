/*
 * Shows or hides one marker's AR content as the TrackableBehaviour on the same object reports
 * status changes, with ani_number choosing which content. Start registers the handler and runs
 * OnTrackingLost, so every child renderer begins hidden. A detected or tracked status sets
 * found_status to TRACKED and calls fun_founded, which acts only on the AR page; there it records
 * ani_number in STATIC.ani_number and runs OnTrackingFound, which sets FOUNDED. While the page is
 * not AR, found_status stays TRACKED and Update retries each frame. Any other status runs
 * OnTrackingLost. Both paths change shared state in STATIC, GLOBAL.pre_global and
 * Root.singletonRef.
 */
using UnityEngine;

public class DefaultTrackableEventHandler : MonoBehaviour,  ITrackableEventHandler{
    
    private TrackableBehaviour mTrackableBehaviour;

    private Transform parent_point;

    /// <summary>
    /// fun_founded sets this to true when the previous STATIC.ani_number differs from this marker's
    /// ani_number, and to false when they match.
    /// </summary>
    private bool changed = false;


    /// <summary>
    /// TRACKED means a found status arrived but the content is not shown yet. FOUNDED means
    /// OnTrackingFound has run. LOST is set by OnTrackingLost.
    /// </summary>
    private enum FOUNDED_STATUS { LOST = 0, TRACKED, FOUNDED };
    private FOUNDED_STATUS found_status;
    /// <summary>
    /// Selects the content in both switches. Values 1 and 4 to 8 use the shared spider_man objects,
    /// and 9 to 13 call a per-marker MarkerBahaviour component.
    /// </summary>
    public int ani_number;


    void Start()
    {

        parent_point = transform.Find("parent_point");

        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        changed = false;
        found_status = FOUNDED_STATUS.LOST;
        // Calling this before any tracking callback disables every child renderer and resets the
        // shared flags, so the marker starts hidden.
        OnTrackingLost();
    }


    void Update()
    {
        // This retry stops once OnTrackingFound sets FOUNDED. It keeps running while the page is
        // not PN_AR, because fun_founded then leaves found_status at TRACKED.
        if (found_status == FOUNDED_STATUS.TRACKED)
        {
            fun_founded();
        }

    }



    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // A repeated status re-shows the scene only when Root.canRedetect is set. It is cleared
        // after every show and every loss, so each permit gives one re-show.
        if (previousStatus == newStatus)
        {
            if (Root.singletonRef.canRedetect)
            {
                if (newStatus == TrackableBehaviour.Status.DETECTED ||
                    newStatus == TrackableBehaviour.Status.TRACKED)
                {
                    found_status = FOUNDED_STATUS.TRACKED;
                    fun_founded();
                }
            }
        }
        else
        {
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED)
            {
                found_status = FOUNDED_STATUS.TRACKED;
                fun_founded();
            }
            else
            {
                // Runs before canRedetect is cleared, so a loss always resets the scene, whatever
                // the permit was.
                OnTrackingLost();
                Root.singletonRef.canRedetect = false;
            }
        }
    }




    private void OnTrackingFound()
    {
        Root.singletonRef.isPlayingBadgeAnimation = false;

        Root.singletonRef.ifMarker6FirstAttack = true;

        Debug.Log("pass:::::::::::::::::OnTrackingFound");

        STATIC.found_key = true;
        // Setting FOUNDED here ends the per-frame retry in Update.
        found_status = FOUNDED_STATUS.FOUNDED;

        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();


        // Enable rendering:
        foreach (Renderer component in rendererComponents)
        {
            // These three renderers were turned off by OnTrackingLost, and this loop leaves them
            // disabled.
            if (component.name != "SpiderMan_rope"
                && component.name != "Web_MD"
                && component.name != "web_MD")
            {
                component.enabled = true;
            }
        }

        Root.singletonRef.onDetectMarker(mTrackableBehaviour.TrackableName);


        GLOBAL.pre_global.function_show_title();


        switch (ani_number)
        {
            // A found marker 4 shows nothing here, although its loss still hides spider man group
            // 1.
            case 4:
                break;



            case 1:
                STATIC.show_or_hide_spider_man(true, 1);

                STATIC.spider_man_1.animation.Play("idle1");
                break;

            // spider_man
            case 6:
            case 7:
                STATIC.show_or_hide_spider_man(true, 1);

                // Reparenting the shared model and zeroing its local pose places it on this
                // marker's anchor, so markers 6 and 7 can reuse one object.
                STATIC.spider_man.transform.parent = parent_point;

                STATIC.spider_man.transform.localPosition = Vector3.zero;
                STATIC.spider_man.transform.localEulerAngles = Vector3.zero;

                // if 6, hide the web and play the start animation
                if (ani_number == 6)
                {

                    STATIC.spider_man.animation.Play("start6");
                    STATIC.renderer_web_6.enabled = false;

                    // CompleteOthers makes idle6 start only after start6 finishes.
                    STATIC.spider_man.animation.PlayQueued("idle6", QueueMode.CompleteOthers);


                }
                else
                {
                    STATIC.play_ani(ani_number, 1);
                }

                break;


            // spider_man and enemy
            case 2:
            case 3:
            case 5:
            case 8:
                // Set to 1 on each found for the two-character cases, and reset to 0 in
                // OnTrackingLost.
                STATIC.two_peoples_ani_status_number = 1;

                STATIC.show_or_hide_spider_man(true, 2);

                STATIC.spider_man_and_enemy.transform.parent = parent_point;
                STATIC.spider_man_and_enemy.transform.localPosition = Vector3.zero;
                STATIC.spider_man_and_enemy.transform.localEulerAngles = Vector3.zero;
                STATIC.play_ani(ani_number, 2);

                break;



            #region BadgeAnimation
            case 9:
                MarkerBahaviour9 markerBahaviour9 = gameObject.GetComponent("MarkerBahaviour9") as MarkerBahaviour9;
                markerBahaviour9.onDetectMarker();
                break;


            case 10:
                MarkerBahaviour10 markerBahaviour10 = gameObject.GetComponent("MarkerBahaviour10") as MarkerBahaviour10;
                markerBahaviour10.onDetectMarker();
                break;


            case 11:
                MarkerBahaviour11 markerBahaviour11 = gameObject.GetComponent("MarkerBahaviour11") as MarkerBahaviour11;
                markerBahaviour11.onDetectMarker();
                break;


            case 12:
                // Unlike the other badge cases, marker 12's component is looked up by object name
                // across the scene. Nothing happens if that object does not exist.
                GameObject spider_man_12 = GameObject.Find("spider_man_12");
                if (spider_man_12)
                {
                    MarkerBahaviour12 markerBahaviour12 = spider_man_12.GetComponent("MarkerBahaviour12") as MarkerBahaviour12;
                    markerBahaviour12.onDetectMarker();
                }
                break;

            case 13:
                MarkerBahaviour13 markerBahaviour13 = gameObject.GetComponent("MarkerBahaviour13") as MarkerBahaviour13;
                markerBahaviour13.onDetectMarker();
                break;

            #endregion
        }

    }

    private void OnTrackingLost()
    {

        Root.singletonRef.isPlayingBadgeAnimation = false;

        STATIC.found_key = false;
        found_status = FOUNDED_STATUS.LOST;

        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();

        // Disable rendering:
        foreach (Renderer component in rendererComponents)
        {
            // Unlike the found path, this disables every renderer, including the rope and web
            // ones.
            component.enabled = false;
        }

        // Each case hides the same group, 1 or 2, that the matching found case showed. Marker 1
        // also calls clear_webs first.
        switch (ani_number)
        {

            case 1:
                STATIC.clear_webs();
                STATIC.show_or_hide_spider_man(false, 1);
                break;

            case 4:
                STATIC.show_or_hide_spider_man(false, 1);
                break;

            case 6:
            case 7:
                STATIC.show_or_hide_spider_man(false, 1);
                break;

            case 2:
            case 3:
            case 5:
            case 8:
                STATIC.show_or_hide_spider_man(false, 2);
                break;



            #region BadgeAnimation
            case 9:
                MarkerBahaviour9 markerBahaviour9 = gameObject.GetComponent("MarkerBahaviour9") as MarkerBahaviour9;
                markerBahaviour9.onLoseMarker();
                break;


            case 10:
                MarkerBahaviour10 markerBahaviour10 = gameObject.GetComponent("MarkerBahaviour10") as MarkerBahaviour10;
                markerBahaviour10.onLoseMarker();
                break;


            case 11:
                MarkerBahaviour11 markerBahaviour11 = gameObject.GetComponent("MarkerBahaviour11") as MarkerBahaviour11;
                markerBahaviour11.onLoseMarker();
                break;


            case 12:
                GameObject spider_man_12 = GameObject.Find("spider_man_12");
                if (spider_man_12)
                {
                    MarkerBahaviour12 markerBahaviour12 = spider_man_12.GetComponent("MarkerBahaviour12") as MarkerBahaviour12;
                    markerBahaviour12.onLoseMarker();
                }
                break;

            case 13:
                MarkerBahaviour13 markerBahaviour13 = gameObject.GetComponent("MarkerBahaviour13") as MarkerBahaviour13;
                markerBahaviour13.onLoseMarker();
                break;

            #endregion
        }

        // The audio and the red light are touched only if those shared objects exist.
        if (STATIC.Root_go)
        {
            STATIC.Root_go.audio.Stop();
        }

        STATIC.stop_ani();

        // clear the ani cancel invoke flag
        STATIC.cancel_global_invoke_key = true;


        //set the 2 peoples play key
        STATIC.two_peoples_ani_status_number = 0;

        if (GLOBAL.pre_global)
        {
            GLOBAL.pre_global.function_CancelInvoke();
        }
        //set the Red_Light_R off
        if (STATIC.Red_Light_R)
        {
            STATIC.Red_Light_R.enabled = false;
        }

        if (Root.singletonRef != null)
        {
            Root.singletonRef.onLoseMarker(mTrackableBehaviour.TrackableName);
        }

    }



    private void fun_founded()
    {
        // Off the AR page nothing is shown and canRedetect is kept, so the Update retry can show
        // the content once the page becomes PN_AR.
        if (Root.singletonRef.pageName == Root.PageName.PN_AR)
        {
            // For example, if marker 2 was shown last and this marker is 6, STATIC.ani_number is
            // 2, so changed becomes true and STATIC.ani_number becomes 6.
            if (STATIC.ani_number == ani_number)
            {
                changed = false;
            }
            else
            {
                changed = true;
            }
            STATIC.ani_number = ani_number;
            OnTrackingFound();

            // Cleared after showing, so a repeated same-status callback does not replay the scene
            // until canRedetect is set again.
            Root.singletonRef.canRedetect = false;
        }
    }



}

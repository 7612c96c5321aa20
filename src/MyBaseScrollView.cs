/*
 * Turns mouse or single-touch drags inside scrollRect into changes of scrollPosition, then keeps
 * the content moving after release. In free mode horizontal motion decays and vertical motion
 * eases to a target; in paged mode horizontal motion eases to a page boundary. handleMouseEvent
 * runs at the start of each Update, records the drag, and on release sets scrollVelocity,
 * destOffset and autoScrollSpeed. The rest of Update reads these values until scrollVelocity
 * returns to zero. OnGUI wraps the virtual showScrollView, which subclasses override to draw, in
 * optionsSkin; pageWidth must be nonzero even with paging off, since integer divisions by it run
 * every frame the button is up.
 */
using UnityEngine;
using System;

public class MyBaseScrollView : ScriptableObject {
    
    const float inertiaDuration = 2500f/1000f;
    public bool isVerticalScorll;
    public bool isHorizontalScorll;
    public bool pageEnabled = false;
    public int pageWidth;
    public GUISkin optionsSkin;
    public int controlID;
    
    private float timeTouchPhaseEnded;
    public Vector2 scrollPosition;
    //the scroll value that snaps to the start of a page when released
    public Vector2 touchUpScrollPosition;
    
    public Rect windowRect;
    public Vector2 contentSize;
    public Rect scrollRect;
    
    protected int pageCount;
    public int currentPage;
    
    protected Vector2 scrollVelocity = Vector2.zero;
    //record the change of vector2 between pressInput and releaseInput
    private Vector2 deltaPosition = Vector2.zero;
    private Vector2 lastTouchPositon = Vector2.zero;
    
    protected float autoScrollSpeed;
    
    //the scroll value to move to
    protected float destOffset;
    
    private Vector2 touchDownPos = Vector2.zero;
    
    private bool isScrolling = false;

    public virtual void Update(){
        handleMouseEvent();
        if(!Input.GetMouseButton(0)){
            // A zero velocity means no motion is pending; the press handler zeroes it, so a
            // free-mode release with under 5 px of final movement leaves the content where it
            // stopped.
            if(scrollVelocity != Vector2.zero){
                //velocity = 0 when time = duration; 
                float lerpPercent = (Time.time - timeTouchPhaseEnded)/inertiaDuration;
                if(pageEnabled){
                    if(isHorizontalScorll){
                        
                        // Each frame covers autoScrollSpeed of the remaining gap, e.g. with 0.2
                        // and 100 px left it moves 20, then 16, then 12.8, until within 1 px where
                        // it snaps; the pace depends on frame rate.
                        scrollPosition.x += (destOffset-scrollPosition.x)*autoScrollSpeed;
                        
                        if(Mathf.Abs(scrollPosition.x-destOffset)<1){
                            scrollVelocity = Vector2.zero;
                            scrollPosition.x = destOffset;
                            autoScrollSpeed = 0.01f;
                            isScrolling = false;
                        }
                        
                        // x is cast to int before dividing, then rounded up past half a page: with
                        // pageWidth 300, x 700 gives 2.33 and stays page 2, while x 780 gives 2.6
                        // and becomes page 3.
                        currentPage = (int)scrollPosition.x/pageWidth;
                        float floatPage = 1.0f*scrollPosition.x/pageWidth;
                        if((floatPage-currentPage)>0.5){
                            currentPage++;
                        }
                    }
                }else{
                    if(isHorizontalScorll){
                        //this is friction
                        float curVelocity = Mathf.Lerp(scrollVelocity.x,0,lerpPercent);
                        scrollPosition.x += curVelocity * Time.deltaTime;    
                    }
                    if(isVerticalScorll){
                        // Vertical motion ignores the size of scrollVelocity and eases toward
                        // destOffset instead.
                        scrollPosition.y += (destOffset-scrollPosition.y)*autoScrollSpeed;
                        if(Mathf.Abs(scrollPosition.y-destOffset)<1){
                            scrollVelocity = Vector2.zero;
                            scrollPosition.y = destOffset;
                            autoScrollSpeed = 0.01f;
                            isScrolling = false;
                        }
                    }
                    if(lerpPercent>=1){
                        scrollVelocity = Vector2.zero;
                    }
                }
            }
            else
        {
                currentPage = (int)scrollPosition.x/pageWidth;
            }
        }
    }

    void handleMouseEvent(){
        Vector2 mousePos = Input.mousePosition;
        // Input.mousePosition starts at the bottom left while GUI rects start at the top left, so
        // y is flipped before testing scrollRect.
        mousePos.y = Screen.height-mousePos.y;//Convert from standard screen to drawing screen
        
        if(scrollRect.Contains(mousePos)){
            if(Input.GetMouseButtonDown(0)){
                scrollVelocity = Vector2.zero;
                deltaPosition = Vector2.zero;
                lastTouchPositon = Input.mousePosition;
                touchDownPos = Input.mousePosition;
            }
            if(Input.GetMouseButton(0)){
                // Horizontal delta is negated so dragging left raises scrollPosition.x; vertical
                // keeps the screen direction, so upward drags raise y.
                deltaPosition.x = -(Input.mousePosition.x - lastTouchPositon.x);
                deltaPosition.y = (Input.mousePosition.y-lastTouchPositon.y);
                if(isHorizontalScorll){
                    scrollPosition.x += deltaPosition.x;
                }
                if(isVerticalScorll){
                    scrollPosition.y += deltaPosition.y;
                }
                lastTouchPositon = Input.mousePosition;
            }
        }
        // With paging on, a release is handled even outside scrollRect, so a swipe that leaves the
        // view still settles on a page.
        if(scrollRect.Contains(mousePos) || pageEnabled){//whether the mousePos is on the scrollRect or not
            if(Input.GetMouseButtonUp(0)){
                isScrolling = true;
                deltaPosition.x = -(Input.mousePosition.x - lastTouchPositon.x);
                deltaPosition.y = (Input.mousePosition.y-lastTouchPositon.y);
                
                if(isHorizontalScorll && Math.Abs(deltaPosition.x)>=5){
                    scrollVelocity.x = (int)(deltaPosition.x/Time.deltaTime); 
                }
                if (isVerticalScorll){
                    //when releaseVelocity is smaller than 5 do nothing so the phase will stay on ended.
                    if(Math.Abs(deltaPosition.y)>=5){
                        scrollVelocity.y = (int)(deltaPosition.y/Time.deltaTime);
                        
                    }
                    // The vertical target lies ten times the last frame's movement ahead, e.g. an
                    // 8 px flick aims 80 px further.
                    destOffset = scrollPosition.y+deltaPosition.y*10;
                    autoScrollSpeed=0.1f;
                }
                // Here ±300 only marks motion as pending, since Update's paged branch reads
                // destOffset and never the velocity's size.
                if(pageEnabled){//for freely rolling list that rolls by page. scroll velocity is different
                    float firstPos = scrollPosition.x/pageWidth;
                    int tfirstPos = (int)scrollPosition.x/pageWidth;  
                    int TNumber = (int)contentSize.x/pageWidth;
                    if((firstPos-tfirstPos)>0.5){//tail
                        scrollVelocity.x = 300;
                    }else{//start
                        scrollVelocity.x = -300;
                    }
                    // Direction is judged from the press point: a left swipe targets the next
                    // page, a right swipe the current page's start, and no net movement keeps the
                    // old destOffset. With pageWidth 480 and contentSize.x 1440, a left swipe
                    // released at x 1000 gives page 2, then 3, clamped below to 960.
                    if(Input.mousePosition.x < touchDownPos.x){
                        tfirstPos ++;
                        destOffset = tfirstPos*pageWidth;
                    }else if(Input.mousePosition.x > touchDownPos.x){
                        destOffset=tfirstPos*pageWidth;
                    }
                    if(tfirstPos >= TNumber){
                        destOffset = (TNumber -1)*pageWidth;
                    }
                    
                    autoScrollSpeed = 0.2f;

                }

                // Floors the release position to its page start, e.g. x 700 with pageWidth 300
                // gives 600.
                touchUpScrollPosition = scrollPosition;
                int curPage = (int)touchUpScrollPosition.x/pageWidth;
                touchUpScrollPosition.x = curPage*pageWidth;
                timeTouchPhaseEnded = Time.time;
            }
        }
    }

    public void OnGUI(){
        GUISkin oldSkin = GUI.skin;
        GUI.skin = optionsSkin;

        showScrollView(controlID);
        
        GUI.skin = oldSkin;
    }
    
    public virtual void showScrollView(int windowID){
    }

    public void resetScrollPos(){
        currentPage = 0;
        scrollPosition = Vector2.zero;
        scrollVelocity = Vector2.zero;
        lastTouchPositon = Vector2.zero;
        deltaPosition = Vector2.zero;
    }
}

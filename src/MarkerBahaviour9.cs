/*
 * Runs a tap-to-attack sequence on a tracked marker. A character prefab is parked off-screen until
 * detection. Detection places the character, then spawns two enemies on opposite z sides, each
 * with a random animation type from 1 to 5. A raycast tap on either enemy starts a chain of named
 * callbacks: startRotate turns the character, playerRun moves it next to the enemy, playAttack
 * plays the paired attack and hurt clips, and finishAttack hides the enemy and aligns the
 * character with its end pose. One second later a fresh enemy replaces the defeated one. The
 * isActive and isAttacking flags gate taps between these stages.
 */
using UnityEngine;

public class MarkerBahaviour9 : MonoBehaviour
{
    private GameObject spiderman;
    private GameObject enemy1;
    private GameObject enemy2;
    /// <summary>
    /// Enemy picked by the last tap; the whole attack chain reads it and currentAttackIndex.
    /// </summary>
    private GameObject currentEnemy;
    private int currentAttackIndex;
    /// <summary>
    /// Animation type, from 1 to 5, drawn for each enemy slot; it selects the clip names
    /// "9_&lt;type&gt;_Enemy_*" and the "Action0&lt;type&gt;" attack.
    /// </summary>
    private int enemyIndex1;
    private int enemyIndex2;
    private bool isActive = false;

    private GameObject[] enemyCopy = new GameObject[5];
    private const int totalAnimationCount = 5;
    /// <summary>
    /// Stop distance per attack type, indexed by type − 1; the character halts this far short of
    /// the enemy.
    /// </summary>
    private float[] distance = new float[totalAnimationCount];
    private float currentRotateTime = -10f;
    private float maxRotateTime = 0;
    /// <summary>
    /// The sign of x picks the side where the next enemies spawn; stop and lose set it to -1 so the
    /// next spawn uses +0.48.
    /// </summary>
    private Vector3 lastHitPoint = Vector3.zero;
    private bool canShowTapText = true;

    /// <summary>
    /// Set when an attack starts and cleared only by enemyFinishWalk, so taps are ignored until a
    /// replacement enemy has finished walking in.
    /// </summary>
    private bool isAttacking = false;

    private GameObject indicator1;
    private GameObject indicator2;

    /// <summary>
    /// Marks types already drawn; all five are cleared once every type has been used.
    /// </summary>
    private bool[] generateEnemyTypeFlag = new bool[totalAnimationCount];
    private float degree = 0f;


    void Start()
    {
        spiderman = (GameObject)Instantiate(Resources.Load("Prefabs/marker9spiderman"));

        if (spiderman)
        {
            // Spawned once and parked far away until onDetectMarker places it.
            spiderman.transform.position = new Vector3(99999, 0, 0);
        }

        // Loaded prefab kept as a template; generateEnemy instantiates it for each enemy.
        enemyCopy[0] = (GameObject)Resources.Load("Prefabs/9_enemy1");

        distance[0] = 0.55f;//拳1
        distance[1] = 0.6f;//拳2
        distance[2] = 0.6f;//拳3
        distance[3] = 0.55f;//拳4
        distance[4] = 0.25f;//拳5
    }

    public void stopAnimation()
    {
        iTween.Stop();
        CancelInvoke();
        Root.singletonRef.stopSound();
        destroyIndicators();

        isActive = false;

        if (spiderman)
        {
            spiderman.animation.Stop();
        }

        if (enemy1)
        {
            enemy1.animation.Stop();
        }

        if (enemy2)
        {
            enemy2.animation.Stop();
        }
        // Makes the next setEnemyPosition put enemies at x = +0.48.
        lastHitPoint.x = -1;
    }

    public void gotoFrameAnimation(string currentAnimation, float time)
    {
        // Plays then stops the clip so it can be sampled at a chosen point. The time argument is a
        // fraction of the length: 0.5 on a 2 s clip samples at 1 s. Enabling, calling Sample and
        // disabling again poses the character without leaving the clip running.
        spiderman.animation.Play(currentAnimation);
        spiderman.animation.Stop();

        spiderman.animation[currentAnimation].time = spiderman.animation[currentAnimation].length * time;
        spiderman.animation[currentAnimation].enabled = true;
        spiderman.animation.Sample();
        spiderman.animation[currentAnimation].enabled = false;
    }

    void Update()
    {
        if (!isActive)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Root.singletonRef.setTapTextVisible(false);
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (!isAttacking && Physics.Raycast(ray, out hit))
            {
                Debug.Log(hit.collider.tag);
                // Both enemies come from one prefab, so they share this tag; the enemy is told
                // apart by hit z, since enemy1 sits at z +0.48 and enemy2 at −0.48.
                if (hit.collider.tag == "enemy1")
                {
                    destroyIndicators();

                    isAttacking = true;
                    bool check = false;
                    if (hit.point.z > 0)
                    {
                        check = true;
                        currentEnemy = enemy1;
                        currentAttackIndex = enemyIndex1;
                    }
                    else
                    {
                        check = true;
                        currentEnemy = enemy2;
                        currentAttackIndex = enemyIndex2;
                    }

                    if (check)
                    {
                        startRotate();
                    }
                    // Remembered so that replacement enemies spawn on the side opposite a hit with
                    // positive x.
                    lastHitPoint = hit.point;

                }
            }
        }
        if (currentRotateTime >= 0)
        {
            currentRotateTime += Time.deltaTime;
        }
    }

    void setEnemyPosition(GameObject enemy)
    {
        // Enemy1 always sits at z +0.48 and enemy2 at −0.48; x is −0.48 when the last hit had
        // positive x and +0.48 otherwise.
        if (enemy == enemy1)
        {
            if (lastHitPoint.x > 0)
            {

                enemy1.transform.localPosition = new Vector3(-0.48f, 0, 0.48f);
            }
            else
            {
                enemy1.transform.localPosition = new Vector3(0.48f, 0, 0.48f);
            }
        }
        else if (enemy == enemy2)
        {
            if (lastHitPoint.x > 0)
            {
                enemy2.transform.localPosition = new Vector3(-0.48f, 0, -0.48f);
            }
            else
            {
                enemy2.transform.localPosition = new Vector3(0.48f, 0, -0.48f);
            }
        }
        // Points the enemy's local +x axis away from the character; showIndicator offsets along
        // this axis.
        enemy.transform.right = enemy.transform.position - spiderman.transform.position;
    }


    public void onDetectMarker()
    {
        Debug.Log(spiderman.transform.position + "detect");
        spiderman.transform.position = new Vector3(-0.5f, 0, 0);
        spiderman.animation.Play("Idle");

        // The two calls draw types in turn, so both enemies differ unless the type flags reset
        // between the calls.
        generateEnemy(enemy1, 1);
        generateEnemy(enemy2, 2);

        // Both timers use enemy1's type-1 walk length, whatever types were drawn.
        Invoke("enemyFinishWalk", enemy1.animation["9_1_Enemy_Walk"].length);
        Invoke("showIndicator", enemy1.animation["9_1_Enemy_Walk"].length);

        // Allows enemyFinishWalk to show the tap hint once after each detection.
        canShowTapText = true;
    }

    private void showIndicator()
    {
        // Removes any previous markers first, so repeated calls never leave duplicates.
        destroyIndicators();

        indicator1 = (GameObject)Instantiate(Resources.Load("Prefabs/marker13indicator"));
        indicator2 = (GameObject)Instantiate(Resources.Load("Prefabs/marker13indicator"));

        Vector3 indicatorPos = enemy1.transform.position;
        Vector3 indicatorPos1 = enemy2.transform.position;

        // Moves each marker 0.05 back along the enemy's right axis, toward the character, and 0.55
        // up.
        indicatorPos -= enemy1.transform.right * 0.05f;
        indicatorPos1 -= enemy2.transform.right * 0.05f;

        indicatorPos.y += 0.55f;
        indicatorPos1.y += 0.55f;

        indicator1.transform.position = indicatorPos;
        indicator2.transform.position = indicatorPos1;
    }

    private void enemyFinishWalk()
    {
        isActive = true;
        isAttacking = false;
        // The hint shows once after detection; later calls from generateEnemy() skip it.
        if (canShowTapText)
        {
            Root.singletonRef.setTapTextVisible(true);
            canShowTapText = false;
        }
    }

    public void destroyIndicators()
    {
        if (indicator1)
        {
            Destroy(indicator1);
        }

        if (indicator2)
        {
            Destroy(indicator2);
        }
    }

    public void onLoseMarker()
    {
        CancelInvoke();
        stopAnimation();
        Root.singletonRef.stopSound();

        isActive = false;
        if (enemy1)
        {
            Destroy(enemy1);
        }
        if (enemy2)
        {
            Destroy(enemy2);
        }

        destroyIndicators();

        if (spiderman)
        {
            spiderman.transform.position = new Vector3(99999, 0, 0);
            spiderman.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        lastHitPoint.x = -1;
    }

    public void onReplayAnimation()
    {
    }

    void startRotate()
    {
        Vector3 diff = (spiderman.transform.position - currentEnemy.transform.position).normalized;
        // Stop point = enemy position + unit vector toward the character × distance[type − 1]; for
        // type 5 that is 0.25 units short of the enemy.
        diff *= distance[currentAttackIndex - 1];

        Vector3 forDiff = currentEnemy.transform.position - spiderman.transform.position + diff;
        Vector3 forwardVector = spiderman.transform.right;

        forDiff.Normalize();
        forwardVector.Normalize();

        float cosResult = Vector3.Dot(forDiff, forwardVector);

        // Clamped because rounding can push the dot product slightly outside [-1, 1], where Acos
        // returns NaN.
        if (cosResult > 1)
        {
            cosResult = 1;
        }
        if (cosResult < -1)
        {
            cosResult = -1;
        }

        degree = Mathf.Acos(cosResult);
        degree = degree * 180 / Mathf.PI;

        Vector3 cross = Vector3.Cross(forDiff, forwardVector);
        // Acos gives only 0–180°, so the cross product's y sign chooses the turn direction.
        // Example: forDiff (0,0,1) and right (1,0,0) give 90° with cross y = 1, so degree = −90,
        // which turns right onto +z.
        if (cross.y > 0)
        {
            degree = -degree;
        }

        // iTween's RotateBy amount is in whole turns, hence degree / 360; the 0.01 s tween is
        // near-instant and then calls playerRun.
        iTween.RotateBy(spiderman, iTween.Hash("amount", new Vector3(0, degree / 360, 0), "time", 0.01f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "playerRun"));
        spiderman.animation.CrossFade("9_Rotate");
    }

    void playerRun()
    {
        currentRotateTime = -10;
        iTween.Stop(spiderman);
        Vector3 diff = (spiderman.transform.position - currentEnemy.transform.position).normalized;
        diff *= distance[currentAttackIndex - 1];

        Vector3 forDiff = currentEnemy.transform.position - spiderman.transform.position + diff;
        // Recomputes the same stop point. Tween time equals distance, giving a speed of one unit
        // per second: 0.8 units takes 0.8 s before playAttack.
        iTween.MoveTo(spiderman, iTween.Hash("position", currentEnemy.transform.position + diff, "time", forDiff.magnitude, "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear, "oncomplete", "playAttack"));
        spiderman.animation.CrossFade("Run", 0.1f);
    }

    void playEnemyHurt()
    {
        currentEnemy.animation.Play("9_" + currentAttackIndex + "_Enemy_Hurt");
    }

    void playAttack()
    {
        if (currentAttackIndex == 3)
        {
            // Type 3's hurt clip starts 0.45 s after the attack; the other types start it at once.
            Invoke("playEnemyHurt", 0.45f);
        }
        else
        {
            currentEnemy.animation.Play("9_" + currentAttackIndex + "_Enemy_Hurt");
        }

        spiderman.animation.CrossFade("Action0" + currentAttackIndex, 0.1f);
        // finishAttack runs when the character's attack clip ends, using its length.
        Invoke("finishAttack", spiderman.animation["Action0" + currentAttackIndex].length);

        switch (currentAttackIndex)
        {
            case 1:
                Root.singletonRef.playARSound("Audio/TASM_Spidey_5");
                break;
            case 2:
                Root.singletonRef.playARSound("Audio/TASM_Spidey_2");
                break;
            case 3:
            case 4:
            case 5:
                Root.singletonRef.playARSound("Audio/TASM_AR_anim9_" + currentAttackIndex);
                break;
        }
    }

    void delayGenerateEnemy()
    {
        generateEnemy();
    }

    void finishAttack()
    {
        // Hides the defeated enemy; generateEnemy() destroys it one second later.
        currentEnemy.SetActiveRecursively(false);

        // Blocks taps until the replacement finishes walking.
        isActive = false;
        Invoke("delayGenerateEnemy", 1);

        // Signed yaw of the character's forward against world +z; Vector3.Angle is 0–180°, so a
        // negative x component makes it negative.
        float a = Vector3.Angle(new Vector3(0, 0, 1), spiderman.transform.forward);

        if (spiderman.transform.forward.x < 0)
        {
            a = -a;
        }

        Quaternion quat = Quaternion.AngleAxis(a, Vector3.up);
        Vector3 diff = Vector3.zero;

        if (currentAttackIndex == 1)
        {
            diff = new Vector3(1.095558f, 0, -0.3052228f);
        }
        else if (currentAttackIndex == 2)
        {
            diff = new Vector3(2.56983f, 0, 0.2133f);
        }
        else if (currentAttackIndex == 3)
        {
            diff = new Vector3(2.85581f, 0, 0.27505f);
        }
        else if (currentAttackIndex == 4)
        {
            diff = new Vector3(2.82135f, 0, -0.20279f);
        }
        else if (currentAttackIndex == 5)
        {
            diff = new Vector3(0.25921f, 0, 0.001672f);
        }

        // The per-type offset is in the character's facing frame; rotating by the yaw and scaling
        // by 0.2 turns it into a world shift. For type 5 facing +z the shift is about (0.052, 0,
        // 0.0003).
        diff = quat * diff;
        diff *= 0.2f;

        spiderman.animation.CrossFade("End_Idle0" + currentAttackIndex, 0.2f);

        spiderman.transform.position += diff;

        Vector3 vec = spiderman.transform.localEulerAngles;

        // Adds a per-type yaw so the transform matches the end idle pose; types 4 and 5 use the
        // same value.
        switch (currentAttackIndex)
        {
            case 1:
                vec.y += 97.756f;
                break;
            case 2:
                vec.y += -107.642f;
                break;
            case 3:
                vec.y += 108.8219f;
                break;
            case 4:
                vec.y += 159.373f;
                break;
            case 5:
                vec.y += 159.373f;
                break;
        }
        spiderman.transform.localEulerAngles = vec;

        Root.singletonRef.onFinishAnimation();
    }

    void playIdleAnimation()
    {
        spiderman.animation.CrossFade("End_Idle0" + currentAttackIndex, 0.05f);
    }

    void generateEnemy(GameObject e, int targetIndex)
    {
        int index = 0;
        for (; index < totalAnimationCount; ++index)
        {
            // Finds the first unused type; if none is found, all flags are cleared before drawing.
            if (!generateEnemyTypeFlag[index])
            {
                break;
            }
        }
        if (index == totalAnimationCount)
        {
            for (index = 0; index < totalAnimationCount; ++index)
            {
                generateEnemyTypeFlag[index] = false;
            }
        }

        int type;
        do
        {
            // Random.Range with int bounds excludes the maximum, so types run from 1 to 5. Drawing
            // repeats until an unused type appears; with only type 3 free, every other draw is
            // rejected.
            type = Random.Range(1, totalAnimationCount + 1);
        } while (generateEnemyTypeFlag[type - 1]);

        generateEnemyTypeFlag[type - 1] = true;

        // A fresh copy of the template is created; targetIndex decides whether it is stored in
        // enemy1 or enemy2.
        e = (GameObject)Instantiate(enemyCopy[0]);
        if (targetIndex == 1)
        {
            enemy1 = e;
            enemyIndex1 = type;
        }
        else
        {
            enemy2 = e;
            enemyIndex2 = type;
        }

        setEnemyPosition(e);

        e.animation.Play("9_" + type + "_Enemy_Walk");
        // Idle follows the walk clip automatically.
        e.animation.PlayQueued("9_" + type + "_Enemy_Idle");
    }

    void generateEnemy()
    {
        // Replaces the defeated enemy in the same slot, comparing against currentEnemy before the
        // new instance overwrites enemy1 or enemy2.
        Destroy(currentEnemy);
        if (currentEnemy == enemy1)
        {
            generateEnemy(enemy1, 1);
        }
        else if (currentEnemy == enemy2)
        {
            generateEnemy(enemy2, 2);
        }

        // Timed by the new enemy1's type-1 walk clip; enemyFinishWalk then clears isAttacking and
        // re-enables taps.
        Invoke("enemyFinishWalk", enemy1.animation["9_1_Enemy_Walk"].length);
    }
}

/*
 * Runs a swipe-to-push minigame on a track of 15 stones laid along local z, from 0 to maxDistance.
 * A quick vertical swipe sets power. GetRoleMoveResult then simulates the whole slide at once in
 * 0.02 s steps and announces the final stone and whether the far end was hit. FixedUpdate then
 * plays the same motion frame by frame, bouncing at the ends, and updates the stone index, reward
 * frame, stone bumps, spin and progress icon until the speed reaches zero. A swipe is accepted
 * only when allowGame is true, isEnding is false and no move is running.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
public class PushPushMove : MonoBehaviour{
    //最大距离
    float maxDistance = 6.932f;
    //屏幕最大距离
    float progressMaxDistance = 318f;
    //砖块数量
    int stoneNum = 15;
    //砖块宽度
    float stoneWidth = 0.5f;
    public List<GameObject> stones = new List<GameObject>();
   
    float minTime = 0.5f;

    /// <summary>
    /// Starts true and MoveEnd sets it true again, so input stays blocked until other code clears
    /// it.
    /// </summary>
    public bool isEnding = true;
    float power = 1f;
    
    /// <summary>
    /// +1 moves toward maxDistance, -1 back toward 0; each bounce flips it.
    /// </summary>
    int dir = 1;
    
    int rolePosCounter = 0;
    int preRolePosCounter = 0;
    //角色转动角度
    float roleStoneRotateZ = 0;
    //成功定时器
    float dragTimer = 0f;

    bool isDragging;
    bool errorPush;

    //是否撞山
    int isTouchMountain = 0;

    public Transform canvas;
    public Transform role;
    public GameObject rewardFrame;
    public Transform roleStone;
    public Transform penguinGo;
    public GameObject stoneRoot;

    public Animator roleAnimator;

    GameObject speedLineEffect;
    public Transform progressIcon;
    public GameObject rewardFraneCost;
    public GameObject rewardFrameCost1;
    public GameObject rewardFrameCost3;
    //点击位置
    Vector2 startClickPos;
    public bool allowGame;
    Vector2 endClickPos;

    bool isMoving;
    //移动定时器
    float moveTimer;
    float speed = 0f;

    //碰墙拖拉
    float collideDrag;

    void Start(){
        InitGame();
    }

    void OnStart()
    {
      
    }

    public void InitGame()
    {
        dir = 1;
        power = 1f;
        dragTimer = 0f;
        moveTimer = 0f;
        collideDrag = 0f;
        isTouchMountain = 0;
        // 6.932 / 14 ≈ 0.495, which puts stone 0 at z 0 and stone 14 exactly at maxDistance.
        stoneWidth = maxDistance / (stoneNum - 1);
        roleStone.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
        penguinGo.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
        roleStoneRotateZ = 0f;
        stones.Clear();
        for (int i = 0; i < stoneNum; i++)
        {
            // stoneRoot needs at least 15 children, ordered along the track.
            GameObject stone = stoneRoot.transform.GetChild(i).gameObject;
            stones.Add(stone);
        }
        roleAnimator.Play("idle");
        
    }

    public void OnBeginDrag(BaseEventData _eventData)
    {
        PointerEventData eventData = (PointerEventData)_eventData;

        // Marks the whole gesture as rejected, so the matching end event is ignored as well.
        if (isMoving || isEnding || !allowGame)
        {
            errorPush = true;
            return;
        }

        errorPush = false;
        startClickPos = eventData.position;
        isDragging = true;
        dragTimer = 0f;
    }

    public void OnEndPoint(BaseEventData _eventData)
    {
        PointerEventData eventData = (PointerEventData)_eventData;

        if (isMoving || isEnding || errorPush || !allowGame)
        {
            return;
        }

        isDragging = false;

        endClickPos = eventData.position;


        // Only quick swipes count; holding longer than minTime cancels the push, and a swipe with
        // no time between its frames has no speed to give.
        if (dragTimer > minTime || dragTimer <= 0)
        {
            return;
        }

        float dragDistance =  Mathf.Abs(endClickPos.y - startClickPos.y);

        // Scales the swipe to a 640-pixel-high screen: 200 px on a 1280-px screen counts as 100.
        dragDistance *= 640f / Screen.height;

        Debug.Log("Screen.height:" + Screen.height + "    dragDistance:" + dragDistance);
        // 100 units in 0.2 s gives power ≈ 11.1. Speed then starts near 16 and reaches 0 once
        // power × 2.1 / (t + 0.8) ≤ 12, here at t ≈ 1.14 s. A power under about 4.6 gives negative
        // speed at once, so the move ends after its first step.
        power = dragDistance / dragTimer / 45f;
        isMoving = true;
        dir = 1;

        roleAnimator.Play("move");

        Audio.PlayEffect("activity_push_push_penguin_go");

        // Runs before any frame of movement, so listeners learn the landing stone up front. It
        // matches the live motion when the fixed timestep is 0.02 s.
        GetRoleMoveResult();

        EventCenter.Trigger("evt_push_push_move_begin");
    }

    //点击
    public void OnClick(BaseEventData _eventData)
    {
        if (isEnding)
        {
            return;
        }
    }

 
    void FixedUpdate()
    {
        RoleMove();

        TickDragTimer();

        GetRolePosCounter();

        SetRoleStoneRotate();

        SetProgressIconPos();
    }

    void TickDragTimer()
    {
        if (!isDragging)
        {
            return;
        }

        this.dragTimer += Time.deltaTime;
    }

    void GetRoleMoveResult()
    {
        // Locals shadow the fields so the simulation leaves the live state untouched; it starts
        // from the role's current position.
        int dir = 1;
        float speed = 0;
        float movetimer = 0;
        float collidedrag = 0;
        int _rolePosCounter = 0;
        int _isTouchMountain = 0;

        float intervalTime = 0.02f;
        Vector3 rolePosition = this.role.localPosition;

        // The step that makes speed negative is still applied before the loop exits, as in
        // RoleMove.
        while (speed >= 0)
        {
            movetimer += intervalTime;
            speed = (power / (movetimer + 0.8f) * 2.1f - 12f - collidedrag);
            rolePosition += new Vector3(0f, 0f, speed / 30 * intervalTime * dir);

            //碰撞
            if (rolePosition.z > maxDistance && dir > 0 || rolePosition.z < 0 && dir < 0)
            {
                // Only the first hit at the far end counts as touching the mountain; bounces at 0
                // do not.
                if (dir > 0 && _isTouchMountain == 0)
                {
                    _isTouchMountain = 1;
                }

                dir = -dir;
                collidedrag += 10f;
            }

            // The 0.2 offset moves the index up early: z = 1.0 gives 1.2 / 0.495 ≈ 2.42, so stone
            // 2.
            _rolePosCounter = Mathf.FloorToInt((rolePosition.z + 0.2f) / stoneWidth);
        }

        EventCenter.Trigger("evt_push_push_move_result", _rolePosCounter, _isTouchMountain);

        Debug.Log("push  _rolePosition:" + rolePosition + "      _rolePosCounter:" + _rolePosCounter);
    }

    void RoleMove()
    {
        if (!isMoving)
        {
            return;
        }

        this.moveTimer += Time.deltaTime;

        speed = (power / (this.moveTimer + 0.8f) * 2.1f - 12f - collideDrag);
        this.role.localPosition += new Vector3(0f, 0f, speed / 30 * Time.deltaTime * dir);

        // The speed lines appear once speed passes 80 and are removed below 80; exactly 80 leaves
        // them as they are.
        if (speed > 80)
        {
            if(speedLineEffect == null)
            {
                speedLineEffect = Asset.LoadPrefab(canvas, "ui_push_push", "push_push_line", true);
            }
        }
        if (speed < 80)
        {
            if (speedLineEffect != null)
            {
                Destroy(speedLineEffect);
            }
        }

        // Collision handling below still runs in the same frame after the move has ended.
        if (speed <= 0)
        {
            MoveEnd();
            Debug.Log("rolePosition:" + role.localPosition);
        }

        //碰撞
        if (this.role.localPosition.z > maxDistance && dir > 0 || this.role.localPosition.z < 0 && dir < 0)
        {
            if (dir > 0 && isTouchMountain == 0)
            {
                EventCenter.Trigger("evt_push_push_touch_mountain");

                isTouchMountain = 1;
            }

            dir = -dir;
            this.collideDrag += 10;
        }
    }

    void MoveEnd()
    {
        this.isMoving = false;
        this.isEnding = true;

        // RoleMove runs before GetRolePosCounter in FixedUpdate, so this index comes from the
        // previous tick.
        EventCenter.Trigger("evt_push_push_move_end", rolePosCounter, isTouchMountain);

        roleAnimator.Play("jump");

        Vector3 endV = new Vector3(-90, 0, 0);

        // Turns the penguin back to its resting rotation over 0.7 s.
        penguinGo.DORotate(endV, 0.7f);

        Debug.Log("push  rolePosition:" + role.localPosition + "      rolePosCounter:" + rolePosCounter);
    }

    void ShowEffect()
    {
        GameObject chooseEffect = Asset.LoadPrefab(this.transform, "ui_push_push", "push_push_choose", true);

        float posZ = rolePosCounter * stoneWidth;

        chooseEffect.transform.localPosition = new Vector3(0f, 0f, posZ);
        Destroy(chooseEffect, 4f);
    }

    void GetRolePosCounter()
    {
        float positionZ = role.localPosition.z;
        this.rolePosCounter = Mathf.FloorToInt((positionZ + 0.2f) / stoneWidth);

        SetRewardFrame();
        SetStoneAnimation();
    }

    void SetRewardFrame()
    {
        float posZ = rolePosCounter * stoneWidth;
        rewardFrame.transform.localPosition = new Vector3(0f, 0f, posZ);

        // The cost markers are updated only while rewardFraneCost is active. cost3 hides on stone
        // 0 and cost1 on stone 14, the two ends.
        if (rewardFraneCost.activeSelf)
        {
            if (rolePosCounter == 0)
            {
                rewardFrameCost3.SetActive(false);
            }
            else
            {
                rewardFrameCost3.SetActive(true);
            }

            if(rolePosCounter == 14)
            {
                rewardFrameCost1.SetActive(false);
            }
            else
            {
                rewardFrameCost1.SetActive(true);
            }
        }
    }

    void SetRoleStoneRotate()
    {
        if (!isMoving)
        {
            return;
        }
        // The spin slows over time: about 13.6° per tick at t = 0.02 and 2.5° at t = 1.
        roleStoneRotateZ += 3f / (moveTimer + 0.2f);

        Vector3 euler = new Vector3(-90f, 0f, roleStoneRotateZ);
        roleStone.localRotation = Quaternion.Euler(euler);
        penguinGo.localRotation = Quaternion.Euler(euler);
    }

    void SetStoneAnimation()
    {
        if (!isMoving)
        {
            return;
        }
        // A stone bumps only when the role enters a new stone; past either end of the track (a
        // fast push overshoots before it bounces back) there is none to bump.
        if (preRolePosCounter != rolePosCounter && rolePosCounter >= 0 && rolePosCounter < stones.Count)
        {
            // Bump height shrinks over time, from about 0.05 at the start.
            float itemPosY = 0.5f / (moveTimer + 10f);

            Vector2 bump = new Vector2(0f, itemPosY);

            GameObject stone = stones[rolePosCounter];

            GAction down = GAction.MoveBy(0.4f, -bump);

            GAction up = GAction.MoveBy(0.4f, bump);


            stone.RunAction(GAction.Sequence(down, up));

            // Each stone index plays its own clip, named by suffix.
            Audio.PlayEffect("activity_push_push_push_" + rolePosCounter);
        }
        preRolePosCounter = rolePosCounter;
    }

    void SetProgressIconPos()
    {
        // Linear map from the track to the bar: halfway along the track puts the icon at 159.
        float posZ = role.localPosition.z / maxDistance * progressMaxDistance;
        progressIcon.localPosition = new Vector3(0f, posZ, 0f);
    }
}
}

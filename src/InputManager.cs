/*
 * Turns touch events into paddle moves. Each finger that lands outside the UI joins the queue for
 * the half it touched. Only the head of a queue steers that half's paddle, and when the head
 * lifts, the next queued finger takes over. Every touch is also passed to FingerMove for
 * look-around camera control.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputManager : MonoBehaviour
{
    public static InputManager Instance;
    public Camera uiCamera;

    AbsGame game;
    int uilayer;
    bool isTwoPlayer;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        uilayer = LayerMask.NameToLayer("UI");
        game = AbsGame.Instance;
        // Two-player mode means levelId 2 on a Game; it decides whether the head of the top queue
        // can move the top paddle.
        isTwoPlayer = AbsGame.Instance is Game && AbsGame.builder.levelId == 2;

    }


    private Queue<FingerGestures.Finger> downQueue = new Queue<FingerGestures.Finger>();
    private Queue<FingerGestures.Finger> upQueue = new Queue<FingerGestures.Finger>();
    void OnFingerDown(FingerDownEvent e)
    {
        if (HitUI(e.Position))
        {
            return;
        }
        if (game.isUpFinger(e.Position))
        {
            if (upQueue.Count == 0 || upQueue.Peek() != e.Finger)
            {
                upQueue.Enqueue(e.Finger);
                PrintQueue(true);
                // Only the first finger in a queue sends the Start move; later fingers wait until
                // the head is removed.
                if (upQueue.Count == 1)
                {
                    game.MovePlayer(AbsGame.UpPlayerID, e.Position, MoveState.Start);
                }
            }
        }
        else
        {

            if (downQueue.Count == 0 || downQueue.Peek() != e.Finger)
            {
                downQueue.Enqueue(e.Finger);
                PrintQueue(true);
                if (downQueue.Count == 1)
                {
                    game.MovePlayer(AbsGame.DownPlayerID, e.Position, MoveState.Start);
                }
            }
        }
        game.FingerMove(e.Position, MoveState.Start);
    }
    void OnFingerMove(FingerMotionEvent e)
    {
        var finger = e.Finger;
        if (HitUI(finger.Position))
        {
            return;
        }
        game.FingerMove(e.Position, MoveState.Update);
        if (isTwoPlayer)
        {
            // In two-player mode, a head finger that crosses the centre line stops steering until
            // it returns to its own half.
            if (downQueue.Count > 0 && finger == downQueue.Peek() && !game.isUpFinger(e.Position))
            {
                game.MovePlayer(AbsGame.DownPlayerID, e.Position);

            }
            else if (upQueue.Count > 0 && finger == upQueue.Peek() && game.isUpFinger(e.Position))
            {
                game.MovePlayer(AbsGame.UpPlayerID, e.Position);
            }
        }
        else
        {
            // In single-player mode the bottom head finger steers from anywhere on screen, and
            // MovePlayer holds the paddle at z 0 or below.
            if (downQueue.Count > 0 && finger == downQueue.Peek())
            {
                game.MovePlayer(AbsGame.DownPlayerID, e.Position);
            }
        }
    }

    public void ResetAll() { 
        upQueue.Clear();
        downQueue.Clear();
    }

    void OnFingerUp(FingerUpEvent e)
    {

        game.FingerMove(e.Position, MoveState.Stop);

        // The heads are read before removal, so the code below can tell whether the lifted finger
        // was steering.
        FingerGestures.Finger dtop = downQueue.Count > 0 ? downQueue.Peek() : null;
        FingerGestures.Finger utop = upQueue.Count > 0 ? upQueue.Peek() : null;

        // The down queue is searched first; the up queue is searched only if the finger was not in
        // the down queue.
        if (!DeleteInQueue(ref downQueue, e.Finger))
        {
            DeleteInQueue(ref upQueue, e.Finger);
        }
        PrintQueue(false);
        // The queues are updated even over the UI, so a finger lifted on a button still leaves its
        // queue; only the paddle calls are skipped.
        if (HitUI(e.Position))
            return;


        if (null != dtop && e.Finger == dtop)
        {
            // The next finger in line takes over with a Start move at its current position; with
            // no finger left, the paddle gets a Stop.
            if (downQueue.Count > 0)
            {
                game.MovePlayer(AbsGame.DownPlayerID, downQueue.Peek().Position, MoveState.Start);
            }
            else
            {

                game.MovePlayer(AbsGame.DownPlayerID, e.Position, MoveState.Stop);
            }

        }
        if (null != utop && e.Finger == utop)
        {
            if (upQueue.Count > 0)
            {
                game.MovePlayer(AbsGame.UpPlayerID, upQueue.Peek().Position, MoveState.Start);
            }
            else
            {
                game.MovePlayer(AbsGame.UpPlayerID, e.Position, MoveState.Stop);
            }
        }
    }

    bool Contain(FingerGestures.Finger finger)
    {
        foreach (var queued in downQueue)
        {
            if (queued.Index == finger.Index)
            {
                return true;
            }
        }
        return false;
    }
    private void PrintQueue(bool en)
    {
    }

    /// <summary>
    /// 删除手指队列中对应的手指
    /// </summary>
    bool DeleteInQueue(ref Queue<FingerGestures.Finger> queue, FingerGestures.Finger value)
    {
        // Rebuilds the queue without every entry equal to value or sharing its Index, keeping the
        // order of the rest. ref lets the new queue replace the caller's field. Returns false
        // without change when value is absent.
        if (!queue.Contains(value))
        {
            return false;
        }
        Queue<FingerGestures.Finger> newQueue = new Queue<FingerGestures.Finger>();

        while (queue.Count > 0)
        {
            if (queue.Peek() != value && queue.Peek().Index != value.Index)
            {
                newQueue.Enqueue(queue.Peek());
            }
            queue.Dequeue();
        }
        queue = newQueue;
        return true;
    }

    //通过射線检测出点击到了Canvas上的UI
    private bool HitUI(Vector2 vetor2)
    {
        var ray = uiCamera.ScreenPointToRay(vetor2);
        RaycastHit hit = new RaycastHit();
        // A hit counts as UI only when the first collider hit by the uiCamera ray is on the UI
        // layer.
        if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.layer == uilayer)
        {
            return true;
        }
        return false;
    }

    public enum MoveState
    {
        Start,
        Stop,
        Update,
        AiMove,
    }

}

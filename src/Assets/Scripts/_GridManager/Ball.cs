/*
 * Animates one ball toward position_End for 0.3 s after StartMove, then snaps it there and has
 * GridManager remove it from its grid. It fires the score callback on arrival, and the go-next
 * callback only when flagged as last ball. Each callback is cleared after it fires, so it runs at
 * most once per setting.
 */
using UnityEngine;

class Ball : MonoBehaviour
{
    private GameEvent goNext;
    public int BallType = 0;
    public int score = 0;
    public bool isLastBall = false;
    public Transform position_End = null;
    private GameEvent onAddScore;
    private GameObject grid;

    private bool isStart = false;
    private float startTime;

    public void SetAddScore(GameEvent addScore)
    {
        onAddScore = addScore;
    }

    private void AddScore()
    {
        if (onAddScore != null)
        {
            onAddScore();
            onAddScore = null;
        }
    }

    public void SetRemoveGoNext(GameEvent next)
    {
        goNext = next;
    }

    private void RemoveGoNext()
    {
        if (goNext != null)
        {
            goNext();
            goNext = null;
        }
    }

    public void StartMove(GameObject grid)
    {
        this.grid = grid;
        // startTime anchors the 0.3 s window checked in Move.
        startTime = Time.time;
        isStart = true;
    }

    private void Move()
    {
        if(isStart)
        {
            if(Time.time - startTime < 0.3f)
            {
                transform.SetAsLastSibling();
                // The lerp factor is the elapsed seconds, so it tops out near 0.3 before the snap.
                // Because each frame starts from the current position, at 0.1 s the ball covers
                // 10% of the remaining distance.
                transform.position = Vector3.Lerp(transform.position, position_End.position, Time.time - startTime);
                // Scale shrinks toward (0, 0.2, 0) by the same factor and is restored to one when
                // the move ends.
                transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(0, 0.2f, 0), Time.time - startTime);
            }
            else
            {
                transform.position = position_End.position;
                transform.localScale = Vector3.one;
                GridManager.Instance.RemoveOneBall(grid);
                AddScore();
                if(isLastBall)
                {
                    isLastBall = false;
                    RemoveGoNext();
                }
                isStart = false;
            }
        }
    }


    private void Update()
    {
        Move();

    }

}

/*
 * Handles a click on one board cell while BallManager accepts clicks. Depending on the active
 * prop, it removes the clicked ball, removes every ball of its type, or swaps two balls. With no
 * prop it selects, deselects, or moves the selected ball to an empty cell. A move updates
 * GridManager's occupied and free lists, its ball-by-grid map and selectGrid, then
 * BallManager.BallToMap animates it. Clearing the board through a removal prop triggers
 * GridManager's map-empty handling.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Grid : RoutingObject
{
	private TweenScale halo;

	private void Awake()
	{
		halo = transform.Find("Halo").GetComponent<TweenScale>();
		gameObject.GetComponent<Button>().onClick.AddListener(GridClick);
	}

	private void GridClick()
	{
		if (BallManager.Instance.isClick)
		{
			ChoiceBall();
		}
	}

	private void ChoiceBall()
	{
		// With no prop active, the prop tweens, hint text and help tips are reset or hidden before
		// the click is handled.
		if (!PropManager.Instance.GetBallProp()
		    && !PropManager.Instance.GetBallTypeProp()
		    && !PropManager.Instance.GetBallChangeBallProp())
		{
			//第一次判断添加上球的缩放动效
			PropManager.Instance.InitPropTwenn();
			//第二次判断关闭提示箭头和文本
			GridManager.Instance.BallTweenScaleClose();
			GridManager.Instance.GoHideText();
			GridManager.Instance.GoHelpTipsClose();
		}

		Dictionary<GameObject, GameObject> dic = GridManager.Instance.BallByGrid;
		GameObject clickGrid = GridManager.Instance.GetGridArray(x, y);
		// A null value means the clicked cell is empty.
		GameObject clickBall = dic[clickGrid];

		if (PropManager.Instance.GetBallProp())
		{
			if (clickBall != null)
			{
				Debug.Log("消除球道具");
				GridManager.Instance.RemoveOneBall(clickGrid);
				PropManager.Instance.InitProp();
				// A pending free use is consumed instead of charging gold.
				if (GameSave.Instance.IsBallPropFree)
				{
					GameSave.Instance.IsBallPropFree = false;
				}
				else
				{
					GameSave.Instance.Gold -= GameDefine.removeBallGold;
				}
				MapEmpty();
			}
		}
		else if (PropManager.Instance.GetBallTypeProp())
		{
			if (clickBall != null)
			{
				Debug.Log("消除球类型道具");
				int ballType = clickBall.GetComponent<Ball>().BallType;
				List<GameObject> allBall = GridManager.Instance.OccupyGridList;
				List<GameObject> sameBall = new List<GameObject>();
				// The clicked ball matches its own type, so it is removed along with the others
				// when its grid is in OccupyGridList.
				for (int i = 0; i < allBall.Count; i++)
				{
					if (ballType == dic[allBall[i]].GetComponent<Ball>().BallType)
					{
						sameBall.Add(allBall[i]);
					}
				}
				for (int i = 0; i < sameBall.Count; i++)
				{
					GridManager.Instance.RemoveOneBall(sameBall[i]);
				}
				PropManager.Instance.InitProp();
				if (GameSave.Instance.IsBallTypePropFree)
				{
					GameSave.Instance.IsBallTypePropFree = false;
				}
				else
				{
					GameSave.Instance.Gold -= GameDefine.removeBallTypeGold;
				}
				MapEmpty();
			}
		}
		else
		{
			if (clickBall != null)
			{
				if (BallManager.Instance.selectBall != null)
				{
					if (clickBall != BallManager.Instance.selectBall)
					{
						// A second, different ball clicked with the swap prop active locks input,
						// records that ball and its grid, and swaps the pair.
						if (PropManager.Instance.GetBallChangeBallProp() && BallManager.Instance.isClick)
						{
							BallManager.Instance.isClick = false;
							BallManager.Instance.changeBall = clickBall;
							GridManager.Instance.changeGrid = clickGrid;
							//交换位置
							BallManager.Instance.ChangeBallPosition();
							//取消交换区分
							PropManager.Instance.InitProp();
						}
						else
						{
							// Without the swap prop, the selection moves to the clicked ball.
							RecoveryBall(BallManager.Instance.selectBall);
							SmallerBall(clickBall);
							GridManager.Instance.selectGrid = clickGrid;
							BallManager.Instance.selectBall = clickBall;
						}
					}
					else
					{
						// Clicking the already selected ball deselects it.
						RecoveryBall(BallManager.Instance.selectBall);
						BallManager.Instance.selectBall = null;
						GridManager.Instance.selectGrid = null;
					}
				}
				else
				{
					SmallerBall(clickBall);
					GridManager.Instance.selectGrid = clickGrid;
					BallManager.Instance.selectBall = clickBall;
				}
			}
			else
			{
				if (BallManager.Instance.selectBall != null)
				{
					OpenHalo();
					// Checkpoint mode, or any difficulty other than 1, requires a path over the
					// move map. At difficulty 1 outside checkpoint mode, the ball may jump
					// straight to any empty cell.
					if (GameDefine.model == GameModel.Checkpoint
					    || GridManager.Instance.difficultyLevel != 1)
					{
						RoutingObject[,] map = GridManager.Instance.GetMoveMap();
						RoutingObject start = GridManager.Instance.selectGrid.GetComponent<RoutingObject>();
						RoutingObject end = clickGrid.GetComponent<RoutingObject>();
						if (Routing.Instance.IsRouting(start, end, map))
						{
							// The found route is appended to routeList for the move animation.
							GridManager.Instance.routeList.AddRange(Routing.Instance.GetRoute());
							
							BallManager.Instance.isClick = false;
							// The source cell becomes free and the target occupied. selectGrid
							// must point at the target before BallToMap runs.
							GridManager.Instance.NoOccupyGridList.Add(GridManager.Instance.selectGrid);
							GridManager.Instance.OccupyGridList.Remove(GridManager.Instance.selectGrid);
							GridManager.Instance.OccupyGridList.Add(clickGrid);
							GridManager.Instance.NoOccupyGridList.Remove(clickGrid);
							
							GridManager.Instance.BallByGrid[GridManager.Instance.selectGrid] = null;
							GridManager.Instance.BallByGrid[clickGrid] = BallManager.Instance.selectBall;
							GridManager.Instance.selectGrid = clickGrid;
							BallManager.Instance.BallToMap();
						}
						else
						{
							// With no path, a message is shown and the selection is dropped.
							GridManager.Instance.GoShowText("不能移动到这个位置");
							GridManager.Instance.GoHelpTips();
							RecoveryBall(BallManager.Instance.selectBall);
							BallManager.Instance.selectBall = null;
							GridManager.Instance.selectGrid = null;
						}
					}
					else
					{ 
						BallManager.Instance.isClick = false;
						GridManager.Instance.NoOccupyGridList.Add(GridManager.Instance.selectGrid);
						GridManager.Instance.OccupyGridList.Remove(GridManager.Instance.selectGrid);
						GridManager.Instance.OccupyGridList.Add(clickGrid);
						GridManager.Instance.NoOccupyGridList.Remove(clickGrid);

						GridManager.Instance.BallByGrid[GridManager.Instance.selectGrid] = null;
						GridManager.Instance.BallByGrid[clickGrid] = BallManager.Instance.selectBall;
						GridManager.Instance.selectGrid = clickGrid;
						BallManager.Instance.BallToMap();
					
					}
					//当道具使用完成，关闭换球道具的球的缩放动效
					if(PropManager.Instance.GetBallChangeBallProp())
					{
						PropManager.Instance.InitProp(); 
					}
				}
			}
		}
	}

	public enum BallType
	{
		Bule,
		Red,
		Green,
		None
	}

	private void SmallerBall(GameObject ball)
	{
		ball.GetComponent<BasicTween>().Play();
	}

	private void RecoveryBall(GameObject ball)
	{
		ball.GetComponent<BasicTween>().Clear();
	}

	private void MapEmpty()
	{
		// Reaching zero after a removal prop means the board is cleared.
		if (GridManager.Instance.OccupyGridList.Count <=0)
		{
			Debug.Log("地图上的球个数小于0");
			GridManager.Instance.GoMapEmpty();
		}
	}

	private void OpenHalo()
	{
		// The halo is reactivated and rewound so every click replays it from the start.
		halo.gameObject.SetActive(true);
		halo.ResetToBeginning();
		halo.PlayForward();
	}
}

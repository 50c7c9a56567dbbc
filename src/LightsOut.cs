/*
 * A lights-out grid puzzle. Setting TouchedNo flips the pressed cell and its up, right, down and
 * left neighbours in lightFlag, then repaints every cell black or white. After that it compares
 * the flags with answerFlag and reports the result to GameManager on every press. A match plays
 * the success sound and disables the grid colliders. Neighbours are found by index arithmetic on a
 * row-major grid, and the configured edge lists stop wrapping past borders.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class LightsOut : MonoBehaviour
{
    [SerializeField]
    [Space(5)]
    protected EscapeGameData.IsPlaySound 正解の音を;

    [SerializeField]
    protected string 正解音名;

    [SerializeField]
    protected EscapeGameData.IsPlaySound 不正解の音を;

    [SerializeField]
    protected string 不正解音名;

    [SerializeField]
    [Space(5)]
    protected BlockSize blockSize;

    [SerializeField]
    protected List<UISprite> grid = new List<UISprite>();

    /// <summary>
    /// The edge lists hold the cell indices on each border; a cell in a list gets no neighbour on
    /// that side.
    /// </summary>
    [SerializeField]
    protected List<int> topedgeNo = new List<int>();

    [SerializeField]
    protected List<int> bottomedgeNo = new List<int>();

    [SerializeField]
    protected List<int> leftedgeNo = new List<int>();

    [SerializeField]
    protected List<int> rightedgeNo = new List<int>();

    protected List<bool> lightFlag = new List<bool>();

    [SerializeField]
    protected List<bool> answerFlag = new List<bool>();

    /// <summary>
    /// Neighbour indices in the order up, right, down, left. 999 marks "no neighbour" and is
    /// restored after every press.
    /// </summary>
    protected int[] crossGridNo = new int[4];

    protected int touchedNo;

    /// <summary>
    /// Setting the index runs the whole flip, repaint and check cycle, so there is no separate
    /// press method.
    /// </summary>
    public int TouchedNo
    {
        set
        {
			touchedNo = value;
            MakeCrossLight();
        }
    }

    [System.Serializable]
    protected struct BlockSize
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// crossGridNo must start filled with 999, or the first press would flip cell 0 as a false
    /// neighbour.
    /// </summary>
    protected virtual void Awake()
    {
        MakeElement();
        ResetGridNo();
    }

    protected virtual void MakeElement()
    {
        for (int i = 0; i < grid.Count; i++)
        {
            lightFlag.Add(false);
        }
    }

    protected virtual bool IsTopSide()
    {
        var result = topedgeNo.Contains(touchedNo);
        return result;
    }

    protected virtual bool IsBottomSide()
    {
        var result = bottomedgeNo.Contains(touchedNo);
        return result;
    }

    protected virtual bool IsLeftSide()
    {
        var result = leftedgeNo.Contains(touchedNo);
        return result;
    }

    protected virtual bool IsRightSide()
    {
        var result = rightedgeNo.Contains(touchedNo);
        return result;
    }

    /// <summary>
    /// Uses blockSize.x as the row width. Example: in a 3-wide grid, pressing 4 (the centre) gives
    /// up 1, right 5, down 7 and left 3. Pressing 0, if it is in the top and left lists, gives only
    /// right 1 and down 3.
    /// </summary>
    protected virtual void CaluculateGridNo()
    {
        if (!IsTopSide())
        {
            crossGridNo[0] = touchedNo - blockSize.x;
        }

        if (!IsRightSide())
        {
            crossGridNo[1] = touchedNo + 1;
        }

        if (!IsLeftSide())
        {
            crossGridNo[3] = touchedNo - 1;
        }

        if (!IsBottomSide())
        {
            crossGridNo[2] = touchedNo + blockSize.x;
        }
    }

    protected virtual void MakeCrossLight()
    {
        CaluculateGridNo();

        if (crossGridNo[0] != 999)
        {
            lightFlag[crossGridNo[0]] = !lightFlag[crossGridNo[0]];
        }

        if (crossGridNo[1] != 999)
        {
            lightFlag[crossGridNo[1]] = !lightFlag[crossGridNo[1]];
        }

        if (crossGridNo[2] != 999)
        {
            lightFlag[crossGridNo[2]] = !lightFlag[crossGridNo[2]];
        }

        if (crossGridNo[3] != 999)
        {
            lightFlag[crossGridNo[3]] = !lightFlag[crossGridNo[3]];
        }

        // The pressed cell itself is always flipped, after its neighbours.
        lightFlag[touchedNo] = !lightFlag[touchedNo];
        LightChangeer();
    }

    protected virtual void LightChangeer()
    {
        for (int i = 0; i < grid.Count; i++)
        {
            if (lightFlag[i])
            {
                grid[i].Black();
            }
            else
            {
                grid[i].White();
            }
        }

        // The check runs before the reset, while the neighbour indices are still set, and the next
        // press starts from all 999s.
        AnswerChecker();
        ResetGridNo();
    }

    protected virtual void ResetGridNo()
    {
        for (int i = 0; i < crossGridNo.Length; i++)
        {
            crossGridNo[i] = 999;
        }
    }

    protected virtual bool IsAllTrueFlag()
    {
        // The grid is solved only when every flag equals answerFlag in the same position, and both
        // lists have the same length.
        var result = lightFlag.SequenceEqual(answerFlag);
        return result;
    }

    protected virtual void AnswerChecker()
    {
        var result = IsAllTrueFlag();

        if (result)
        {
            MatchPanel();
        }

        SendResult(result);
    }

    protected virtual void MatchPanel()
    {
        MatchSE();
        GridInvail();
    }

    protected virtual void MatchSE()
    {
        if (正解の音を == EscapeGameData.IsPlaySound.鳴らす)
        {
			AudioController.Play(正解音名);
		}
    }

    protected virtual void SendResult(bool _result)
    {
        Singleton<EscapeGameData.EscapeGame>.Instance.GameManager.GetAnswerWithTenkey(_result);
    }

    protected virtual void GridInvail()
    {
        for (int i = 0; i < grid.Count; i++)
        {
			grid[i].InVailCollider();
		}
    }
}

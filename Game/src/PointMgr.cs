/*
 * Trophy pairs a difficulty with a player id, gives a combined id string and a point value for
 * each difficulty. PointMgr keeps a private running total that grows through AddPoint.
 */
using UnityEngine;

public class Trophy
{	
	public int PlayerID{
		get;set;
	}

	/// <summary>
	/// Plain string joining: difficulty 2 and player 15 give "215".
	/// </summary>
	public string TotalID{
		get{
			return difficultId.ToString() + PlayerID.ToString();
		}
	}

	/// <summary>
	/// Difficulties 1 to 5 give 1000, 3000, 10000, 30000 and 100000; any other value gives 0.
	/// </summary>
	public int Point{
		get{
			if(difficultId == 1) return 1000;
			if(difficultId == 2) return 3000;
			if(difficultId == 3) return 10000;
			if(difficultId == 4) return 30000;
			if(difficultId == 5) return 100000;
			return 0;
		}
	}

	public int difficultId;
	public bool acquire;

	public Trophy(int difficult,int pId)
	{
		PlayerID = pId;
		difficultId = difficult;
	}

	public Trophy()
	{

	}

	public override string ToString()
	{
		return  string.Format("[Trophy: PlayerID={0}, TotalID={1}, {2}]", PlayerID, TotalID,acquire.ToString());
	}
}
public class PointMgr : MonoBehaviour {
	private int point;

	public void AddPoint(int val)
	{
		point += val;
	}

	public int CalcScore()
	{
		return -1;
	}

	public void AddTrophy(int id)
	{
	}
}

/*
 * Holds one level's number, its experience counters and a Status. The parameterized constructor
 * scales that Status's base HP, ATK and DEF linearly with the level.
 */
using UnityEngine;

public class Level
{
	public Level()
	{
		// currentExp and nextLevelTotalExp keep their default of zero here, and the Status base
		// stats are not set.
		value = 0;
		nextLevelExp = 0;
		status = new Status();
	}
	
	public Level (int value, int currentExp, int nextExp, int totalLevelUpExp)
	{
		this.value = value;
		this.currentExp = currentExp;
		this.nextLevelExp = nextExp;
		this.nextLevelTotalExp = totalLevelUpExp;
		this.status = new Status ();
		// Level 5, for example, gives base HP 20, ATK 15 and DEF 15.
		status.BaseHP = value * 4;
		status.BaseATK = value * 3;
		status.BaseDEF = value * 3;
	}
	public int value { get; private set; }
	public int currentExp { get; private set; }
	public int nextLevelExp { get; private set; }
	public int nextLevelTotalExp { get; private set; }
	public Status status;
}

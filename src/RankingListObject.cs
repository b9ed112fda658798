/*
 * Holds a list of ranking rows with two integers beside it; rankingObjects starts as an empty
 * list, so a new instance can be iterated without a null check.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingListObject {
	[SerializeField]
	private int lastRanking;

	[SerializeField]
	private List<RankingObject> rankingObjects = new List<RankingObject>();

	[SerializeField]
	private int range;

	public int LastRanking { get { return lastRanking; } set { lastRanking = value; } }
	public List<RankingObject> RankingObjects { get { return rankingObjects; } set { rankingObjects = value; } }
	public int Range { get { return range; } set { range = value; } }
}

/*
 * Serializable setting that pairs a GameState with an AdType and an everyLevel count.
 */
using UnityEngine;

[System.Serializable]
public class AdEvents
{
	public GameState gameEvent;
	public AdType adType;
	public int everyLevel;	
}

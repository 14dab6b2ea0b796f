/*
 * Relays three parameterless calls to the matching methods of the linked GameResultPop.
 */
using UnityEngine;

public class ResultStarAni : MonoBehaviour
{
	public GameResultPop m_gameresultpop;
	
	public void NextSartAni()
	{
		m_gameresultpop.ResultStarNext ();
	}
	public void GoldPlusAni()
	{
		m_gameresultpop.RewardGoldSetting ();
	}
	public void starEffect()
	{
		m_gameresultpop.starEffect ();
	}
}

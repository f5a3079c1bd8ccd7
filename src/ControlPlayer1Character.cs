/*
 * Two public fields only: the player's gold and attack damage.
 */
using UnityEngine;

public class ControlPlayer1Character : MonoBehaviour
{
	public double playerGold;
	public double playerAtkDmg;
}

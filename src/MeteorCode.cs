/*
 * An empty script that tags meteor objects for the organizer's list.
 */
using UnityEngine;

public class MeteorCode : MonoBehaviour
{
}

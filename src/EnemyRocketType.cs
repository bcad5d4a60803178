/*
 * Names the three enemy rocket kinds: Falcon, Seagull and Shiva.
 */
using UnityEngine;

public enum EnemyRocketType { Falcon, Seagull, Shiva }

/*
 * Contract for every state component: StateMachine calls Enter, repeatedly starts Process, then
 * calls Exit.
 */
using UnityEngine;
using System.Collections;

public abstract class FiniteState : MonoBehaviour
{
    public bool isRunning { get; set; }

    public abstract void Enter();

    public abstract IEnumerator Process();

    public abstract void Exit();
}

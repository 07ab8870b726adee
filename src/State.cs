/*
 * Base for states run by StateMachine: Init stores the owning machine before calling OnInit, and
 * the protected helpers forward transitions, events, delayed events and coroutines to that
 * machine. TriggerEvent is synchronous, so an event raised inside OnInit or OnEvent is handled
 * before the caller continues.
 */
using System.Collections;
using UnityEngine;

public abstract class State
{
    StateMachine stateMachine;

    protected StateMachine StateMachine
    {
        get { return stateMachine; }
    }

    public void Init(StateMachine stateMachine, params object[] eventParams)
    {
        this.stateMachine = stateMachine;
        OnInit(eventParams);
    }

    public IEventResult HandleEvent(string eventName, params object[] eventParams)
    {
        return OnEvent(eventName, eventParams);
    }

    public void Dispose()
    {
        OnDispose();
    }

    protected abstract void OnInit(params object[] eventParams);
    protected abstract IEventResult OnEvent(string eventName, params object[] eventParams);
    protected abstract void OnDispose();

    protected bool ChangeState<T>(params object[] eventParams) where T : State
    {
        return stateMachine.Init<T>(eventParams);
    }

    protected void TriggerEvent(string eventName, params object[] eventParams)
    {
        StateMachine.Event(eventName, eventParams);
    }

    protected void DelayTriggerEvent(float delay, string eventName, params object[] eventParams)
    {
        StateMachine.DelayEvent(delay, eventName, eventParams);
    }

    /// <summary>
    /// Coroutines run on the machine's attached MonoBehaviour and are dropped when none is
    /// attached.
    /// </summary>
    protected void StartCoroutine(IEnumerator e)
    {
        StateMachine.StartCoroutine(e);
    }
}

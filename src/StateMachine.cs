/*
 * Lazily created singleton that keeps one instance per registered State type, keyed by the type's
 * simple name, and tracks the current one. Init disposes the current state and initialises the new
 * one with the given arguments. Event hands an event to the current state and runs the
 * IEventResult it returns. Coroutines need a MonoBehaviour supplied through Attach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateMachine
{
    Dictionary<string, State> dict = new Dictionary<string, State>();
    Type currentState;
    MonoBehaviour currentMono;

    /// <summary>
    /// Reading this, IsCurrentState or Event requires a prior successful Init, since currentState
    /// starts null.
    /// </summary>
    public string CurrentState
    {
        get { return currentState.Name; }
    }

    private static StateMachine _instance;

    public static StateMachine Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StateMachine();
            }
            return _instance;
        }
    }

    public bool IsCurrentState<T>()
    {
        return typeof(T).Name == currentState.Name;
    }

    public void Attach(MonoBehaviour mono)
    {
        if (mono != null)
        {
            currentMono = mono;
        }
    }

    public void Register<T>() where T : State, new()
    {
        Type type = typeof(T);
        T state = new T();

        // Registering a type again replaces its stored instance with a fresh one.
        if (dict.ContainsKey(type.Name))
        {
            dict[type.Name] = state;
        }

        else
        {
            dict.Add(type.Name, state);
        }
    }

    public bool Init<T>(params object[] eventParams) where T : State
    {
        return Init(typeof(T), eventParams);
    }

    protected bool Init(Type state, params object[] eventParams)
    {
        JZLog.Log("Init:" + state.Name);

        // An unregistered type logs an error and returns false, leaving the current state
        // untouched.
        if (!dict.ContainsKey(state.Name))
        {
            JZLog.LogError("Invalid state name:" + state.Name);
            return false;
        }

        // Re-initialising the current type disposes and then re-inits the same instance.
        if (currentState != null)
        {
            dict[currentState.Name].Dispose();
        }

        currentState = state;
        dict[currentState.Name].Init(this, eventParams);
        return true;
    }


    /// <summary>
    /// 延时触发事件
    /// </summary>
    public void DelayEvent(float delay, string eventName, params object[] eventParams)
    {
        // The callback fires the event and then removes its own tick object.
        DelayRun delayRun = new DelayRun(delay, (e) =>
        {
            Event(eventName, eventParams);
            ZALMERIOEngine.ZALMERIOBaseEngine.RemoveTickObject(e);
        });

        ZALMERIOEngine.ZALMERIOBaseEngine.AddTickObject(delayRun);
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    public bool Event(string eventName, params object[] eventParams)
    {
        JZLog.Log("Event:" + eventName + ",currentState:" + currentState.Name);

        IEventResult result = dict[currentState.Name].HandleEvent(eventName, eventParams);

        // A null result, or one naming the current state, counts as handled and causes no
        // transition.
        if (result == null || result.GetName() == currentState.Name)
        {
            return true;
        }

        return result.Run();
    }

    internal void StartCoroutine(IEnumerator e)
    {
        if (currentMono != null)
        {
            currentMono.StartCoroutine(e);
        }
    }
}

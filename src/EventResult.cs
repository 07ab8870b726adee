/// <summary>
/// Deferred transition to state T: Create captures the event arguments, and Run initialises T on
/// the StateMachine singleton with them; StateMachine.Event skips Run when T is already current.
/// </summary>
public class EventResult<T> : IEventResult where T : State
{    
    object[] values;

    private EventResult(params object[] eventParams)
    {
        this.values = eventParams;
    }

    string IEventResult.GetName()
    {
        return typeof(T).Name;
    }

    System.Type IEventResult.GetType()
    {
        return typeof(T);
    }

    bool IEventResult.Run()
    {
        return StateMachine.Instance.Init<T>(values);
    }

    public static IEventResult Create(params object[] eventParams)
    {
        return new EventResult<T>(eventParams);
    }
}

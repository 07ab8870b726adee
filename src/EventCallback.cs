namespace ZALMERIOEngine.EventListener
{
    /// <summary>
    /// The handler type EventManager stores; one variadic object array carries any event data.
    /// </summary>
    public delegate void EventCallback(params object[] args);
}

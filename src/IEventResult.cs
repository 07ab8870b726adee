/// <summary>
/// The result a state returns from OnEvent, carrying a name, a type and a Run method.
/// </summary>
public interface IEventResult
{
    string GetName();
    System.Type GetType();
    bool Run();
}

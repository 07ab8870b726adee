/// <summary>
/// A Scene subclass with no members of its own.
/// </summary>
public class ActivityScene : Scene
{
}

/// <summary>
/// Creates a single T the first time instance is read and returns that same object on every later
/// read.
/// </summary>
public class ManagerTemplate<T> where T : class, new()
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}

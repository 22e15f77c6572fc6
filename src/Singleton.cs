/// <summary>
/// Creates the shared T with new on the first Instance read and returns that same one thereafter;
/// the getter takes no lock. Subclasses get Unity's Instantiate and Destroy as protected helpers.
/// </summary>
public class Singleton<T> where T : new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    protected static O Instantiate<O>(O original) where O : UnityEngine.Object
    {
        return UnityEngine.Object.Instantiate(original);
    }

    protected static void Destroy(UnityEngine.Object obj)
    {
        UnityEngine.Object.Destroy(obj);
    }
}

using System.Reflection;

static class Loader
{
    /// <summary>Creates the plug-in and calls its private Start(), as the mod loader and the engine do.</summary>
    public static void Start<T>() where T : new()
    {
        var plugin = new T();
        typeof(T).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
    }
}

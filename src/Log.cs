/// <summary>
/// Debug logging that can be switched off (MainContext sets ENABLED)
/// </summary>
public static class Log
{
    public static bool ENABLED = true;

    /// <summary>
    /// Writes the arguments, separated by spaces, to the Unity log
    /// </summary>
    public static void Debug(params object[] args)
    {
        if (!ENABLED)
        {
            return;
        }
        if (args == null)
        {
            UnityEngine.Debug.Log(string.Empty);
            return;
        }
        string[] parts = new string[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            parts[i] = args[i] == null ? "null" : args[i].ToString();
        }
        UnityEngine.Debug.Log(string.Join(" ", parts));
    }
}

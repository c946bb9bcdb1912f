// Stand-in for the Android Native Functions plug-in (global static class AndroidNativeFunctions). The stand-in
// device has no other apps installed, so isInstalledApp answers false for every package.
public static class AndroidNativeFunctions
{
    public static bool isInstalledApp(string packageName)
    {
        return false;
    }
}

using System.Windows;
using System.Runtime.InteropServices;

/// <summary>
/// Access to the licence check library
/// </summary>
public class SoftwareLocking
{
    /// <summary>
    /// The native export is bound by its exact symbol name. It returns the integer code read by
    /// Main.
    /// </summary>
    [DllImport("TELVINIALock.dll", EntryPoint = "?CheckAppLicense@@YAHH@Z")]
    public static extern int CheckAppLicense(int code);
}

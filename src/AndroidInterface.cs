/*
 * Lazily creates one shared wrapper around a static Java class and forwards an exit request to
 * native Android code. Instance uses a lock with a second null check so that concurrent first
 * reads build only one object. ExitGame logs any exception from the native call instead of
 * throwing it.
 */
using UnityEngine;

public class AndroidInterface
{
    private static AndroidInterface _instance;
    private static readonly object locker = new object();

    private AndroidJavaClass androidProxy;

    AndroidInterface()
    {
        androidProxy = new AndroidJavaClass("com.drabenor.xinshijichongci.EventModule.EventManager");
    }

    public static AndroidInterface Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (locker)
                {
                    if (_instance == null)
                    {
                        _instance = new AndroidInterface();
                    }

                }
            }

            return _instance;
        }
    }

    public void ExitGame()
    {
        try
        {
            if (androidProxy != null)
            {
                androidProxy.CallStatic<string>("SendEventToNative", "exitGame", null);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

}

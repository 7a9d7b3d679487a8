/*
 * Lazily creates one shared Android P2P implementation and returns that same object on every later
 * call.
 */
namespace BriraRio.Services;

public static class P2PServiceFactory
{
    private static IP2PService? _instance;

    public static IP2PService GetP2PService()
    {
        if (_instance == null)
        {
            _instance = new Platforms.Android.P2PServiceAndroid();
        }
        return _instance;
    }
}

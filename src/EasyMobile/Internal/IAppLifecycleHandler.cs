namespace EasyMobile.Internal
{
    /// <summary>
    /// Interface for listening to app lifecycle events.
    /// </summary>
    public interface IAppLifecycleHandler
    {
        /// <summary>
        /// These match the names and signatures of Unity's MonoBehaviour lifecycle messages.
        /// </summary>
        void OnApplicationFocus(bool isFocus);
        void OnApplicationPause(bool isPaused);
        void OnApplicationQuit();
    }
}

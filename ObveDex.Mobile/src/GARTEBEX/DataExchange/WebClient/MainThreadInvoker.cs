using System;
using Android.OS;

namespace GARTEBEX.DataExchange.WebClient
{
    /// <summary>
    /// Hands web-service callbacks to the app's main (UI) thread.
    /// </summary>
    public class MainThreadInvoker
    {
        public static readonly MainThreadInvoker Instance = new MainThreadInvoker();

        private Handler _handler;

        public void BeginInvokeOnMainThread(Action action)
        {
            if (_handler == null)
            {
                _handler = new Handler(Looper.MainLooper);
            }
            _handler.Post(action);
        }
    }
}

using System;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// Base of the login: reports the outcome to the login screen through LoginSuccess and
    /// LoginError.
    /// </summary>
    public abstract class Auth
    {
        public static SiProVen Current { get { return SiProVen.Current; } }

        public event Action<string, User> LoginSuccess;

        public event Action<string> LoginError;

        protected void OnSuccess(string message, User user)
        {
            LoginSuccess?.Invoke(message, user);
        }

        protected void OnError(string message)
        {
            LoginError?.Invoke(message);
        }
    }
}

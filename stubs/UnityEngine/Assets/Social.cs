// Stand-in for UnityEngine (Social) and UnityEngine.SocialPlatforms: a sign-in stand-in, nobody is signed in and sign-in answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser s_localUser = new LocalUserStandIn();
        public static ILocalUser localUser => s_localUser;

        sealed class LocalUserStandIn : ILocalUser
        {
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[Social] Authenticate: no sign-in service, answered false");
                callback?.Invoke(false);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

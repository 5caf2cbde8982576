// Stand-in for the PlayFab SDK's error type and the error codes the game tells apart or the
// in-memory backend (PlayFabBackend) answers with.
using System.Collections.Generic;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        Success,
        Unknown,
        InvalidParams,
        NameNotAvailable,
        NotAuthenticated,
        CloudScriptNotFound,
        JavascriptException,
        ItemNotFound,
        UsersAlreadyFriends,
        CouponCodeNotFound,
        CouponAlreadyRedeemed,
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;
    }
}

// Stand-in for the PlayFab SDK's error type and the error codes the game tells apart.
using System.Collections.Generic;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        Success,
        InvalidParams,
        NameNotAvailable,
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;
    }
}

// Stand-in for the PlayFab SDK's error type and error codes, as the game and the API stand-in
// use them.
using System.Collections.Generic;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        Success,
        InvalidParams,
        AccountNotFound,
        NotAuthenticated,
        NameNotAvailable,
        InsufficientFunds,
        UsersAlreadyFriends,
        AccountNotFriends,
    }

    public class PlayFabError
    {
        public int HttpCode;
        public string HttpStatus;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;
        public object CustomData;
    }
}

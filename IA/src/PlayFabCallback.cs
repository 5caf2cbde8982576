using PlayFab;

/// <summary>
/// The answer SaveDataServer gives to one backend request: on success the request's data and the
/// JSON the backend answered, otherwise the backend's error.
/// </summary>
public class PlayFabCallback<T> where T : PlayFabCallbackData
{
    public bool isSuccess;
    public T success;
    public string json;
    public PlayFabError error;

    public PlayFabCallback(T success, string json)
    {
        isSuccess = true;
        this.success = success;
        this.json = json;
    }

    public PlayFabCallback(PlayFabError error)
    {
        isSuccess = false;
        this.error = error;
    }
}

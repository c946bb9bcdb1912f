/// <summary>
/// Load state of an ad view: not requested, loading, loaded or failed.
/// </summary>
public enum AdViewState
{
    NotRequested,
    Loading,
    Loaded,
    LoadFailed,
}

/*
 * The hide-loading tasks pass Null, and SceneLoaderManager reports a hide for Hide: both name the
 * hidden state.
 */
public enum LoadingState
{
    Null = 0,
    Hide = 0,
    Normal = 1,
    Login = 2,
    Reconnect = 3,
}

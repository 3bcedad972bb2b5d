// Stand-in for the client of the game's server. No server can be had here, so Init reports it ready.

public static class ServerManager
{
	public static bool Initialized;

	public static void Init()
	{
		Initialized = true;
	}
}

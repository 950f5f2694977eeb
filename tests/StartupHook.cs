// Test code alone: loaded into the example's process through DOTNET_STARTUP_HOOKS, it makes the
// billing stand-in answer purchases paid.
internal class StartupHook
{
	public static void Initialize()
	{
		IAP.answerPaid = true;
	}
}

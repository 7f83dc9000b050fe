/*
 * The static constructor sets a private flag to false; Initialize has an empty body and never
 * touches it.
 */
namespace DualQrScreen.Startup
{
	internal class ModuleInitializer
	{
		static ModuleInitializer()
		{
			ModuleInitializer.initialized = false;
		}

		public ModuleInitializer()
		{
		}

		internal static void Initialize()
		{
		}

		private static bool initialized;
	}
}

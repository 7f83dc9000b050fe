namespace DualQrScreen.Startup
{
	/// <summary>
	/// Static constructor runs once, before the first use of the type, so initialized starts false.
	/// </summary>
	internal class ModuleInitializer
	{
		static ModuleInitializer()
		{
			ModuleInitializer.initialized = false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ModuleInitializer()
		{
		}

		/// <summary>
		/// NoInlining keeps Initialize as a real call even though its body is empty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		private static bool initialized;
	}
}

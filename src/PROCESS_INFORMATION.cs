/*
 * Holds four 64-bit fields named for process and thread handles and IDs.
 */
namespace DualQrScreen
{
	internal struct PROCESS_INFORMATION
	{
		private long hProcess;

		private long hThread;

		private long dwProcessID;

		private long dwThreadID;
	}
}

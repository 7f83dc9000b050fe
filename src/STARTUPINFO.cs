/*
 * Groups the fields of a process startup record: three strings for reserved, desktop and title,
 * and long or int fields for window position, size, console character counts, fill, flags, show
 * mode and standard handles.
 */
namespace DualQrScreen
{
	internal struct STARTUPINFO
	{
		private long cb;

		private string lpReserved;

		private string lpDesktop;

		private string lpTitle;

		private long dwX;

		private long dwY;

		private long dwXSize;

		private long dwYSize;

		private long dwXCountChars;

		private long dwYCountChars;

		private long dwFillAttribute;

		private long dwFlags;

		private int wShowWindow;

		private int cbReserved2;

		private long lpReserved2;

		private long hStdInput;

		private long hStdOutput;

		private long hStdError;
	}
}

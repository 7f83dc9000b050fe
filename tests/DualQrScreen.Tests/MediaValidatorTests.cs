/*
 * Writes a real 8x8 PNG into a fresh temp folder, plus a copy cut to its first four bytes. It then
 * checks that ValidateMediaFile accepts the whole image, rejects the cut copy with a non-empty
 * message, and rejects an empty path.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DualQrScreen.Common;
using Xunit;

namespace DualQrScreen.Tests
{
	public class MediaValidatorTests
	{
		[Fact]
		public void ValidImagePassesTruncatedAndMissingFail()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dqs-media-" + Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string good = Path.Combine(dir, "good.png");
			using (Bitmap bmp = new Bitmap(8, 8)) bmp.Save(good, ImageFormat.Png);
			string bad = Path.Combine(dir, "bad.png");
			byte[] bytes = File.ReadAllBytes(good);
			// Four bytes keep only the start of the header and no image data.
			File.WriteAllBytes(bad, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });

			// The returned message is the assertion text, so a wrongly rejected file shows why.
			Assert.True(MediaValidator.ValidateMediaFile(good, out string okMessage), okMessage);
			Assert.False(MediaValidator.ValidateMediaFile(bad, out string badMessage));
			Assert.False(string.IsNullOrEmpty(badMessage));
			Assert.False(MediaValidator.ValidateMediaFile("", out _));
		}
	}
}

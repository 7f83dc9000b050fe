// Stand-in for the program's hidden string pools (EncodedStrings, ProtectedStrings,
// btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9, SystemTextTranslator). The real texts are hidden from a
// reader and are not decoded here: every call returns a placeholder made only from its id or key,
// the same for the same argument, so a name built on both sides from one call still matches.
namespace DualQrScreen
{
	public static class EncodedStrings
	{
		public static class Pool
		{
			public static string Get(int id)
			{
				return "#" + id;
			}
		}
	}

	public static class ProtectedStrings
	{
		public static string Get(int id)
		{
			return EncodedStrings.Pool.Get(id);
		}
	}

	public static class btFy13pd5uf4WC4h18
	{
		public static class kgbOBx7BanbFa22Hp9
		{
			public static string ol99ukmDA(int id)
			{
				return EncodedStrings.Pool.Get(id);
			}
		}
	}

	public static class SystemTextTranslator
	{
		public static string Translate(string key)
		{
			return key;
		}
	}
}

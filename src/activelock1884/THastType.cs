/*
 * Declares an embedded COM interop enum of six hash kinds combining SHA1 or MD5 with suffix codes.
 */
using System;
using System.Runtime.InteropServices;

namespace activelock1884
{
	[TypeIdentifier("879115b9-8d7c-43ca-adfe-8b489017bf42", "activelock1884.THastType")]
	[Guid("6C1AFDF7-5CA1-43A4-BE5C-1A4A5917D336")]
	public enum THastType
	{
		/// <summary>
		/// Members take implicit values 0 through 5 in declaration order.
		/// </summary>
		htSHA1AA1,
		htSHA1AA2,
		htMD5AA1,
		htMD5AA2,
		htMD5AB1,
		htMD5AB2
	}
}

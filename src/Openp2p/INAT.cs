/*
 * Binds the Java interface openp2p/NAT for C#. AddPortMapping takes a string, two longs, a string
 * and a long and returns a long. DeletePortMapping takes a string and two longs. Each Register
 * attribute gives the Java method name and its JNI signature.
 */
using BriraRio.Services;
using Java.Lang;

namespace Openp2p
{
	[Android.Runtime.Register("openp2p/NAT", "", "Openp2p.INATInvoker")]
	public interface INAT : Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable
	{

		[Android.Runtime.Register("addPortMapping", "(Ljava/lang/String;JJLjava/lang/String;J)J", "GetAddPortMapping_Ljava_lang_String_JJLjava_lang_String_JHandler:Openp2p.INATInvoker, BriraRio")]
		long AddPortMapping(string p0, long p1, long p2, string p3, long p4);

		[Android.Runtime.Register("deletePortMapping", "(Ljava/lang/String;JJ)V", "GetDeletePortMapping_Ljava_lang_String_JJHandler:Openp2p.INATInvoker, BriraRio")]
		void DeletePortMapping(string p0, long p1, long p2);
	}
}

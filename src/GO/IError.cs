/*
 * Binds the Java interface go/error so its error() method, which returns a string, can be called
 * from C#.
 */
namespace GO;

[Android.Runtime.Register("go/error", "", "GO.IErrorInvoker")]
public interface IError : Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable
{

	[Android.Runtime.Register("error", "()Ljava/lang/String;", "GetErrorHandler:GO.IErrorInvoker, BriraRio")]
	string Error();
}

// Stand-in for Android: the .NET-for-Android runtime pieces (Android.Runtime, Java.Interop, Java.Lang)
// that the openp2p bindings call. A small in-process "JVM" keeps each Java object's fields and each
// Java string under a handle.
using System.Collections.Concurrent;
using Android.Runtime;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { }
        public RegisterAttribute(string name, string signature, string connector) { }
        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    /// <summary>Java strings live in the handle table until their local reference is deleted.</summary>
    public static class JNIEnv
    {
        public static IntPtr NewString(string? text) => text == null ? IntPtr.Zero : Jvm.NewHandle(text);

        public static string? GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            var text = Jvm.Get(handle) as string;
            if (transfer == JniHandleOwnership.TransferLocalRef)
                DeleteLocalRef(handle);
            return text;
        }

        public static void DeleteLocalRef(IntPtr handle) => Jvm.Free(handle);
    }

    internal static class Jvm
    {
        private static readonly ConcurrentDictionary<IntPtr, object> Handles = new();
        private static long _next;

        public static IntPtr NewHandle(object value)
        {
            var handle = (IntPtr)Interlocked.Increment(ref _next);
            Handles[handle] = value;
            return handle;
        }

        public static object? Get(IntPtr handle) => Handles.TryGetValue(handle, out var value) ? value : null;

        public static void Free(IntPtr handle) => Handles.TryRemove(handle, out _);
    }

    /// <summary>The Java side of one bound object: its fields by name, and its reference count.</summary>
    internal sealed class JavaInstance
    {
        public readonly ConcurrentDictionary<string, object?> Fields = new();
        public int Refnum;
    }
}

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    /// <summary>One argument of a Java call: a primitive or an object handle.</summary>
    public readonly struct JniArgumentValue
    {
        internal readonly long Int64;
        internal readonly double Double;
        internal readonly IntPtr Handle;

        public JniArgumentValue(IntPtr handle) { Handle = handle; Int64 = 0; Double = 0; }
        public JniArgumentValue(long value) { Int64 = value; Double = 0; Handle = IntPtr.Zero; }
        public JniArgumentValue(double value) { Double = value; Int64 = 0; Handle = IntPtr.Zero; }
    }

    public sealed class JniType
    {
        internal JniType(JniObjectReference peerReference) { PeerReference = peerReference; }
        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(new JniObjectReference(Jvm.NewHandle(jniPeerTypeName)));
            InstanceMethods = new JniInstanceMethods();
        }

        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }

        /// <summary>
        /// Bean-style Java methods: "setX.(…)V" stores its one argument under X, "getX.(…)" returns it,
        /// "incRefnum.()I" raises the reference count. A field never set reads as null or 0.
        /// </summary>
        public sealed unsafe class JniInstanceMethods
        {
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
                => new(Jvm.NewHandle(new JavaInstance()));

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                var (name, signature) = Split(encodedMember, "set");
                object? value = signature[1] switch
                {
                    'L' => Jvm.Get(parameters[0].Handle),
                    'D' => parameters[0].Double,
                    _ => parameters[0].Int64,
                };
                Instance(self).Fields[name] = value;
            }

            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
                => new(JNIEnv.NewString(Read(encodedMember, self) as string));

            public long InvokeNonvirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
                => Read(encodedMember, self) as long? ?? 0;

            public double InvokeNonvirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
                => Read(encodedMember, self) as double? ?? 0;

            public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                if (encodedMember != "incRefnum.()I")
                    throw new Java.Lang.Exception("NoSuchMethodError: " + encodedMember);
                return Interlocked.Increment(ref Instance(self).Refnum);
            }

            private static object? Read(string encodedMember, IJavaPeerable self)
            {
                var (name, _) = Split(encodedMember, "get");
                return Instance(self).Fields.TryGetValue(name, out var value) ? value : null;
            }

            private static (string Name, string Signature) Split(string encodedMember, string prefix)
            {
                var dot = encodedMember.IndexOf('.');
                if (!encodedMember.StartsWith(prefix) || dot < 0)
                    throw new Java.Lang.Exception("NoSuchMethodError: " + encodedMember);
                return (encodedMember[prefix.Length..dot], encodedMember[(dot + 1)..]);
            }

            private static JavaInstance Instance(IJavaPeerable self)
                => Jvm.Get(self.PeerReference.Handle) as JavaInstance
                   ?? throw new Java.Lang.Exception("NullPointerException: no Java object");
        }
    }
}

namespace Java.Lang
{
    public class Object : IJavaObject, Java.Interop.IJavaPeerable
    {
        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; private set; }

        public Java.Interop.JniObjectReference PeerReference => new(Handle);

        public virtual Java.Interop.JniPeerMembers? JniPeerMembers => null;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        public void Dispose()
        {
            Jvm.Free(Handle);
            Handle = IntPtr.Zero;
        }
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public sealed class Thread
    {
        private Thread(long id) { Id = id; }

        public long Id { get; }

        public static Thread CurrentThread() => new(Environment.CurrentManagedThreadId);
    }
}

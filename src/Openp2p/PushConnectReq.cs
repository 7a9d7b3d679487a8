/*
 * Wraps a Java object of class openp2p/PushConnectReq so managed code can create one and read or
 * write its fields through JNI. Every getter and setter goes through the shared static _members
 * table, which finds a Java method by a name-plus-signature key and calls it nonvirtually on this
 * instance. Numeric fields cross as 64-bit longs, and string fields are converted to and from Java
 * strings. Each temporary local reference is released before the accessor returns. No value is
 * cached on the managed side, so every read goes back to the Java object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Openp2p {

	/// <summary>
	/// Ties this managed type to the Java class name. DoNotGenerateAcw means no Java callable
	/// wrapper is produced, so the Java class must already exist at run time.
	/// </summary>
	[Register("openp2p/PushConnectReq", DoNotGenerateAcw = true)]
	public sealed class PushConnectReq : Java.Lang.Object, GO.Seq.IProxy, GO.Seq.IGoObject {
		/// <summary>
		/// Built once per type and shared by all instances. The class name must match the Java
		/// class exactly, because every method lookup below resolves against it.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers("openp2p/PushConnectReq", typeof(PushConnectReq));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the peer type resolved by _members.
		/// </summary>
		internal static nint class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base class the same member table, so its own JNI calls also resolve against
		/// openp2p/PushConnectReq.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this class's JNI handle and managed type to the
		/// Java.Lang.Object base.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer value says whether this wrapper
		/// takes over the given reference or leaves it with the caller.
		/// </summary>
		internal PushConnectReq(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
		}

		/** Constructor. */
		[Register(".ctor", "()V", "")]
		public unsafe PushConnectReq() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			// If a handle is already set, a Java object is already bound to this wrapper, so no
			// second object is created.
			if (Handle != IntPtr.Zero)
				return;
			// Allocates the Java object for the no-argument constructor signature ()V. The
			// reference it returns is local.
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			// TransferLocalRef makes this wrapper own the object and releases the local reference.
			// This must happen before FinishCreateInstance, which acts on this.
			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the object that is now bound to this wrapper.
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		/// <summary>
		/// J is the JNI code for long, so the value crosses unchanged as a 64-bit integer. The key
		/// string is the method name and its signature joined by a dot.
		/// </summary>
		public unsafe long ConeNatPort {
			[Register("getConeNatPort", "()J", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualInt64Method("getConeNatPort.()J", this, null);
			}
			[Register("setConeNatPort", "(J)V", "")]
			set {
				// A one-slot argument array on the stack that is valid only for this call;
				// stackalloc is why these accessors are unsafe.
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod("setConeNatPort.(J)V", this, args);
			}
		}

		/// <summary>
		/// In every string getter, the Java call returns a local reference. GetString copies it
		/// into a managed string, and TransferLocalRef releases the reference.
		/// </summary>
		public unsafe string From {
			[Register("getFrom", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getFrom.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setFrom", "(Ljava/lang/String;)V", "")]
			set {
				// The setter creates a Java string as a local reference. The finally block deletes
				// it even if the Java call throws, so no local reference is left behind.
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setFrom.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

		public unsafe string FromIP {
			[Register("getFromIP", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getFromIP.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setFromIP", "(Ljava/lang/String;)V", "")]
			set {
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setFromIP.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

		/// <summary>
		/// Typed long rather than bool because the Java accessor uses signature J. Any 64-bit value
		/// passes through without a check.
		/// </summary>
		public unsafe long HasIPv4 {
			[Register("getHasIPv4", "()J", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualInt64Method("getHasIPv4.()J", this, null);
			}
			[Register("setHasIPv4", "(J)V", "")]
			set {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod("setHasIPv4.(J)V", this, args);
			}
		}

		/// <summary>
		/// No range check is made here; the long goes straight to setHasUPNPorNATPMP.
		/// </summary>
		public unsafe long HasUPNPorNATPMP {
			[Register("getHasUPNPorNATPMP", "()J", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualInt64Method("getHasUPNPorNATPMP.()J", this, null);
			}
			[Register("setHasUPNPorNATPMP", "(J)V", "")]
			set {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod("setHasUPNPorNATPMP.(J)V", this, args);
			}
		}

		/// <summary>
		/// Kept as a plain string. This wrapper does no address parsing or validation.
		/// </summary>
		public unsafe string IPv6 {
			[Register("getIPv6", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getIPv6.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setIPv6", "(Ljava/lang/String;)V", "")]
			set {
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setIPv6.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

		/// <summary>
		/// Carried as a long like the other flags, so callers must agree on which values mean what.
		/// </summary>
		public unsafe long IsUnderlayServer {
			[Register("getIsUnderlayServer", "()J", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualInt64Method("getIsUnderlayServer.()J", this, null);
			}
			[Register("setIsUnderlayServer", "(J)V", "")]
			set {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod("setIsUnderlayServer.(J)V", this, args);
			}
		}

		public unsafe string LinkMode {
			[Register("getLinkMode", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getLinkMode.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setLinkMode", "(Ljava/lang/String;)V", "")]
			set {
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setLinkMode.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

		/// <summary>
		/// Meaning is left to callers; the wrapper only moves the long across JNI.
		/// </summary>
		public unsafe long NatType {
			[Register("getNatType", "()J", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualInt64Method("getNatType.()J", this, null);
			}
			[Register("setNatType", "(J)V", "")]
			set {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod("setNatType.(J)V", this, args);
			}
		}

		public unsafe string UnderlayProtocol {
			[Register("getUnderlayProtocol", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getUnderlayProtocol.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setUnderlayProtocol", "(Ljava/lang/String;)V", "")]
			set {
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setUnderlayProtocol.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

		/// <summary>
		/// Each read produces a new managed copy, so changing the returned string does not change
		/// the Java object.
		/// </summary>
		public unsafe string Version {
			[Register("getVersion", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getVersion.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setVersion", "(Ljava/lang/String;)V", "")]
			set {
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setVersion.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

		/// <summary>
		/// Calls Java incRefnum, signature ()I, which returns a 32-bit int, and passes the result
		/// back unchanged.
		/// </summary>
		[Register("incRefnum", "()I", "")]
		public unsafe int IncRefnum() {
			return _members.InstanceMethods.InvokeNonvirtualInt32Method("incRefnum.()I", this, null);
		}
	}
}

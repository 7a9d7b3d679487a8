/*
 * Binds the Java class openp2p/PushConnectRsp to a managed wrapper with get/set properties. Each
 * accessor calls the matching Java getter or setter nonvirtually through the static _members
 * table. Longs travel as raw 64-bit values. Strings are copied between managed and Java form, and
 * their local JNI references are freed within the accessor. The public constructor creates a new
 * Java object, and the internal one adopts a reference that already exists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Openp2p {

	/// <summary>
	/// DoNotGenerateAcw: the Java class is expected to exist already; no Java wrapper class is
	/// emitted for this type.
	/// </summary>
	[Register("openp2p/PushConnectRsp", DoNotGenerateAcw = true)]
	public sealed class PushConnectRsp : Java.Lang.Object, GO.Seq.IProxy, GO.Seq.IGoObject {
		/// <summary>
		/// Shared per-type lookup table. Its Java class name has to match the one in the Register
		/// attribute above.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers("openp2p/PushConnectRsp", typeof(PushConnectRsp));

		/// <summary>
		/// JNI class handle. Resolving it goes through _members, so it is tied to
		/// openp2p/PushConnectRsp.
		/// </summary>
		internal static nint class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members return values from the same _members table, keeping the base
		/// class consistent with this type.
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
		/// Adopts an existing Java reference. Ownership follows transfer, so passing
		/// TransferLocalRef hands the reference to this wrapper.
		/// </summary>
		internal PushConnectRsp(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
		}

		/** Constructor. */
		[Register(".ctor", "()V", "")]
		public unsafe PushConnectRsp() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			// Skips creation when a Java object is already bound, which avoids making and losing a
			// second one.
			if (Handle != IntPtr.Zero)
				return;
			// Creates the Java instance for signature ()V and returns a local reference.
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			// Binds the object before the constructor step runs. FinishCreateInstance needs this
			// to already carry the handle.
			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the no-argument Java constructor on the newly bound object.
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		/// <summary>
		/// Same signature J as the other numeric fields, so the port is a 64-bit long and is not
		/// narrowed to a port range here.
		/// </summary>
		public unsafe long ConeNatPort {
			[Register("getConeNatPort", "()J", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualInt64Method("getConeNatPort.()J", this, null);
			}
			[Register("setConeNatPort", "(J)V", "")]
			set {
				// The argument lives on the stack only for this call, which is why the property is
				// unsafe.
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod("setConeNatPort.(J)V", this, args);
			}
		}

		/// <summary>
		/// The returned local reference is copied into a managed string and released in one step by
		/// GetString with TransferLocalRef.
		/// </summary>
		public unsafe string Detail {
			[Register("getDetail", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getDetail.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setDetail", "(Ljava/lang/String;)V", "")]
			set {
				// Creates a Java string from value. The finally block frees that local reference
				// whether setDetail succeeds or throws.
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setDetail.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

		/// <summary>
		/// A numeric code carried as a long. This wrapper does not interpret it or map it to an
		/// exception.
		/// </summary>
		public unsafe long Error {
			[Register("getError", "()J", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualInt64Method("getError.()J", this, null);
			}
			[Register("setError", "(J)V", "")]
			set {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod("setError.(J)V", this, args);
			}
		}

		/// <summary>
		/// Follows the same string round trip as Detail, against getFrom and setFrom.
		/// </summary>
		public unsafe string From {
			[Register("getFrom", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getFrom.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setFrom", "(Ljava/lang/String;)V", "")]
			set {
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
		/// A flag stored as a long, so any 64-bit value is accepted.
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
		/// No address validation happens here; the text goes straight to setIPv6.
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
		/// The wrapper only moves this long between managed code and Java.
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

		/// <summary>
		/// Each set makes and frees its own Java string. Each get returns a new managed copy.
		/// </summary>
		public unsafe string To {
			[Register("getTo", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getTo.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setTo", "(Ljava/lang/String;)V", "")]
			set {
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setTo.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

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
		/// Returns the Java incRefnum result, signature ()I, as a 32-bit int without changing it.
		/// </summary>
		[Register("incRefnum", "()I", "")]
		public unsafe int IncRefnum() {
			return _members.InstanceMethods.InvokeNonvirtualInt32Method("incRefnum.()I", this, null);
		}
	}
}

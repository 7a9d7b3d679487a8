/*
 * Wraps the Java class openp2p/PushDstNodeOnline, which exposes a single string field, Node, along
 * with a constructor and IncRefnum. Reads and writes are nonvirtual JNI calls made through the
 * shared _members table. String values are copied between managed and Java form, and their local
 * references are freed during each call.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Openp2p {

	[Register("openp2p/PushDstNodeOnline", DoNotGenerateAcw = true)]
	public sealed class PushDstNodeOnline : Java.Lang.Object, GO.Seq.IProxy, GO.Seq.IGoObject {
		private static readonly JniPeerMembers _members = new XAPeerMembers("openp2p/PushDstNodeOnline", typeof(PushDstNodeOnline));

		internal static nint class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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

		internal PushDstNodeOnline(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
		}

		/** Constructor. */
		[Register(".ctor", "()V", "")]
		public unsafe PushDstNodeOnline() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			// Creates no new Java object when a handle is already bound to this wrapper.
			if (Handle != IntPtr.Zero)
				return;
			// The handle must be set before FinishCreateInstance, which runs the ()V constructor
			// on this.
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		/// <summary>
		/// Each get returns a new managed copy. Changing it does not affect the Java object.
		/// </summary>
		public unsafe string Node {
			[Register("getNode", "()Ljava/lang/String;", "")]
			get {
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getNode.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setNode", "(Ljava/lang/String;)V", "")]
			set {
				// The Java string made here is a local reference. The finally block deletes it
				// even if setNode throws.
				nint nativeValue = JNIEnv.NewString(value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeValue);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod("setNode.(Ljava/lang/String;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef(nativeValue);
				}
			}
		}

		/// <summary>
		/// Passes back the int from Java incRefnum, signature ()I.
		/// </summary>
		[Register("incRefnum", "()I", "")]
		public unsafe int IncRefnum() {
			return _members.InstanceMethods.InvokeNonvirtualInt32Method("incRefnum.()I", this, null);
		}
	}
}

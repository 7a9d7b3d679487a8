/*
 * Wraps the Java class openp2p/PushHeader, which offers only a constructor and IncRefnum and no
 * properties. Both reach Java through the shared _members table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Openp2p {

	[Register("openp2p/PushHeader", DoNotGenerateAcw = true)]
	public sealed class PushHeader : Java.Lang.Object, GO.Seq.IProxy, GO.Seq.IGoObject {
		private static readonly JniPeerMembers _members = new XAPeerMembers("openp2p/PushHeader", typeof(PushHeader));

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

		internal PushHeader(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
		}

		/** Constructor. */
		[Register(".ctor", "()V", "")]
		public unsafe PushHeader() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			// If a Java object is already bound, creation is skipped. Otherwise the object is
			// allocated, bound with TransferLocalRef, and then constructed, in that order.
			if (Handle != IntPtr.Zero)
				return;
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		/// <summary>
		/// Nonvirtual call to Java incRefnum with signature ()I. The int result is returned
		/// unchanged.
		/// </summary>
		[Register("incRefnum", "()I", "")]
		public unsafe int IncRefnum() {
			return _members.InstanceMethods.InvokeNonvirtualInt32Method("incRefnum.()I", this, null);
		}
	}
}

/*
 * Wraps the Java class openp2p/APPKeySync for managed code over JNI. One shared member table finds
 * the Java class and its methods. The public constructor creates a new Java object and binds it to
 * this wrapper, while the internal constructor adopts a handle that already exists. IncRefnum
 * forwards to the Java incRefnum method on the bound object.
 */
using Android.Runtime;
using Java.Interop;
using Openp2p;
using System;
using GO.Seq;

namespace Openp2p
{
	// Metadata.xml XPath class reference: path="/api/package[@name='openp2p']/class[@name='APPKeySync']"
	[global::Android.Runtime.Register ("openp2p/APPKeySync", DoNotGenerateAcw=true)]
	public sealed class APPKeySync : global::Java.Lang.Object, global::GO.Seq.IProxy {

		/// <summary>
		/// Built once for the type and used by every member below; it finds each Java method by the
		/// name and JNI signature in the member's __id string.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("openp2p/APPKeySync", typeof (APPKeySync));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal APPKeySync (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='openp2p']/class[@name='APPKeySync']/constructor[@name='APPKeySync' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe APPKeySync () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// The handle must be set on this wrapper before FinishCreateInstance, so that call
				// works on the bound Java object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='APPKeySync']/method[@name='incRefnum' and count(parameter)=0]"
		[global::Android.Runtime.Register ("incRefnum", "()I", "")]
		public unsafe int IncRefnum ()
		{
			const string __id = "incRefnum.()I";
		
			// Nonvirtual call, so the openp2p/APPKeySync implementation runs even if a Java
			// subclass overrides it; the int comes back unchanged.
			return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
		}

	}
}

/*
 * Wraps a Java object of class openp2p/NatDetectReq as a sealed managed peer and declares
 * GO.Seq.IProxy. The static _members table resolves the Java class once and then finds each method
 * by its "name.signature" key. The EchoPort and SrcPort accessors and IncRefnum each make one
 * nonvirtual JNI call on the current Handle, so the peer keeps no copy of either value. The public
 * constructor creates a new Java instance, while the internal one wraps a reference that already
 * exists; either way Handle must be set before any member is used.
 */
using Android.Runtime;

namespace Openp2p;

[global::Android.Runtime.Register ("openp2p/NatDetectReq", DoNotGenerateAcw=true)]
public sealed class NatDetectReq : global::Java.Lang.Object, global::GO.Seq.IProxy {

	/// <summary>
	/// Hides the base class_ref with the JNI class handle of openp2p/NatDetectReq taken from
	/// _members, the same class that ThresholdClass reports.
	/// </summary>
	internal new static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Binds the peer to an existing Java reference; transfer decides whether the peer takes that
	/// reference over or leaves the caller's reference as it is.
	/// </summary>
	internal NatDetectReq (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}



	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe NatDetectReq () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// When the base constructor has already given this peer a handle, no second Java object is
		// created.
		if (Handle != IntPtr.Zero)
			return;

		// Creation is split in two: SetHandle with TransferLocalRef takes ownership of the new
		// instance's local reference before FinishCreateInstance ends creation for this peer.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}


	public unsafe long EchoPort {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectReq']/method[@name='getEchoPort' and count(parameter)=0]"
		[Register ("getEchoPort", "()J", "")]
		get {
			return _members.InstanceMethods.InvokeNonvirtualInt64Method ("getEchoPort.()J", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectReq']/method[@name='setEchoPort' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setEchoPort", "(J)V", "")]
		set {
			// The long crosses JNI as a 64-bit J argument, and this wrapper does no range check,
			// so setting 70000 reaches setEchoPort as 70000.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setEchoPort.(J)V", this, __args);
		}
	}

	public unsafe long SrcPort {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectReq']/method[@name='getSrcPort' and count(parameter)=0]"
		[Register ("getSrcPort", "()J", "")]
		get {
			return _members.InstanceMethods.InvokeNonvirtualInt64Method ("getSrcPort.()J", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectReq']/method[@name='setSrcPort' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setSrcPort", "(J)V", "")]
		set {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setSrcPort.(J)V", this, __args);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectReq']/method[@name='incRefnum' and count(parameter)=0]"
	[Register ("incRefnum", "()I", "")]
	public unsafe int IncRefnum ()
	{
		// Returns the int that Java incRefnum gives back; the nonvirtual call reaches exactly that
		// Java method on this peer's handle.
		return _members.InstanceMethods.InvokeNonvirtualInt32Method ("incRefnum.()I", this, null);
	}

	static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("openp2p/NatDetectReq", typeof (NatDetectReq));
}

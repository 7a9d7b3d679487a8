/*
 * Wraps a Java object of class openp2p/NatDetectRsp as a sealed managed peer with one string
 * value, IP, two long values, IsPublicIP and Port, and an IncRefnum call. Every accessor is a
 * single nonvirtual JNI call keyed by "name.signature" through the static _members table. No value
 * is kept on the C# side, so each read fetches the current Java value. The string accessors differ
 * from the long ones because they also manage the JNI local reference of the converted string.
 */
using Android.Runtime;

namespace Openp2p;

[global::Android.Runtime.Register ("openp2p/NatDetectRsp", DoNotGenerateAcw=true)]
public sealed class NatDetectRsp : global::Java.Lang.Object, global::GO.Seq.IProxy {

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

	internal NatDetectRsp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}



	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe NatDetectRsp () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// Returns early when a handle is already present, so an existing Java instance is not
		// replaced by a new one.
		if (Handle != IntPtr.Zero)
			return;

		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}


	public unsafe string? IP {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectRsp']/method[@name='getIP' and count(parameter)=0]"
		[Register ("getIP", "()Ljava/lang/String;", "")]
		get {
			// GetString turns the returned java.lang.String into a .NET string and, with
			// TransferLocalRef, releases the local reference; a null Java result comes back as
			// null, which is why IP is typed string?.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getIP.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectRsp']/method[@name='setIP' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setIP", "(Ljava/lang/String;)V", "")]
		set {
			// NewString makes a new Java string from value and returns a JNI local reference to
			// it. The finally block deletes that reference even when setIP throws, so repeated
			// sets don't pile up entries in the local reference table.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setIP.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe long IsPublicIP {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectRsp']/method[@name='getIsPublicIP' and count(parameter)=0]"
		[Register ("getIsPublicIP", "()J", "")]
		get {
			// IsPublicIP is a long, not a bool: the raw number from getIsPublicIP comes back
			// unchanged, so callers must test the value themselves.
			return _members.InstanceMethods.InvokeNonvirtualInt64Method ("getIsPublicIP.()J", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectRsp']/method[@name='setIsPublicIP' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setIsPublicIP", "(J)V", "")]
		set {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setIsPublicIP.(J)V", this, __args);
		}
	}

	public unsafe long Port {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectRsp']/method[@name='getPort' and count(parameter)=0]"
		[Register ("getPort", "()J", "")]
		get {
			return _members.InstanceMethods.InvokeNonvirtualInt64Method ("getPort.()J", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectRsp']/method[@name='setPort' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setPort", "(J)V", "")]
		set {
			// Port crosses JNI as a 64-bit J value and is passed unchanged, so -1 reaches setPort
			// as -1.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setPort.(J)V", this, __args);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NatDetectRsp']/method[@name='incRefnum' and count(parameter)=0]"
	[Register ("incRefnum", "()I", "")]
	public unsafe int IncRefnum ()
	{
		// Each call crosses JNI and returns the int that the Java incRefnum method produces.
		return _members.InstanceMethods.InvokeNonvirtualInt32Method ("incRefnum.()I", this, null);
	}

	/// <summary>
	/// Built once per type from the JNI name openp2p/NatDetectRsp, which must match the Register
	/// attribute on the class; class_ref, ThresholdClass and every accessor depend on it.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("openp2p/NatDetectRsp", typeof (NatDetectRsp));
}

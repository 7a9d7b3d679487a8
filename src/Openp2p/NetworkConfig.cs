/*
 * Wraps a Java object of class openp2p/NetworkConfig as a sealed managed peer holding three string
 * values, Node, ServerHost and User, three long values, PublicIPPort, ServerPort and
 * ShareBandwidth, and IncRefnum. Every accessor is one nonvirtual JNI call found through the
 * static _members table by its "name.signature" key, so reads always reflect the current Java
 * object. Strings go to Java as local references that are deleted in finally blocks. Long values
 * cross JNI unchanged as 64-bit J values.
 */
using Android.Runtime;

namespace Openp2p;

[global::Android.Runtime.Register ("openp2p/NetworkConfig", DoNotGenerateAcw=true)]
public sealed class NetworkConfig : global::Java.Lang.Object, global::GO.Seq.IProxy {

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
	/// Wraps an existing Java NetworkConfig reference; transfer says whether the peer now owns that
	/// reference.
	/// </summary>
	internal NetworkConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}



	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe NetworkConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A peer whose handle is already set keeps it, and no new Java NetworkConfig is created.
		if (Handle != IntPtr.Zero)
			return;

		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		// FinishCreateInstance comes after SetHandle because it works on this peer, whose Handle
		// now holds the new Java object.
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}


	public unsafe string? Node {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='getNode' and count(parameter)=0]"
		[Register ("getNode", "()Ljava/lang/String;", "")]
		get {
			// GetString converts the Java result and releases its local reference; a null from
			// getNode becomes null here.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getNode.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='setNode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setNode", "(Ljava/lang/String;)V", "")]
		set {
			// NewString creates the Java string passed to setNode; its local reference is deleted
			// in finally even when the call throws.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setNode.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe long PublicIPPort {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='getPublicIPPort' and count(parameter)=0]"
		[Register ("getPublicIPPort", "()J", "")]
		get {
			// The 64-bit result of getPublicIPPort is returned as it is; no narrowing to a 16-bit
			// port happens here.
			return _members.InstanceMethods.InvokeNonvirtualInt64Method ("getPublicIPPort.()J", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='setPublicIPPort' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setPublicIPPort", "(J)V", "")]
		set {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setPublicIPPort.(J)V", this, __args);
		}
	}

	public unsafe string? ServerHost {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='getServerHost' and count(parameter)=0]"
		[Register ("getServerHost", "()Ljava/lang/String;", "")]
		get {
			// ServerHost is read from Java on every access, so setting it and reading it back
			// makes two separate JNI calls.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getServerHost.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='setServerHost' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setServerHost", "(Ljava/lang/String;)V", "")]
		set {
			// The local reference made here belongs to this setter alone and is gone once the
			// finally block has run.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setServerHost.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe long ServerPort {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='getServerPort' and count(parameter)=0]"
		[Register ("getServerPort", "()J", "")]
		get {
			// ServerPort arrives as a Java long; a value such as 27183 comes back as 27183 with no
			// conversion.
			return _members.InstanceMethods.InvokeNonvirtualInt64Method ("getServerPort.()J", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='setServerPort' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setServerPort", "(J)V", "")]
		set {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			// No range check here: setting 70000 or -1 passes that exact number to setServerPort.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setServerPort.(J)V", this, __args);
		}
	}

	public unsafe long ShareBandwidth {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='getShareBandwidth' and count(parameter)=0]"
		[Register ("getShareBandwidth", "()J", "")]
		get {
			// ShareBandwidth is a raw long; this wrapper attaches no unit or limit, so 0 or a
			// negative number reaches Java as it is.
			return _members.InstanceMethods.InvokeNonvirtualInt64Method ("getShareBandwidth.()J", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='setShareBandwidth' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setShareBandwidth", "(J)V", "")]
		set {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setShareBandwidth.(J)V", this, __args);
		}
	}

	public unsafe string? User {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='getUser' and count(parameter)=0]"
		[Register ("getUser", "()Ljava/lang/String;", "")]
		get {
			// A null from getUser is returned as null, which is why the property is typed string?.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getUser.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='setUser' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setUser", "(Ljava/lang/String;)V", "")]
		set {
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setUser.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleting the local reference in finally keeps repeated User sets from filling
				// the JNI local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetworkConfig']/method[@name='incRefnum' and count(parameter)=0]"
	[Register ("incRefnum", "()I", "")]
	public unsafe int IncRefnum ()
	{
		// Returns the int that Java incRefnum produces for this peer's object.
		return _members.InstanceMethods.InvokeNonvirtualInt32Method ("incRefnum.()I", this, null);
	}

	/// <summary>
	/// Built from the JNI name openp2p/NetworkConfig, which must match the Register attribute on
	/// the class; all method keys above are resolved against it.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("openp2p/NetworkConfig", typeof (NetworkConfig));
}

/*
 * Wraps a Java object of class openp2p/NetInfo as a sealed managed peer exposing ten string
 * properties, the two double coordinates Latitude and Longitude, and IncRefnum. Each property
 * reads or writes the Java object through one nonvirtual JNI call, which _members resolves from a
 * "name.signature" key, so the C# peer stores no copy of any field. String setters share one
 * pattern: make a Java string, pass it in a one-slot stackalloc argument array, and delete its
 * local reference in finally. String getters convert the result and release its local reference in
 * a single GetString call. The double accessors pass values straight through with no conversion.
 */
using Android.Runtime;

namespace Openp2p;

[global::Android.Runtime.Register ("openp2p/NetInfo", DoNotGenerateAcw=true)]
public sealed class NetInfo : global::Java.Lang.Object, global::GO.Seq.IProxy {

	/// <summary>
	/// Hides the base class_ref with the JNI class handle of openp2p/NetInfo resolved by _members.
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

	/// <summary>
	/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and which
	/// managed type this peer binds; both come from the same _members table as class_ref.
	/// </summary>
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
	/// Wraps a Java reference that already exists; the transfer value decides whether this peer
	/// takes over ownership of that reference.
	/// </summary>
	internal NetInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}



	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe NetInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A peer that already holds a handle skips creation, so no extra Java NetInfo is made.
		if (Handle != IntPtr.Zero)
			return;

		// The new Java object's local reference is handed to SetHandle with TransferLocalRef,
		// which takes ownership of it; FinishCreateInstance must come after SetHandle because it
		// runs against this peer.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}


	public unsafe global::System.String? ASN {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getASN' and count(parameter)=0]"
		[Register ("getASN", "()Ljava/lang/String;", "")]
		get {
			// Each read of ASN is a fresh JNI call to getASN, so code that reads it several times
			// makes several Java calls; keep it in a local when it's used in a loop.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getASN.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setASN' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setASN", "(Ljava/lang/String;)V", "")]
		set {
			// NewString returns a local reference that this setter owns until the finally block
			// deletes it.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				// The argument array lives on the stack for this call only, with one
				// JniArgumentValue slot for setASN's single String parameter; unlike native_value,
				// it needs no freeing.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setASN.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe global::System.String? ASNOrg {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getASNOrg' and count(parameter)=0]"
		[Register ("getASNOrg", "()Ljava/lang/String;", "")]
		get {
			// The key getASNOrg.()Ljava/lang/String; must match the Java method name and signature
			// exactly, including case, or the lookup in _members fails on the first read rather
			// than at build time.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getASNOrg.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setASNOrg' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setASNOrg", "(Ljava/lang/String;)V", "")]
		set {
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setASNOrg.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Runs even when setASNOrg throws, so the Java string made for the call is always
				// released.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe global::System.String? City {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getCity' and count(parameter)=0]"
		[Register ("getCity", "()Ljava/lang/String;", "")]
		get {
			// A null from Java getCity becomes null here, which is why City is typed as a nullable
			// string.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getCity.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setCity' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setCity", "(Ljava/lang/String;)V", "")]
		set {
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setCity.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe global::System.String? Country {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getCountry' and count(parameter)=0]"
		[Register ("getCountry", "()Ljava/lang/String;", "")]
		get {
			// Only the Handle of the returned reference goes to GetString, which then owns that
			// local reference and releases it after converting the text.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getCountry.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setCountry' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setCountry", "(Ljava/lang/String;)V", "")]
		set {
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setCountry.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe global::System.String? CountryISO {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getCountryISO' and count(parameter)=0]"
		[Register ("getCountryISO", "()Ljava/lang/String;", "")]
		get {
			// The signature ()Ljava/lang/String; means a Java method with no parameters that
			// returns java.lang.String, which is why GetString converts the result.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getCountryISO.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setCountryISO' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setCountryISO", "(Ljava/lang/String;)V", "")]
		set {
			// The signature (Ljava/lang/String;)V means one String parameter and a void return, so
			// the call's result is ignored and only native_value needs cleanup.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setCountryISO.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe global::System.String? Hostname {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getHostname' and count(parameter)=0]"
		[Register ("getHostname", "()Ljava/lang/String;", "")]
		get {
			// Hostname is fetched from Java on every read; a value set through the setter below is
			// visible only through this getter, not through a cached field.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getHostname.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setHostname' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setHostname", "(Ljava/lang/String;)V", "")]
		set {
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setHostname.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe double Latitude {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getLatitude' and count(parameter)=0]"
		[Register ("getLatitude", "()D", "")]
		get {
			// ()D marks a Java double return, read through InvokeNonvirtualDoubleMethod with no
			// conversion, so a Java value of 48.8566 arrives as 48.8566.
			return _members.InstanceMethods.InvokeNonvirtualDoubleMethod ("getLatitude.()D", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setLatitude' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("setLatitude", "(D)V", "")]
		set {
			// No clamping to the -90 to 90 range happens here: setting 123.4 passes 123.4 as a JNI
			// double to setLatitude.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setLatitude.(D)V", this, __args);
		}
	}

	public unsafe double Longitude {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getLongitude' and count(parameter)=0]"
		[Register ("getLongitude", "()D", "")]
		get {
			// Like Latitude, this reads the Java double as it is; no rounding or unit change is
			// applied.
			return _members.InstanceMethods.InvokeNonvirtualDoubleMethod ("getLongitude.()D", this, null);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setLongitude' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("setLongitude", "(D)V", "")]
		set {
			// Same for Longitude and the -180 to 180 range: -200.0 goes to setLongitude as -200.0.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setLongitude.(D)V", this, __args);
		}
	}

	public unsafe global::System.String? PostalCode {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getPostalCode' and count(parameter)=0]"
		[Register ("getPostalCode", "()Ljava/lang/String;", "")]
		get {
			// Postal codes stay strings through this wrapper, so a code with a leading zero such
			// as 01234 keeps it; nothing is parsed into a number.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getPostalCode.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setPostalCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setPostalCode", "(Ljava/lang/String;)V", "")]
		set {
			// Same create, pass, delete sequence as the other string setters; the local reference
			// must not be used after the finally block deletes it.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setPostalCode.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe global::System.String? RegionCode {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getRegionCode' and count(parameter)=0]"
		[Register ("getRegionCode", "()Ljava/lang/String;", "")]
		get {
			// RegionCode and RegionName are read by separate JNI calls, so the two values are
			// fetched one after the other, not as one snapshot.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getRegionCode.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setRegionCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setRegionCode", "(Ljava/lang/String;)V", "")]
		set {
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setRegionCode.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe global::System.String? RegionName {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getRegionName' and count(parameter)=0]"
		[Register ("getRegionName", "()Ljava/lang/String;", "")]
		get {
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getRegionName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setRegionName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setRegionName", "(Ljava/lang/String;)V", "")]
		set {
			// The Java string passed to setRegionName exists as a local reference only for the
			// length of this setter.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setRegionName.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	public unsafe global::System.String? Timezone {
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='getTimezone' and count(parameter)=0]"
		[Register ("getTimezone", "()Ljava/lang/String;", "")]
		get {
			// Timezone comes back as whatever text the Java getter returns; no conversion to a
			// .NET TimeZoneInfo happens here.
			return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getTimezone.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='setTimezone' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setTimezone", "(Ljava/lang/String;)V", "")]
		set {
			// value is turned into a Java string before the try block, so the finally block always
			// has a reference to delete.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setTimezone.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='NetInfo']/method[@name='incRefnum' and count(parameter)=0]"
	[Register ("incRefnum", "()I", "")]
	public unsafe int IncRefnum ()
	{
		// Returns the int produced by Java incRefnum, called nonvirtually on this peer's handle
		// like every property accessor.
		return _members.InstanceMethods.InvokeNonvirtualInt32Method ("incRefnum.()I", this, null);
	}

	/// <summary>
	/// Resolved from the JNI name openp2p/NetInfo, which must match the Register attribute on the
	/// class; every method key used above is looked up against this class.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("openp2p/NetInfo", typeof (NetInfo));
}

/*
 * Wraps the Java class openp2p/AppInfo as a managed object in which each property reads or writes
 * one value through a Java getter or setter over JNI. Nothing is cached in managed code, so every
 * property access is a native call on the bound Java object. String properties convert between
 * .NET and Java strings and release the temporary JNI references they create. Long properties pass
 * values through as Java long with no conversion. The public constructor creates a new Java
 * object, the internal one adopts an existing handle, and IncRefnum forwards to the Java incRefnum
 * method.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Text;

namespace Openp2p
{
	// Metadata.xml XPath class reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']"
	[global::Android.Runtime.Register ("openp2p/AppInfo", DoNotGenerateAcw=true)]
	public sealed class AppInfo : global::Java.Lang.Object, global::GO.Seq.IProxy {

		/// <summary>
		/// Shared by all members of this type. It holds the lookup for openp2p/AppInfo and resolves
		/// each member's Java method from the "name.signature" string in that member's __id
		/// constant.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("openp2p/AppInfo", typeof (AppInfo));

		/// <summary>
		/// Raw JNI handle of the openp2p/AppInfo class. The new modifier hides the base member of
		/// the same name, so code that reaches it through this type gets this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper is bound to. Both come from _members, so they stay consistent
		/// with the method lookups.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts a Java object that already exists. The transfer value decides whether the wrapper
		/// takes over the given reference or makes its own, and no Java constructor runs on this
		/// path.
		/// </summary>
		internal AppInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/constructor[@name='AppInfo' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AppInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a handle is already set, so this wrapper never gets a second
			// Java object.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// The local reference from StartCreateInstance is handed over here and must not be
				// used or deleted again afterwards.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction on the object that was just bound, so it has to follow
				// SetHandle.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getAppName' and count(parameter)=0]"
		public unsafe string AppName {
			[global::Android.Runtime.Register ("getAppName", "()Ljava/lang/String;", "")]
			get {
				// The id pairs the Java method name with its JNI signature. "()Ljava/lang/String;"
				// means no arguments and a String result, and a mismatch with the Java method
				// makes the lookup fail at run time.
				const string __id = "getAppName.()Ljava/lang/String;";
			
				// Nonvirtual call, so the openp2p/AppInfo getter runs even if a Java subclass
				// overrides it.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a new .NET string. Because of
				// TransferLocalRef it also releases the local reference the call returned, so
				// repeated reads do not pile up references.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setAppName", "(Ljava/lang/String;)V", "")]
			set {
				// NewString makes a Java string from value and returns a local reference that this
				// setter owns until the outer finally below.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				// One argument slot on the stack, matching the single String parameter in the
				// signature. It is valid only during this call and needs no release.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setAppName.(Ljava/lang/String;)V";
					try {
						// The empty inner finally does nothing. Cleanup depends only on
						// the outer finally.
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						// Runs even when the Java call throws, so the local reference is always
						// released. Without this, repeated sets on a long-lived thread would fill
						// its local reference table. The Java string stays alive if the Java side
						// stored it.
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getConnectTime' and count(parameter)=0]"
		public unsafe string ConnectTime {
			[global::Android.Runtime.Register ("getConnectTime", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getConnectTime.()Ljava/lang/String;";
			
				// Each read is a new JNI round trip and a new .NET string. Reading the property
				// twice makes two calls and may give different text if Java changed it in between.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The value comes back as plain text. It is not parsed into a date or time here.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setConnectTime", "(Ljava/lang/String;)V", "")]
			set {
				// Same steps as the AppName setter: make a local Java string, pass it as the only
				// argument, then delete the local reference in the outer finally.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setConnectTime.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getDstHost' and count(parameter)=0]"
		public unsafe string DstHost {
			[global::Android.Runtime.Register ("getDstHost", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getDstHost.()Ljava/lang/String;";
			
				// The host text is returned exactly as the Java getter gives it. No parsing or
				// lookup happens on this side.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setDstHost", "(Ljava/lang/String;)V", "")]
			set {
				// The host text is sent to Java unchanged. Its form is not checked here.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setDstHost.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getDstPort' and count(parameter)=0]"
		public unsafe long DstPort {
			[global::Android.Runtime.Register ("getDstPort", "()J", "")]
			get {
				const string __id = "getDstPort.()J";
			
				// Returns the Java long directly. No reference is created, so there is nothing to
				// release.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setDstPort", "(J)V", "")]
			set {
				// The long is stored by value in the argument slot. Unlike the string setters, the
				// outer finally has no reference to delete.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// No range check is made here. A port of 70000 or -1 reaches the Java setter
				// exactly as given.
				__args [0] = new JniArgumentValue (value);
				try {
					const string __id = "setDstPort.(J)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getEnabled' and count(parameter)=0]"
		public unsafe long Enabled {
			[global::Android.Runtime.Register ("getEnabled", "()J", "")]
			get {
				const string __id = "getEnabled.()J";
			
				// Exposed as long rather than bool because the Java signature "()J" returns long.
				// Any value, not just 0 or 1, is passed back as it is.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setEnabled", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					// Must match the Register attribute: "(J)V" means one long argument and no
					// result.
					const string __id = "setEnabled.(J)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getError' and count(parameter)=0]"
		public unsafe string Error {
			[global::Android.Runtime.Register ("getError", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getError.()Ljava/lang/String;";
			
				// Read through the same object-returning call as the other string properties, so
				// it costs a JNI call and a string copy on every read.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setError", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setError.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getIsActive' and count(parameter)=0]"
		public unsafe long IsActive {
			[global::Android.Runtime.Register ("getIsActive", "()J", "")]
			get {
				const string __id = "getIsActive.()J";
			
				// Also a long rather than a bool, matching "()J". The number is returned without
				// interpretation.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setIsActive", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					const string __id = "setIsActive.(J)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getLinkMode' and count(parameter)=0]"
		public unsafe string LinkMode {
			[global::Android.Runtime.Register ("getLinkMode", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getLinkMode.()Ljava/lang/String;";
			
				// Returned as free text. No mapping to a fixed set of values is done here.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setLinkMode", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setLinkMode.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getNatType' and count(parameter)=0]"
		public unsafe long NatType {
			[global::Android.Runtime.Register ("getNatType", "()J", "")]
			get {
				const string __id = "getNatType.()J";
			
				// Returned exactly as the Java long. It is not mapped to an enum, so callers
				// compare raw numbers.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setNatType", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					const string __id = "setNatType.(J)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getPeerIP' and count(parameter)=0]"
		public unsafe string PeerIP {
			[global::Android.Runtime.Register ("getPeerIP", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getPeerIP.()Ljava/lang/String;";
			
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Returned as plain text. No address parsing is done, so any textual form passes
				// through the same way.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setPeerIP", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setPeerIP.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getPeerNatType' and count(parameter)=0]"
		public unsafe long PeerNatType {
			[global::Android.Runtime.Register ("getPeerNatType", "()J", "")]
			get {
				const string __id = "getPeerNatType.()J";
			
				// Raw long from the Java getter. It is handled like NatType but read through its
				// own method, so the two values are independent here.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setPeerNatType", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					const string __id = "setPeerNatType.(J)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getPeerNode' and count(parameter)=0]"
		public unsafe string PeerNode {
			[global::Android.Runtime.Register ("getPeerNode", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getPeerNode.()Ljava/lang/String;";
			
				// Text from the Java getter, released and copied by GetString like every other
				// string property.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setPeerNode", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setPeerNode.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getPeerUser' and count(parameter)=0]"
		public unsafe string PeerUser {
			[global::Android.Runtime.Register ("getPeerUser", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getPeerUser.()Ljava/lang/String;";
			
				// Copied into a new .NET string on each read. Comparing two reads needs string
				// equality, not reference equality.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setPeerUser", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setPeerUser.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getProtocol' and count(parameter)=0]"
		public unsafe string Protocol {
			[global::Android.Runtime.Register ("getProtocol", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getProtocol.()Ljava/lang/String;";
			
				// Protocol and Protocol0 call different Java methods. This wrapper sends each one
				// to its own getter and setter.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setProtocol", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setProtocol.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getProtocol0' and count(parameter)=0]"
		public unsafe string Protocol0 {
			[global::Android.Runtime.Register ("getProtocol0", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getProtocol0.()Ljava/lang/String;";
			
				// Read through getProtocol0, not getProtocol. Changing the __id here would
				// silently bind the other property.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setProtocol0", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setProtocol0.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getPunchPriority' and count(parameter)=0]"
		public unsafe long PunchPriority {
			[global::Android.Runtime.Register ("getPunchPriority", "()J", "")]
			get {
				const string __id = "getPunchPriority.()J";
			
				// Raw long with no range or ordering applied on this side.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setPunchPriority", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					const string __id = "setPunchPriority.(J)V";
					try {
						// The priority value goes to Java by value, with no conversion.
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getRelayMode' and count(parameter)=0]"
		public unsafe string RelayMode {
			[global::Android.Runtime.Register ("getRelayMode", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRelayMode.()Ljava/lang/String;";
			
				// Plain text from Java. No validation against known modes is done here.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setRelayMode", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setRelayMode.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getRelayNode' and count(parameter)=0]"
		public unsafe string RelayNode {
			[global::Android.Runtime.Register ("getRelayNode", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRelayNode.()Ljava/lang/String;";
			
				// RelayNode and SpecRelayNode are separate Java properties, each reached through
				// its own getter id.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setRelayNode", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setRelayNode.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getRetryTime' and count(parameter)=0]"
		public unsafe string RetryTime {
			[global::Android.Runtime.Register ("getRetryTime", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRetryTime.()Ljava/lang/String;";
			
				// Although the name suggests a time, the signature returns String, so the value
				// arrives as text and is not parsed here.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setRetryTime", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setRetryTime.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getShareBandwidth' and count(parameter)=0]"
		public unsafe long ShareBandwidth {
			[global::Android.Runtime.Register ("getShareBandwidth", "()J", "")]
			get {
				const string __id = "getShareBandwidth.()J";
			
				// Passed as a raw long. No units or limits are applied on the managed side.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setShareBandwidth", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					const string __id = "setShareBandwidth.(J)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getSpecRelayNode' and count(parameter)=0]"
		public unsafe string SpecRelayNode {
			[global::Android.Runtime.Register ("getSpecRelayNode", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getSpecRelayNode.()Ljava/lang/String;";
			
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setSpecRelayNode", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setSpecRelayNode.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getSrcPort' and count(parameter)=0]"
		public unsafe long SrcPort {
			[global::Android.Runtime.Register ("getSrcPort", "()J", "")]
			get {
				const string __id = "getSrcPort.()J";
			
				// Read through getSrcPort. SrcPort0 below uses getSrcPort0, so each id must stay
				// paired with its own property.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setSrcPort", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					const string __id = "setSrcPort.(J)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getSrcPort0' and count(parameter)=0]"
		public unsafe long SrcPort0 {
			[global::Android.Runtime.Register ("getSrcPort0", "()J", "")]
			get {
				const string __id = "getSrcPort0.()J";
			
				// Separate Java long from SrcPort, with the same by-value handling and no range
				// check.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setSrcPort0", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					const string __id = "setSrcPort0.(J)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getVersion' and count(parameter)=0]"
		public unsafe string Version {
			[global::Android.Runtime.Register ("getVersion", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getVersion.()Ljava/lang/String;";
			
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Returned as text. No version comparison or parsing is done here.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setVersion", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setVersion.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='getWhitelist' and count(parameter)=0]"
		public unsafe string Whitelist {
			[global::Android.Runtime.Register ("getWhitelist", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getWhitelist.()Ljava/lang/String;";
			
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// A single string, not a list. Splitting it into entries is not done here.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setWhitelist", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					const string __id = "setWhitelist.(Ljava/lang/String;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
						// Last string setter in the class. As in the others, the release sits in
						// the outer finally so it runs whether or not the Java call throws.
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='openp2p']/class[@name='AppInfo']/method[@name='incRefnum' and count(parameter)=0]"
		[global::Android.Runtime.Register ("incRefnum", "()I", "")]
		public unsafe int IncRefnum ()
		{
			const string __id = "incRefnum.()I";
		
			// Returns the int from the Java incRefnum method unchanged. The call is nonvirtual,
			// like every other member here.
			return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
		}

	}
}

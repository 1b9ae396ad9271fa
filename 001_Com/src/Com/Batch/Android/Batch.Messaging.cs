/*
 * Exposes the Java class com/batch/android/Batch$Messaging and its nested types to .NET over JNI.
 * Each static member writes its arguments into a stack-allocated argument array, sending null
 * wrappers as null references. It then calls the Java static named by a "name.signature" string
 * through the shared _members table and wraps any returned reference. The invoker classes do the
 * reverse: they wrap Java objects that implement the listener and display-hint interfaces, and
 * their static n_ callbacks let Java call managed implementations. Both events share one
 * ILifecycleListenerImplementor, tracked by a weak reference, which SetLifecycleListener installs
 * with the first handler and clears once no handler remains.
 */
using Android.Graphics;
using System;
using System.Linq;
using System.Text;
using Android.Runtime;
using Java.Interop;


namespace Com.Batch.Android {
	public sealed partial class Batch {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.Messaging']"
		/// <summary>
		/// <para>Batch Messaging component, which handles In-App campaigns.</para>
		/// </summary>
		/// <java-name>
		/// com/batch/android/Batch$Messaging
		/// </java-name>
		[global::Android.Runtime.Register ("com/batch/android/Batch$Messaging", DoNotGenerateAcw=true)]
		public sealed partial class Messaging : global::Java.Lang.Object {
			/// <summary>
			/// <para>Tap action index constant for events coming from actions outside of any specific CTA/component.</para>
			/// </summary>
			/// <java-name>
			/// GLOBAL_TAP_ACTION_INDEX
			/// </java-name>
			[global::Android.Runtime.Register ("GLOBAL_TAP_ACTION_INDEX")]
			public const int GlobalTapActionIndex = (int) -1;

			/// <summary>
			/// Weak reference to the implementor last registered through the event accessors. Both
			/// events pass it by ref to EventHelper, so they find and reuse the same implementor
			/// instead of each installing its own Java listener. Because it is weak, it does not by
			/// itself keep that implementor alive.
			/// </summary>
			WeakReference? weak_implementor_SetLifecycleListener;

			/// <summary>
			/// JNI handle of the Java class Batch$Messaging, read from _members on every access.
			/// The new modifier keeps it separate from any same-named base member, so code in this
			/// type gets this class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Hands the base class this type's member table, so inherited lookups resolve
				// against Batch$Messaging rather than a parent Java class.
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// ThresholdClass and ThresholdType both come from _members. They tell the base
				// Java.Lang.Object which Java class and managed type this binding stops at, and
				// the base compares them with the runtime type when choosing how to dispatch
				// calls.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object instead of creating one. transfer says whether the
			/// wrapper takes over the given reference or only copies it. Being internal, it keeps
			/// outside code from building wrappers around arbitrary handles.
			/// </summary>
			internal Messaging (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table keyed on the JNI class name. Every static call below finds its Java
			/// method here by a "name.signature" string such as "isDoNotDisturbEnabled.()Z", so a
			/// string that does not match the Java method is only detected when that call runs.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch$Messaging", typeof (Messaging));

			/// <summary>
			/// Both accessors go straight to the Java statics isDoNotDisturbEnabled and
			/// setDoNotDisturbEnabled. No value is cached in .NET, so a read always reflects the
			/// current Java state, including changes made from Java code.
			/// </summary>
			public static unsafe bool DoNotDisturbEnabled {
				[global::Android.Runtime.Register ("isDoNotDisturbEnabled", "()Z", "")]
				get {
					// The signature ()Z means no parameters and a boolean result, which is why
					// null stands in for the argument array below.
					const string __id = "isDoNotDisturbEnabled.()Z";
					// The finally block is empty because no argument was marshaled and nothing
					// needs releasing.
					try {
						bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
						return __rm;
					} finally {
					}
				}
				[global::Android.Runtime.Register ("setDoNotDisturbEnabled", "(Z)V", "")]
				set {
					const string __id = "setDoNotDisturbEnabled.(Z)V";
					// One-slot argument array on the stack. It only has to live for the
					// synchronous JNI call below, so no heap allocation or pinning is involved.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The setter's implicit value is converted to a JNI boolean for the (Z)V
					// signature.
					__args [0] = new JniArgumentValue (value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				}
			}

			/// <summary>
			/// Read-only and uncached; each read calls hasPendingMessage on the Java side.
			/// </summary>
			public static unsafe bool HasPendingMessage {
				[global::Android.Runtime.Register ("hasPendingMessage", "()Z", "")]
				get {
					const string __id = "hasPendingMessage.()Z";
					try {
						bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
						return __rm;
					} finally {
					}
				}
			}

			/// <java-name>
			/// loadBanner
			/// </java-name>
			[global::Android.Runtime.Register ("loadBanner", "(Landroid/content/Context;Lcom/batch/android/BatchMessage;)Lcom/batch/android/BatchBannerView;", "")]
			public static unsafe global::Com.Batch.Android.BatchBannerView? LoadBanner (global::Android.Content.Context? context, global::Com.Batch.Android.BatchMessage? message)
			{
				// Marshals the context and message handles, calls loadBanner and wraps the
				// returned view. If Java returns null the method returns null, so callers must
				// check the result.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The cast to Java.Lang.Object reaches the Handle of whatever context wrapper
					// was passed. The null check comes first, so a null context is sent as
					// IntPtr.Zero, which Java sees as null.
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// message exposes Handle directly, so no cast is needed.
					__args [1] = new JniArgumentValue ((message == null) ? IntPtr.Zero : message.Handle);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("loadBanner.(Landroid/content/Context;Lcom/batch/android/BatchMessage;)Lcom/batch/android/BatchBannerView;", __args);
					// TransferLocalRef lets the wrapper take over the local reference from the
					// call, so nothing is left to delete here. An IntPtr.Zero result yields null.
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchBannerView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps both wrappers reachable until Java has returned. Otherwise the
					// collector could finalize them mid-call and drop the Java references their
					// handles point to.
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (message);
				}
			}

			/// <java-name>
			/// popPendingMessage
			/// </java-name>
			[global::Android.Runtime.Register ("popPendingMessage", "()Lcom/batch/android/BatchMessage;", "")]
			public static unsafe global::Com.Batch.Android.BatchMessage? PopPendingMessage ()
			{
				// Same no-argument pattern as the properties above, but the signature returns an
				// object reference of type BatchMessage.
				const string __id = "popPendingMessage.()Lcom/batch/android/BatchMessage;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Wraps the returned message and takes over its local reference. A null Java
					// result gives null.
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// <para>Set the automatic mode.</para>
			/// </summary>
			/// <java-name>
			/// setAutomaticMode
			/// </java-name>
			[global::Android.Runtime.Register ("setAutomaticMode", "(Z)V", "")]
			public static unsafe void SetAutomaticMode (bool automatic)
			{
				// Only a bool is passed, so there is no wrapper to keep alive and no try/finally.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (automatic);
				_members.StaticMethods.InvokeVoidMethod ("setAutomaticMode.(Z)V", __args);
			}

			/// <java-name>
			/// setLifecycleListener
			/// </java-name>
			[global::Android.Runtime.Register ("setLifecycleListener", "(Lcom/batch/android/Batch$Messaging$LifecycleListener;)V", "")]
			public static unsafe void SetLifecycleListener (global::Com.Batch.Android.Batch.Messaging.ILifecycleListener? listener)
			{
				// Passing null sends a null listener to Java. The remove accessors of both events
				// call this with null to unregister once no handler is left.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Casting the interface to Java.Lang.Object reaches its Handle. An
					// implementation not derived from Java.Lang.Object throws InvalidCastException
					// here, before any Java call is made.
					__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					_members.StaticMethods.InvokeVoidMethod ("setLifecycleListener.(Lcom/batch/android/Batch$Messaging$LifecycleListener;)V", __args);
				} finally {
					// Keeps the listener wrapper reachable until setLifecycleListener has
					// returned.
					global::System.GC.KeepAlive (listener);
				}
			}

			/// <java-name>
			/// setShowForegroundLandings
			/// </java-name>
			[global::Android.Runtime.Register ("setShowForegroundLandings", "(Z)V", "")]
			public static unsafe void SetShowForegroundLandings (bool showForegroundLandings)
			{
				// The flag is passed straight through as a JNI boolean; this class has no matching
				// getter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showForegroundLandings);
				_members.StaticMethods.InvokeVoidMethod ("setShowForegroundLandings.(Z)V", __args);
			}

			/// <summary>
			/// <para>Enables the use of custom typefaces in both popup and banners.</para>
			/// </summary>
			/// <java-name>
			/// setTypefaceOverride
			/// </java-name>
			[global::Android.Runtime.Register ("setTypefaceOverride", "(Landroid/graphics/Typeface;Landroid/graphics/Typeface;)V", "")]
			public static unsafe void SetTypefaceOverride (global::Android.Graphics.Typeface? normalTypeface, global::Android.Graphics.Typeface? boldTypeface)
			{
				// Both typefaces go out in a single call, and either may be null. A null typeface
				// is sent as a null reference for its own slot without affecting the other.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((normalTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) normalTypeface).Handle);
					__args [1] = new JniArgumentValue ((boldTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) boldTypeface).Handle);
					_members.StaticMethods.InvokeVoidMethod ("setTypefaceOverride.(Landroid/graphics/Typeface;Landroid/graphics/Typeface;)V", __args);
				} finally {
					// Both typeface wrappers stay reachable until Java returns.
					global::System.GC.KeepAlive (normalTypeface);
					global::System.GC.KeepAlive (boldTypeface);
				}
			}

			/// <java-name>
			/// show
			/// </java-name>
			[global::Android.Runtime.Register ("show", "(Landroid/content/Context;Lcom/batch/android/BatchMessage;)V", "")]
			public static unsafe void Show (global::Android.Content.Context? context, global::Com.Batch.Android.BatchMessage? message)
			{
				// Marshals like LoadBanner, but the Java method returns void, so nothing comes
				// back to wrap.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((message == null) ? IntPtr.Zero : message.Handle);
					_members.StaticMethods.InvokeVoidMethod ("show.(Landroid/content/Context;Lcom/batch/android/BatchMessage;)V", __args);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (message);
				}
			}

			/// <summary>
			/// Subscribing goes through EventHelper.AddEventHandler, which decides whether a new
			/// Java listener has to be installed first.
			/// </summary>
			public event EventHandler<global::Com.Batch.Android.Batch.Messaging.BatchMessageClosedEventArgs> BatchMessageClosed {
				// If the weak reference holds no live implementor,
				// __CreateILifecycleListenerImplementor makes one and SetLifecycleListener
				// registers it with Java. The new handler is then combined into that implementor's
				// OnBatchMessageClosedHandler.
				add {
					global::Java.Interop.EventHelper.AddEventHandler<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener, global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor>(
							ref weak_implementor_SetLifecycleListener,
							__CreateILifecycleListenerImplementor,
							SetLifecycleListener,
							__h => __h.OnBatchMessageClosedHandler += value);
				}
				// Detaches the handler from the current implementor. SetLifecycleListener(null)
				// clears the Java listener only when __IsEmpty reports that neither event has a
				// handler left. Dropping the last closed handler therefore keeps the listener
				// active while a shown handler remains.
				remove {
					global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener, global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor>(
							ref weak_implementor_SetLifecycleListener,
							global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor.__IsEmpty,
							__v => SetLifecycleListener (null),
							__h => __h.OnBatchMessageClosedHandler -= value);
				}
			}

			/// <summary>
			/// Uses the same weak reference, factory and setter as BatchMessageClosed. Subscribing
			/// to both events therefore installs a single Java listener whose two callbacks raise
			/// the two events.
			/// </summary>
			public event EventHandler<global::Com.Batch.Android.Batch.Messaging.BatchMessageShownEventArgs> BatchMessageShown {
				add {
					global::Java.Interop.EventHelper.AddEventHandler<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener, global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor>(
							ref weak_implementor_SetLifecycleListener,
							__CreateILifecycleListenerImplementor,
							SetLifecycleListener,
							__h => __h.OnBatchMessageShownHandler += value);
				}
				// Mirrors the closed event's remove path and differs only in the handler field it
				// updates.
				remove {
					global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener, global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor>(
							ref weak_implementor_SetLifecycleListener,
							global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor.__IsEmpty,
							__v => SetLifecycleListener (null),
							__h => __h.OnBatchMessageShownHandler -= value);
				}
			}

			/// <summary>
			/// Factory handed to EventHelper. It passes this Messaging instance to the implementor,
			/// which later uses it as the sender of both events.
			/// </summary>
			global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor __CreateILifecycleListenerImplementor ()
			{
				return new global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor (this);
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.Messaging.DisplayHint']"
			/// <summary>
			/// <para>Batch Messaging display hint. Alows the SDK to know how best to display a given In-App message.</para>
			/// </summary>
			/// <java-name>
			/// com/batch/android/Batch$Messaging$DisplayHint
			/// </java-name>
			[global::Android.Runtime.Register ("com/batch/android/Batch$Messaging$DisplayHint", DoNotGenerateAcw=true)]
			public partial class DisplayHint : global::Java.Lang.Object {

				/// <summary>
				/// JNI handle of Batch$Messaging$DisplayHint, read from this nested class's own
				/// _members table rather than the enclosing one.
				/// </summary>
				internal static new IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					// Gives the base class the DisplayHint member table, so lookups target that
					// Java class.
					get { return _members; }
				}

				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override IntPtr ThresholdClass {
					// The threshold values come from DisplayHint's table, not from the enclosing
					// Messaging, because this nested type binds a different Java class.
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Protected rather than internal, which leaves room for a managed subclass to wrap
				/// a Java reference. Otherwise instances come from Embed and FindUsingView.
				/// </summary>
				protected DisplayHint (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				/// <summary>
				/// Separate member table for the DisplayHint Java class; its two static factories
				/// look up their methods here.
				/// </summary>
				static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch$Messaging$DisplayHint", typeof (DisplayHint));

				/// <java-name>
				/// embed
				/// </java-name>
				[global::Android.Runtime.Register ("embed", "(Landroid/widget/FrameLayout;)Lcom/batch/android/Batch$Messaging$DisplayHint;", "")]
				public static unsafe global::Com.Batch.Android.Batch.Messaging.DisplayHint? Embed (global::Android.Widget.FrameLayout? layout)
				{
					// Passes the FrameLayout handle, or a null reference, to the Java static embed
					// and wraps the returned DisplayHint. A null result yields null.
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// The null check runs before the cast, so a null layout is sent as
						// IntPtr.Zero instead of being dereferenced.
						__args [0] = new JniArgumentValue ((layout == null) ? IntPtr.Zero : ((global::Java.Lang.Object) layout).Handle);
						JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("embed.(Landroid/widget/FrameLayout;)Lcom/batch/android/Batch$Messaging$DisplayHint;", __args);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.DisplayHint> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						// Keeps the layout wrapper alive until embed has returned.
						global::System.GC.KeepAlive (layout);
					}
				}

				/// <java-name>
				/// findUsingView
				/// </java-name>
				[global::Android.Runtime.Register ("findUsingView", "(Landroid/view/View;)Lcom/batch/android/Batch$Messaging$DisplayHint;", "")]
				public static unsafe global::Com.Batch.Android.Batch.Messaging.DisplayHint? FindUsingView (global::Android.Views.View? view)
				{
					// Same pattern as Embed, but it accepts any View and calls findUsingView. The
					// result is wrapped as a DisplayHint, or null.
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
						JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("findUsingView.(Landroid/view/View;)Lcom/batch/android/Batch$Messaging$DisplayHint;", __args);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.DisplayHint> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						// Keeps the view wrapper alive until findUsingView has returned.
						global::System.GC.KeepAlive (view);
					}
				}
			}

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.Messaging.DisplayHintProvider']"
			/// <java-name>
			/// com/batch/android/Batch$Messaging$DisplayHintProvider
			/// </java-name>
			[global::Android.Runtime.Register ("com/batch/android/Batch$Messaging$DisplayHintProvider", DoNotGenerateAcw=true)]
			internal partial class IDisplayHintProviderInvoker : global::Java.Lang.Object, IDisplayHintProvider {
				/// <summary>
				/// Global reference to the runtime class of the wrapped object, not to the
				/// interface. Method IDs below are resolved against it, and Dispose deletes it.
				/// </summary>
				IntPtr class_ref;

				/// <summary>
				/// Handle of the DisplayHintProvider interface itself, used only by Validate for
				/// the instance-of test.
				/// </summary>
				static IntPtr java_class_ref {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override IntPtr ThresholdClass {
					// Reports the object's own class, captured in the constructor, as the
					// threshold class.
					get { return class_ref; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Turns a raw handle into the managed interface and reuses an existing peer when
				/// there is one. The transfer flag decides who owns the handle afterwards.
				/// </summary>
				public static global::Com.Batch.Android.Batch.Messaging.IDisplayHintProvider? GetObject (IntPtr handle, JniHandleOwnership transfer)
				{
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.IDisplayHintProvider> (handle, transfer);
				}

				/// <summary>
				/// Runs before the base constructor. A handle whose object does not implement the
				/// Java interface throws InvalidCastException naming both class names, so no
				/// wrapper is ever built around it.
				/// </summary>
				static IntPtr Validate (IntPtr handle)
				{
					if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
						throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.Batch.Messaging.DisplayHintProvider"));
					return handle;
				}

				/// <summary>
				/// Deletes the global class reference and zeroes the field, so a repeated Dispose
				/// skips the delete; the base then releases the object reference.
				/// </summary>
				protected override void Dispose (bool disposing)
				{
					if (this.class_ref != IntPtr.Zero)
						JNIEnv.DeleteGlobalRef (this.class_ref);
					this.class_ref = IntPtr.Zero;
					base.Dispose (disposing);
				}

				/// <summary>
				/// After Validate, takes a local reference to the object's class and promotes it to
				/// a global one that outlives this call. The local one is deleted so it does not
				/// linger in the local reference table.
				/// </summary>
				public IDisplayHintProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
				{
					IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
					this.class_ref = JNIEnv.NewGlobalRef (local_ref);
					JNIEnv.DeleteLocalRef (local_ref);
				}

				/// <summary>
				/// Delegate cache for the callback below; it stays null until the connector first
				/// runs.
				/// </summary>
				static Delegate? cb_getBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_;
#pragma warning disable 0169
				/// <summary>
				/// Connector named in the Register attribute of
				/// IDisplayHintProvider.GetBatchMessageDisplayHint. The runtime calls it when it
				/// registers a managed implementation, and the delegate is created once and then
				/// reused.
				/// </summary>
				static Delegate GetGetBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_Handler ()
				{
					if (cb_getBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_ == null)
						cb_getBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_);
					return cb_getBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_;
				}

				/// <summary>
				/// Entry point when Java calls getBatchMessageDisplayHint on a managed
				/// implementation. It finds the managed peer and the message without taking
				/// ownership of either handle, then calls the managed method. The hint is returned
				/// as a new local reference, or IntPtr.Zero for null.
				/// </summary>
				static IntPtr n_GetBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Com.Batch.Android.Batch.Messaging.IDisplayHintProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.IDisplayHintProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					// The ! only silences nullability analysis; an IntPtr.Zero native_p0 still
					// gives null.
					global::Com.Batch.Android.BatchMessage? p0 = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
					IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetBatchMessageDisplayHint (p0));
					return __ret;
				}
#pragma warning restore 0169

				/// <summary>
				/// Method ID cached per invoker. IntPtr.Zero means it has not been looked up yet,
				/// so only the first call pays for GetMethodID.
				/// </summary>
				IntPtr id_getBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_;
				public unsafe global::Com.Batch.Android.Batch.Messaging.DisplayHint? GetBatchMessageDisplayHint (global::Com.Batch.Android.BatchMessage? p0)
				{
					// Looks the method up on class_ref, the object's own class, using the Java
					// name and signature of the interface method.
					if (id_getBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_ == IntPtr.Zero)
						id_getBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_ = JNIEnv.GetMethodID (class_ref, "getBatchMessageDisplayHint", "(Lcom/batch/android/BatchMessage;)Lcom/batch/android/Batch$Messaging$DisplayHint;");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					// CallObjectMethod dispatches virtually on the Java object. The returned local
					// reference is handed to the wrapper with TransferLocalRef.
					global::Com.Batch.Android.Batch.Messaging.DisplayHint? __ret = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.DisplayHint> (JNIEnv.CallObjectMethod  (Handle, id_getBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				}

				/// <summary>
				/// Member table for the interface; java_class_ref and ThresholdType read from it.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/Batch$Messaging$DisplayHintProvider", typeof (IDisplayHintProviderInvoker));
			}

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.Messaging.LifecycleListener']"
			/// <summary>
			/// <para>API callback interface.</para>
			/// </summary>
			/// <java-name>
			/// com/batch/android/Batch$Messaging$LifecycleListener
			/// </java-name>
			[global::Android.Runtime.Register ("com/batch/android/Batch$Messaging$LifecycleListener", DoNotGenerateAcw=true)]
			internal partial class ILifecycleListenerInvoker : global::Java.Lang.Object, ILifecycleListener {
				/// <summary>
				/// Global reference to the wrapped object's runtime class. Both callback IDs below
				/// are resolved against it, and Dispose deletes it.
				/// </summary>
				IntPtr class_ref;

				/// <summary>
				/// Interface class handle, used only by Validate.
				/// </summary>
				static IntPtr java_class_ref {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override IntPtr ThresholdClass {
					get { return class_ref; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Converts a raw handle to ILifecycleListener and reuses an existing managed peer
				/// when one exists.
				/// </summary>
				public static global::Com.Batch.Android.Batch.Messaging.ILifecycleListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
				{
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener> (handle, transfer);
				}

				/// <summary>
				/// Rejects handles whose object is not a LifecycleListener with
				/// InvalidCastException before the base constructor runs.
				/// </summary>
				static IntPtr Validate (IntPtr handle)
				{
					if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
						throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.Batch.Messaging.LifecycleListener"));
					return handle;
				}

				/// <summary>
				/// Releases the global class reference at most once, then defers to the base.
				/// </summary>
				protected override void Dispose (bool disposing)
				{
					if (this.class_ref != IntPtr.Zero)
						JNIEnv.DeleteGlobalRef (this.class_ref);
					this.class_ref = IntPtr.Zero;
					base.Dispose (disposing);
				}

				/// <summary>
				/// Same class-reference setup as the display-hint invoker: the local class
				/// reference is promoted to a global one, and the local one is deleted.
				/// </summary>
				public ILifecycleListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
				{
					IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
					this.class_ref = JNIEnv.NewGlobalRef (local_ref);
					JNIEnv.DeleteLocalRef (local_ref);
				}

				/// <summary>
				/// Delegate cache for the onBatchMessageClosed connector.
				/// </summary>
				static Delegate? cb_onBatchMessageClosed_Ljava_lang_String_;
#pragma warning disable 0169
				/// <summary>
				/// Connector for onBatchMessageClosed. It creates the marshaling delegate on first
				/// use and caches it in the static field.
				/// </summary>
				static Delegate GetOnBatchMessageClosed_Ljava_lang_String_Handler ()
				{
					if (cb_onBatchMessageClosed_Ljava_lang_String_ == null)
						cb_onBatchMessageClosed_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBatchMessageClosed_Ljava_lang_String_);
					return cb_onBatchMessageClosed_Ljava_lang_String_;
				}

				/// <summary>
				/// Called from Java on a managed listener. It copies the Java string into a .NET
				/// string without releasing the caller's reference (DoNotTransfer), then forwards
				/// the string.
				/// </summary>
				static void n_OnBatchMessageClosed_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Com.Batch.Android.Batch.Messaging.ILifecycleListener __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::System.String? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
					__this.OnBatchMessageClosed (p0);
				}
#pragma warning restore 0169

				IntPtr id_onBatchMessageClosed_Ljava_lang_String_;
				public unsafe void OnBatchMessageClosed (string? p0)
				{
					// The method ID is looked up only on the first call and then reused from the
					// field.
					if (id_onBatchMessageClosed_Ljava_lang_String_ == IntPtr.Zero)
						id_onBatchMessageClosed_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onBatchMessageClosed", "(Ljava/lang/String;)V");
					// Creates a Java string for p0 as a local reference. It is deleted right after
					// the call, so repeated callbacks do not fill the local reference table.
					IntPtr native_p0 = JNIEnv.NewString (p0);
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					JNIEnv.CallVoidMethod (Handle, id_onBatchMessageClosed_Ljava_lang_String_, __args);
					JNIEnv.DeleteLocalRef (native_p0);
				}

				static Delegate? cb_onBatchMessageShown_Ljava_lang_String_;
#pragma warning disable 0169
				/// <summary>
				/// Connector for onBatchMessageShown, cached the same way as the closed callback.
				/// </summary>
				static Delegate GetOnBatchMessageShown_Ljava_lang_String_Handler ()
				{
					if (cb_onBatchMessageShown_Ljava_lang_String_ == null)
						cb_onBatchMessageShown_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBatchMessageShown_Ljava_lang_String_);
					return cb_onBatchMessageShown_Ljava_lang_String_;
				}

				/// <summary>
				/// Forwards a Java onBatchMessageShown call to the managed listener, with the
				/// string copied into .NET.
				/// </summary>
				static void n_OnBatchMessageShown_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Com.Batch.Android.Batch.Messaging.ILifecycleListener __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::System.String? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
					__this.OnBatchMessageShown (p0);
				}
#pragma warning restore 0169

				IntPtr id_onBatchMessageShown_Ljava_lang_String_;
				public unsafe void OnBatchMessageShown (string? p0)
				{
					if (id_onBatchMessageShown_Ljava_lang_String_ == IntPtr.Zero)
						id_onBatchMessageShown_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onBatchMessageShown", "(Ljava/lang/String;)V");
					// Same string marshaling as OnBatchMessageClosed, but it targets
					// onBatchMessageShown.
					IntPtr native_p0 = JNIEnv.NewString (p0);
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					JNIEnv.CallVoidMethod (Handle, id_onBatchMessageShown_Ljava_lang_String_, __args);
					JNIEnv.DeleteLocalRef (native_p0);
				}

				/// <summary>
				/// Member table keyed on the LifecycleListener interface name.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/Batch$Messaging$LifecycleListener", typeof (ILifecycleListenerInvoker));
			}

			/// <summary>
			/// Event data for BatchMessageClosed. It holds the string Java passed to
			/// onBatchMessageClosed and exposes it unchanged as P0.
			/// </summary>
			public class BatchMessageClosedEventArgs : global::System.EventArgs {
				public BatchMessageClosedEventArgs (string p0)
				{
					this.p0 = p0;
				}

				string p0;
				public string P0 {
					get { return p0;}
				}
			}

			/// <summary>
			/// Event data for BatchMessageShown, built the same way from the onBatchMessageShown
			/// argument.
			/// </summary>
			public class BatchMessageShownEventArgs : global::System.EventArgs {
				public BatchMessageShownEventArgs (string p0)
				{
					this.p0 = p0;
				}

				string p0;
				public string P0 {
					get { return p0;}
				}
			}

			[global::Android.Runtime.Register ("mono/com/batch/android/Batch_Messaging_LifecycleListenerImplementor")]
			internal sealed partial class ILifecycleListenerImplementor : global::Java.Lang.Object, ILifecycleListener {

				/// <summary>
				/// Object given to the constructor: the owning Messaging when the implementor is
				/// created through __CreateILifecycleListenerImplementor. Every handler receives it
				/// as sender.
				/// </summary>
				object sender;
				/// <summary>
				/// Multicast delegate for BatchMessageClosed. The event accessors add to and remove
				/// from it, and null means no subscriber.
				/// </summary>
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Naming styles in generated files are inconsistent")]
				public EventHandler<global::Com.Batch.Android.Batch.Messaging.BatchMessageClosedEventArgs> OnBatchMessageClosedHandler;
				/// <summary>
				/// Multicast delegate for BatchMessageShown, managed the same way by its event
				/// accessors.
				/// </summary>
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Naming styles in generated files are inconsistent")]
				public EventHandler<global::Com.Batch.Android.Batch.Messaging.BatchMessageShownEventArgs> OnBatchMessageShownHandler;

				/// <summary>
				/// Builds the Java peer of
				/// mono/com/batch/android/Batch_Messaging_LifecycleListenerImplementor with its
				/// no-argument constructor. StartCreateInstance allocates the object and the base
				/// takes over that local reference; FinishCreateInstance then runs the constructor
				/// on it.
				/// </summary>
				public ILifecycleListenerImplementor (object sender)
					: base (
						JNIEnv.StartCreateInstance ("mono/com/batch/android/Batch_Messaging_LifecycleListenerImplementor", "()V", Array.Empty<JValue> ()),
						JniHandleOwnership.TransferLocalRef)
				{
					// Completes the Java object's construction. sender is stored afterwards and is
					// read only by the two callbacks.
					JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V", Array.Empty<JValue> ());
					this.sender = sender;
				}

				/// <summary>
				/// Invoked when Java calls onBatchMessageClosed on this listener. With no handler
				/// attached the call does nothing; otherwise each call gets a new
				/// BatchMessageClosedEventArgs.
				/// </summary>
				public void OnBatchMessageClosed (string p0)
				{
					if (OnBatchMessageClosedHandler != null)
						OnBatchMessageClosedHandler (this.sender, new global::Com.Batch.Android.Batch.Messaging.BatchMessageClosedEventArgs (p0));
				}

				/// <summary>
				/// Same as the closed callback, for onBatchMessageShown and
				/// BatchMessageShownEventArgs.
				/// </summary>
				public void OnBatchMessageShown (string p0)
				{
					if (OnBatchMessageShownHandler != null)
						OnBatchMessageShownHandler (this.sender, new global::Com.Batch.Android.Batch.Messaging.BatchMessageShownEventArgs (p0));
				}

				/// <summary>
				/// Checked by both remove accessors. It returns true only when neither handler
				/// field is set, which is when the Java listener gets cleared.
				/// </summary>
				internal static bool __IsEmpty (global::Com.Batch.Android.Batch.Messaging.ILifecycleListenerImplementor value)
				{
					return value.OnBatchMessageClosedHandler == null && value.OnBatchMessageShownHandler == null;
				}
			}

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.Messaging.LifecycleListener2']"
			/// <summary>
			/// <para>API callback interface.</para>
			/// </summary>
			/// <java-name>
			/// com/batch/android/Batch$Messaging$LifecycleListener2
			/// </java-name>
			[global::Android.Runtime.Register ("com/batch/android/Batch$Messaging$LifecycleListener2", DoNotGenerateAcw=true)]
			internal partial class ILifecycleListener2Invoker : global::Java.Lang.Object, ILifecycleListener2 {
				/// <summary>
				/// Global reference to the wrapped object's class, used for all three method
				/// lookups below.
				/// </summary>
				IntPtr class_ref;

				/// <summary>
				/// Handle of the LifecycleListener2 interface, used by Validate.
				/// </summary>
				static IntPtr java_class_ref {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override IntPtr ThresholdClass {
					get { return class_ref; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				public static global::Com.Batch.Android.Batch.Messaging.ILifecycleListener2? GetObject (IntPtr handle, JniHandleOwnership transfer)
				{
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener2> (handle, transfer);
				}

				/// <summary>
				/// Accepts only objects implementing LifecycleListener2. An object that implements
				/// only LifecycleListener fails this check and throws InvalidCastException.
				/// </summary>
				static IntPtr Validate (IntPtr handle)
				{
					if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
						throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.Batch.Messaging.LifecycleListener2"));
					return handle;
				}

				/// <summary>
				/// Releases the global class reference once before the base dispose.
				/// </summary>
				protected override void Dispose (bool disposing)
				{
					if (this.class_ref != IntPtr.Zero)
						JNIEnv.DeleteGlobalRef (this.class_ref);
					this.class_ref = IntPtr.Zero;
					base.Dispose (disposing);
				}

				/// <summary>
				/// Class-reference setup identical to the other invokers.
				/// </summary>
				public ILifecycleListener2Invoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
				{
					IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
					this.class_ref = JNIEnv.NewGlobalRef (local_ref);
					JNIEnv.DeleteLocalRef (local_ref);
				}

				static Delegate? cb_onBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_;
#pragma warning disable 0169
				/// <summary>
				/// Connector for onBatchInAppMessageReady, the one callback LifecycleListener2 adds
				/// to its parent interface.
				/// </summary>
				static Delegate GetOnBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_Handler ()
				{
					if (cb_onBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_ == null)
						cb_onBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_OnBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_);
					return cb_onBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_;
				}

				/// <summary>
				/// Forwards a Java call to the managed implementation and returns its bool
				/// unchanged as the JNI boolean result.
				/// </summary>
				static bool n_OnBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Com.Batch.Android.Batch.Messaging.ILifecycleListener2 __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::Com.Batch.Android.BatchInAppMessage? p0 = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
					bool __ret = __this.OnBatchInAppMessageReady (p0);
					return __ret;
				}
#pragma warning restore 0169

				IntPtr id_onBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_;
				public unsafe bool OnBatchInAppMessageReady (global::Com.Batch.Android.BatchInAppMessage? p0)
				{
					// Looks up onBatchInAppMessageReady with the signature
					// (Lcom/batch/android/BatchInAppMessage;)Z on first use only.
					if (id_onBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_ == IntPtr.Zero)
						id_onBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_ = JNIEnv.GetMethodID (class_ref, "onBatchInAppMessageReady", "(Lcom/batch/android/BatchInAppMessage;)Z");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					// Calls the Java method and returns its boolean result directly.
					bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_onBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_, __args);
					return __ret;
				}

				/// <summary>
				/// This invoker keeps its own delegate caches for the inherited callbacks, separate
				/// from those in ILifecycleListenerInvoker.
				/// </summary>
				static Delegate? cb_onBatchMessageClosed_Ljava_lang_String_;
#pragma warning disable 0169
				static Delegate GetOnBatchMessageClosed_Ljava_lang_String_Handler ()
				{
					if (cb_onBatchMessageClosed_Ljava_lang_String_ == null)
						cb_onBatchMessageClosed_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBatchMessageClosed_Ljava_lang_String_);
					return cb_onBatchMessageClosed_Ljava_lang_String_;
				}

				/// <summary>
				/// Copies the Java string and forwards onBatchMessageClosed to the managed
				/// implementation.
				/// </summary>
				static void n_OnBatchMessageClosed_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Com.Batch.Android.Batch.Messaging.ILifecycleListener2 __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::System.String? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
					__this.OnBatchMessageClosed (p0);
				}
#pragma warning restore 0169

				IntPtr id_onBatchMessageClosed_Ljava_lang_String_;
				public unsafe void OnBatchMessageClosed (string? p0)
				{
					if (id_onBatchMessageClosed_Ljava_lang_String_ == IntPtr.Zero)
						id_onBatchMessageClosed_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onBatchMessageClosed", "(Ljava/lang/String;)V");
					// Java string for p0 as a local reference, deleted after the call.
					IntPtr native_p0 = JNIEnv.NewString (p0);
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					JNIEnv.CallVoidMethod (Handle, id_onBatchMessageClosed_Ljava_lang_String_, __args);
					JNIEnv.DeleteLocalRef (native_p0);
				}

				static Delegate? cb_onBatchMessageShown_Ljava_lang_String_;
#pragma warning disable 0169
				static Delegate GetOnBatchMessageShown_Ljava_lang_String_Handler ()
				{
					if (cb_onBatchMessageShown_Ljava_lang_String_ == null)
						cb_onBatchMessageShown_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBatchMessageShown_Ljava_lang_String_);
					return cb_onBatchMessageShown_Ljava_lang_String_;
				}

				/// <summary>
				/// Forwards onBatchMessageShown with the string copied into .NET.
				/// </summary>
				static void n_OnBatchMessageShown_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Com.Batch.Android.Batch.Messaging.ILifecycleListener2 __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.Messaging.ILifecycleListener2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::System.String? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
					__this.OnBatchMessageShown (p0);
				}
#pragma warning restore 0169

				IntPtr id_onBatchMessageShown_Ljava_lang_String_;
				public unsafe void OnBatchMessageShown (string? p0)
				{
					if (id_onBatchMessageShown_Ljava_lang_String_ == IntPtr.Zero)
						id_onBatchMessageShown_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onBatchMessageShown", "(Ljava/lang/String;)V");
					// Java string for p0, created for this call only and deleted right after it.
					IntPtr native_p0 = JNIEnv.NewString (p0);
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					JNIEnv.CallVoidMethod (Handle, id_onBatchMessageShown_Ljava_lang_String_, __args);
					JNIEnv.DeleteLocalRef (native_p0);
				}

				/// <summary>
				/// Member table keyed on the LifecycleListener2 interface name.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/Batch$Messaging$LifecycleListener2", typeof (ILifecycleListener2Invoker));
			}

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.Messaging.DisplayHintProvider']"
			[global::Android.Runtime.Register ("com/batch/android/Batch$Messaging$DisplayHintProvider", "", "Com.Batch.Android.Batch/Messaging/IDisplayHintProviderInvoker")]
			public partial interface IDisplayHintProvider : IJavaObject, global::Java.Interop.IJavaPeerable {
				/// <summary>
				/// The third Register argument names the connector method and the invoker type with
				/// its assembly. The runtime uses it to route Java calls to managed implementations
				/// and to wrap Java implementations in IDisplayHintProviderInvoker.
				/// </summary>
				[global::Android.Runtime.Register ("getBatchMessageDisplayHint", "(Lcom/batch/android/BatchMessage;)Lcom/batch/android/Batch$Messaging$DisplayHint;", "GetGetBatchMessageDisplayHint_Lcom_batch_android_BatchMessage_Handler:Com.Batch.Android.Batch/Messaging/IDisplayHintProviderInvoker, Batch.Droid")]
				global::Com.Batch.Android.Batch.Messaging.DisplayHint? GetBatchMessageDisplayHint (global::Com.Batch.Android.BatchMessage? p0);
			}

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.Messaging.LifecycleListener']"
			/// <summary>
			/// <para>API callback interface.</para>
			/// </summary>
			[global::Android.Runtime.Register ("com/batch/android/Batch$Messaging$LifecycleListener", "", "Com.Batch.Android.Batch/Messaging/ILifecycleListenerInvoker")]
			public partial interface ILifecycleListener : IJavaObject, global::Java.Interop.IJavaPeerable {
				/// <summary>
				/// Bound to GetOnBatchMessageClosed_Ljava_lang_String_Handler on
				/// ILifecycleListenerInvoker. ILifecycleListenerImplementor implements this member
				/// to raise BatchMessageClosed.
				/// </summary>
				[global::Android.Runtime.Register ("onBatchMessageClosed", "(Ljava/lang/String;)V", "GetOnBatchMessageClosed_Ljava_lang_String_Handler:Com.Batch.Android.Batch/Messaging/ILifecycleListenerInvoker, Batch.Droid")]
				void OnBatchMessageClosed (string? p0);

				/// <summary>
				/// Bound to the shown connector; ILifecycleListenerImplementor raises
				/// BatchMessageShown from it.
				/// </summary>
				[global::Android.Runtime.Register ("onBatchMessageShown", "(Ljava/lang/String;)V", "GetOnBatchMessageShown_Ljava_lang_String_Handler:Com.Batch.Android.Batch/Messaging/ILifecycleListenerInvoker, Batch.Droid")]
				void OnBatchMessageShown (string? p0);
			}

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.Messaging.LifecycleListener2']"
			/// <summary>
			/// <para>API callback interface.</para>
			/// </summary>
			[global::Android.Runtime.Register ("com/batch/android/Batch$Messaging$LifecycleListener2", "", "Com.Batch.Android.Batch/Messaging/ILifecycleListener2Invoker")]
			public partial interface ILifecycleListener2 : global::Com.Batch.Android.Batch.Messaging.ILifecycleListener {
				/// <summary>
				/// Adds a boolean-returning callback on top of the two inherited from
				/// ILifecycleListener. Its connector lives on ILifecycleListener2Invoker.
				/// </summary>
				[global::Android.Runtime.Register ("onBatchInAppMessageReady", "(Lcom/batch/android/BatchInAppMessage;)Z", "GetOnBatchInAppMessageReady_Lcom_batch_android_BatchInAppMessage_Handler:Com.Batch.Android.Batch/Messaging/ILifecycleListener2Invoker, Batch.Droid")]
				bool OnBatchInAppMessageReady (global::Com.Batch.Android.BatchInAppMessage? p0);
			}
		}
	}
}

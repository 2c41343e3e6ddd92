/*
 * Wraps the Java shimmer FrameLayout so C# code can configure and run its shimmer animation. Each
 * public property and method caches a JNI method ID on first use and calls into Java. When the
 * runtime type is exactly ShimmerFrameLayout it makes a virtual call; otherwise it makes a
 * nonvirtual call against ThresholdClass, so a managed subclass that calls the base member reaches
 * the Java implementation instead of looping back into itself. The static n_ methods are the
 * reverse path: Java calls them through the delegates returned by the Get...Handler methods, and
 * they find the managed peer and forward to the virtual member so that C# overrides run. The
 * constructors create and attach the Java instance that every member reaches through Handle.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Animation;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Com.Facebook.Shimmer
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout']"
    [global::Android.Runtime.Register ("com/facebook/shimmer/ShimmerFrameLayout", DoNotGenerateAcw=true)]
    public partial class ShimmerFrameLayout : global::Android.Widget.FrameLayout
    {
        /// <summary>
        /// IDs of the two Java instance fields exposed below; whichever accessor runs first
        /// resolves the ID, and get and set share it.
        /// </summary>
        static IntPtr mAnimator_jfieldId;
        static IntPtr mMaskBitmap_jfieldId;

        /// <summary>
        /// Animator driving the shimmer effect.
        /// </summary>
        [Register ("mAnimator")]
        protected ValueAnimator MAnimator {
            get {
                // Both the getter and the setter resolve the ID so either can run first; an
                // instance field ID applies to every object of the class, so one static cache
                // serves all layouts.
                if (mAnimator_jfieldId == IntPtr.Zero)
                    mAnimator_jfieldId = JNIEnv.GetFieldID (class_ref, "mAnimator", "Landroid/animation/ValueAnimator;");
                // Reads the field of this object through Handle and passes the local reference to
                // GetObject to release.
                return global::Java.Lang.Object.GetObject<ValueAnimator> (JNIEnv.GetObjectField (Handle, mAnimator_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (mAnimator_jfieldId == IntPtr.Zero)
                    mAnimator_jfieldId = JNIEnv.GetFieldID (class_ref, "mAnimator", "Landroid/animation/ValueAnimator;");
                // The value becomes a new local reference for SetField and is deleted in finally;
                // the Java field keeps its own reference to the object, so deleting this one does
                // not clear the field.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, mAnimator_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// The cached mask bitmap.
        /// </summary>
        [Register ("mMaskBitmap")]
        protected Bitmap MMaskBitmap {
            get {
                if (mMaskBitmap_jfieldId == IntPtr.Zero)
                    mMaskBitmap_jfieldId = JNIEnv.GetFieldID (class_ref, "mMaskBitmap", "Landroid/graphics/Bitmap;");
                // Same read path as MAnimator, typed as Bitmap.
                return global::Java.Lang.Object.GetObject<Bitmap> (JNIEnv.GetObjectField (Handle, mMaskBitmap_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (mMaskBitmap_jfieldId == IntPtr.Zero)
                    mMaskBitmap_jfieldId = JNIEnv.GetFieldID (class_ref, "mMaskBitmap", "Landroid/graphics/Bitmap;");
                // Mirrors the MAnimator setter: a local reference is created, stored into
                // mMaskBitmap and freed even if SetField throws.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, mMaskBitmap_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Class handle cached by JNIEnv.FindClass on the first class_ref read; every method and
        /// field lookup below goes through class_ref.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/facebook/shimmer/ShimmerFrameLayout", ref java_class_handle);
            }
        }

        /// <summary>
        /// Each member below compares GetType() with ThresholdType to choose between a virtual and
        /// a nonvirtual Java call, and uses ThresholdClass as the target class of the nonvirtual
        /// call.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (ShimmerFrameLayout); }
        }

        /// <summary>
        /// Wraps a Java instance that already exists instead of creating one.
        /// </summary>
        protected ShimmerFrameLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// ID of the Java three-argument constructor, used only when the object being built is
        /// exactly ShimmerFrameLayout.
        /// </summary>
        static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        [Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe ShimmerFrameLayout (Context context, IAttributeSet attrs, int defStyle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java object is already attached to this peer, and making
            // another would leave one of them unused, so the constructor stops here.
            if (Handle != IntPtr.Zero)
                return;

            // Slots follow the signature order (Context, AttributeSet, int); putting them in
            // another order would hand the arguments to the wrong parameters.
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (context);
            __args [1] = new JValue (attrs);
            __args [2] = new JValue (defStyle);
            // For a managed subclass, the Java class registered for that subclass is created by
            // type and signature, so Java calls to overridden members come back to C#.
            if (GetType () != typeof (ShimmerFrameLayout)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", __args);
                return;
            }

            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V");
            // StartCreateInstance allocates the object and SetHandle binds it to this peer before
            // FinishCreateInstance runs the Java constructor, so callbacks made during
            // construction can already find the managed object.
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, __args);
        }

        static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        [Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe ShimmerFrameLayout (Context context, IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same guard as the three-argument constructor: an attached Java object is kept as it
            // is.
            if (Handle != IntPtr.Zero)
                return;

            // Two slots for the (Context, AttributeSet) signature, in that order.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (context);
            __args [1] = new JValue (attrs);
            // A managed subclass is created through its own registered Java class rather than
            // through class_ref.
            if (GetType () != typeof (ShimmerFrameLayout)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args);
                return;
            }

            // Cached separately from the three-argument constructor ID because each signature has
            // its own method ID.
            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args);
        }

        static IntPtr id_ctor_Landroid_content_Context_;
        [Register (".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe ShimmerFrameLayout (Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same guard as the other constructors.
            if (Handle != IntPtr.Zero)
                return;

            // One slot for the Context-only signature, the form used without XML attributes.
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (context);
            if (GetType () != typeof (ShimmerFrameLayout)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
                return;
            }

            // Resolved once; later instances reuse this ID.
            if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
        }

        /// <summary>
        /// The static field keeps the delegate alive for as long as Java may call it, and it is
        /// created only once.
        /// </summary>
        static Delegate cb_getAngle;
        /// <summary>
        /// Named as the connector in the getAngle Register attribute; it supplies the delegate
        /// bound to the Java native method.
        /// </summary>
        static Delegate GetGetAngleHandler ()
        {
            if (cb_getAngle == null)
                cb_getAngle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAngle);
            return cb_getAngle;
        }

        /// <summary>
        /// Runs when Java calls getAngle on an instance whose class is backed by managed code;
        /// DoNotTransfer is used because the reference passed in stays owned by the Java caller.
        /// </summary>
        static IntPtr n_GetAngle (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed result goes back as a new local reference, which the Java side takes
            // over when the native call returns.
            return JNIEnv.ToLocalJniHandle (__this.Angle);
        }

        static Delegate cb_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_;
        static Delegate GetSetAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_Handler ()
        {
            if (cb_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ == null)
                cb_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_);
            return cb_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_;
        }

        /// <summary>
        /// Setter counterpart of n_GetAngle.
        /// </summary>
        static void n_SetAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument reference is also borrowed from Java, so it is wrapped without taking
            // ownership before the virtual setter runs.
            MaskAngle p0 = global::Java.Lang.Object.GetObject<MaskAngle> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Angle = p0;
        }

        /// <summary>
        /// Method IDs for the two accessors of Angle, cached on first use.
        /// </summary>
        static IntPtr id_getAngle;
        static IntPtr id_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_;
        /// <summary>
        /// Sets the angle of the shimmer effect in clockwise direction.
        /// </summary>
        public virtual unsafe MaskAngle Angle {
            [Register ("getAngle", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;", "GetGetAngleHandler")]
            get {
                if (id_getAngle == IntPtr.Zero)
                    id_getAngle = JNIEnv.GetMethodID (class_ref, "getAngle", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
                // For the exact type, an ordinary virtual call lets Java dispatch as usual.
                if (GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<MaskAngle> (JNIEnv.CallObjectMethod (Handle, id_getAngle), JniHandleOwnership.TransferLocalRef);
                // For a managed subclass, a virtual call would reach the subclass's Java class,
                // then n_GetAngle, then the C# override, which would loop if the override calls
                // base.Angle; a nonvirtual call on ThresholdClass runs the Java ShimmerFrameLayout
                // getter directly, and it looks up the method ID on every call instead of using
                // id_getAngle.
                return global::Java.Lang.Object.GetObject<MaskAngle> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAngle", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setAngle", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;)V", "GetSetAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_Handler")]
            set {
                if (id_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ == IntPtr.Zero)
                    id_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_ = JNIEnv.GetMethodID (class_ref, "setAngle", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;)V");
                JValue* __args = stackalloc JValue [1];
                // The enum wrapper is packed into the single JValue slot that setAngle expects.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setAngle_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskAngle_, __args);
                    return;
                }
                // Nonvirtual for subclasses, for the same reason as the getter.
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAngle", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the Java isAutoStart native callback.
        /// </summary>
        static Delegate cb_isAutoStart;
        static Delegate GetIsAutoStartHandler ()
        {
            if (cb_isAutoStart == null)
                cb_isAutoStart = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAutoStart);
            return cb_isAutoStart;
        }

        /// <summary>
        /// Java calls this for a managed-backed instance; it returns the result of the virtual
        /// AutoStart getter, so a C# override is what Java sees.
        /// </summary>
        static bool n_IsAutoStart (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.AutoStart;
        }

        static Delegate cb_setAutoStart_Z;
        static Delegate GetSetAutoStart_ZHandler ()
        {
            if (cb_setAutoStart_Z == null)
                cb_setAutoStart_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAutoStart_Z);
            return cb_setAutoStart_Z;
        }

        /// <summary>
        /// Forwards the Java boolean argument to the virtual AutoStart setter.
        /// </summary>
        static void n_SetAutoStart_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.AutoStart = p0;
        }

        static IntPtr id_isAutoStart;
        static IntPtr id_setAutoStart_Z;
        /// <summary>
        /// Auto starts animation
        /// </summary>
        /// <value><c>true</c> if auto start; otherwise, <c>false</c>.</value>
        public virtual unsafe bool AutoStart {
            [Register ("isAutoStart", "()Z", "GetIsAutoStartHandler")]
            get {
                if (id_isAutoStart == IntPtr.Zero)
                    id_isAutoStart = JNIEnv.GetMethodID (class_ref, "isAutoStart", "()Z");
                // Exact type: virtual call to isAutoStart; "()Z" means no arguments and a boolean
                // result.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallBooleanMethod (Handle, id_isAutoStart);
                // Subclass: nonvirtual call so a base call from an override does not re-enter the
                // override.
                return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isAutoStart", "()Z"));
            }
            [Register ("setAutoStart", "(Z)V", "GetSetAutoStart_ZHandler")]
            set {
                if (id_setAutoStart_Z == IntPtr.Zero)
                    id_setAutoStart_Z = JNIEnv.GetMethodID (class_ref, "setAutoStart", "(Z)V");
                JValue* __args = stackalloc JValue [1];
                // One slot holding the boolean for "(Z)V"; the value passes to Java unchanged.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setAutoStart_Z, __args);
                    return;
                }
                // Nonvirtual path for managed subclasses, with a fresh method ID lookup on each
                // call.
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAutoStart", "(Z)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getBaseAlpha callback from Java.
        /// </summary>
        static Delegate cb_getBaseAlpha;
        static Delegate GetGetBaseAlphaHandler ()
        {
            if (cb_getBaseAlpha == null)
                cb_getBaseAlpha = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetBaseAlpha);
            return cb_getBaseAlpha;
        }

        /// <summary>
        /// Returns whatever the virtual BaseAlpha getter yields, including a C# override's value.
        /// </summary>
        static float n_GetBaseAlpha (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.BaseAlpha;
        }

        static Delegate cb_setBaseAlpha_F;
        static Delegate GetSetBaseAlpha_FHandler ()
        {
            if (cb_setBaseAlpha_F == null)
                cb_setBaseAlpha_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetBaseAlpha_F);
            return cb_setBaseAlpha_F;
        }

        /// <summary>
        /// Hands the float from Java to the virtual BaseAlpha setter.
        /// </summary>
        static void n_SetBaseAlpha_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.BaseAlpha = p0;
        }

        static IntPtr id_getBaseAlpha;
        static IntPtr id_setBaseAlpha_F;
        /// <summary>
        /// Sets the opacity of the base layer from 0 (transparent) to 1 (opaque).
        /// </summary>
        /// <value>The base alpha.</value>
        public virtual unsafe float BaseAlpha {
            [Register ("getBaseAlpha", "()F", "GetGetBaseAlphaHandler")]
            get {
                if (id_getBaseAlpha == IntPtr.Zero)
                    id_getBaseAlpha = JNIEnv.GetMethodID (class_ref, "getBaseAlpha", "()F");
                // "()F" is a no-argument method that returns a float; exact type uses virtual
                // dispatch.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallFloatMethod (Handle, id_getBaseAlpha);
                return JNIEnv.CallNonvirtualFloatMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBaseAlpha", "()F"));
            }
            [Register ("setBaseAlpha", "(F)V", "GetSetBaseAlpha_FHandler")]
            set {
                if (id_setBaseAlpha_F == IntPtr.Zero)
                    id_setBaseAlpha_F = JNIEnv.GetMethodID (class_ref, "setBaseAlpha", "(F)V");
                JValue* __args = stackalloc JValue [1];
                // The float goes into one JValue slot unchanged; for example, setting 0.5f calls
                // setBaseAlpha(0.5) on the Java object, and this wrapper neither checks nor clamps
                // the value.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setBaseAlpha_F, __args);
                    return;
                }
                // Managed subclasses take the nonvirtual route to avoid recursion through their
                // own override.
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBaseAlpha", "(F)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getDropoff callback.
        /// </summary>
        static Delegate cb_getDropoff;
        static Delegate GetGetDropoffHandler ()
        {
            if (cb_getDropoff == null)
                cb_getDropoff = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetDropoff);
            return cb_getDropoff;
        }

        /// <summary>
        /// Java-to-C# entry that returns the virtual Dropoff getter's value.
        /// </summary>
        static float n_GetDropoff (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Dropoff;
        }

        static Delegate cb_setDropoff_F;
        static Delegate GetSetDropoff_FHandler ()
        {
            if (cb_setDropoff_F == null)
                cb_setDropoff_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetDropoff_F);
            return cb_setDropoff_F;
        }

        /// <summary>
        /// Passes the float from Java into the virtual Dropoff setter.
        /// </summary>
        static void n_SetDropoff_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Dropoff = p0;
        }

        static IntPtr id_getDropoff;
        static IntPtr id_setDropoff_F;
        /// <summary>
        /// Gets or sets the duration of dropoff in the gradient, between 0 and 1
        /// A larger value corresponds to a more gradual decline in shimmer opacity around the highlight, 
        /// while a value of 0 produces a hard edge.
        /// </summary>
        /// <value>The dropoff.</value>
        public virtual unsafe float Dropoff {
            [Register ("getDropoff", "()F", "GetGetDropoffHandler")]
            get {
                if (id_getDropoff == IntPtr.Zero)
                    id_getDropoff = JNIEnv.GetMethodID (class_ref, "getDropoff", "()F");
                // Same dispatch rule as the other float getters: virtual for the exact type,
                // nonvirtual otherwise.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallFloatMethod (Handle, id_getDropoff);
                return JNIEnv.CallNonvirtualFloatMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDropoff", "()F"));
            }
            [Register ("setDropoff", "(F)V", "GetSetDropoff_FHandler")]
            set {
                if (id_setDropoff_F == IntPtr.Zero)
                    id_setDropoff_F = JNIEnv.GetMethodID (class_ref, "setDropoff", "(F)V");
                JValue* __args = stackalloc JValue [1];
                // The float is passed through as given; any range rule on it lives on the Java
                // side.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setDropoff_F, __args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDropoff", "(F)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getDuration callback.
        /// </summary>
        static Delegate cb_getDuration;
        static Delegate GetGetDurationHandler ()
        {
            if (cb_getDuration == null)
                cb_getDuration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDuration);
            return cb_getDuration;
        }

        /// <summary>
        /// Returns the int from the virtual Duration getter to Java.
        /// </summary>
        static int n_GetDuration (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Duration;
        }

        static Delegate cb_setDuration_I;
        static Delegate GetSetDuration_IHandler ()
        {
            if (cb_setDuration_I == null)
                cb_setDuration_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDuration_I);
            return cb_setDuration_I;
        }

        /// <summary>
        /// Forwards the int from Java to the virtual Duration setter.
        /// </summary>
        static void n_SetDuration_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Duration = p0;
        }

        static IntPtr id_getDuration;
        static IntPtr id_setDuration_I;
        /// <summary>
        /// Gets or sets the duration of a shimmer animation in milliseconds
        /// </summary>
        public virtual unsafe int Duration {
            [Register ("getDuration", "()I", "GetGetDurationHandler")]
            get {
                if (id_getDuration == IntPtr.Zero)
                    id_getDuration = JNIEnv.GetMethodID (class_ref, "getDuration", "()I");
                // "()I" is a no-argument method returning an int; exact type uses a virtual call.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getDuration);
                return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDuration", "()I"));
            }
            [Register ("setDuration", "(I)V", "GetSetDuration_IHandler")]
            set {
                if (id_setDuration_I == IntPtr.Zero)
                    id_setDuration_I = JNIEnv.GetMethodID (class_ref, "setDuration", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // One int slot; for example, Duration = 1500 sends 1500 to setDuration(I)
                // unchanged.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setDuration_I, __args);
                    return;
                }
                // Nonvirtual for subclasses, resolving the method ID against ThresholdClass on
                // each call.
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDuration", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getFixedHeight callback.
        /// </summary>
        static Delegate cb_getFixedHeight;
        static Delegate GetGetFixedHeightHandler ()
        {
            if (cb_getFixedHeight == null)
                cb_getFixedHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFixedHeight);
            return cb_getFixedHeight;
        }

        /// <summary>
        /// Returns the virtual FixedHeight getter's value to Java.
        /// </summary>
        static int n_GetFixedHeight (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.FixedHeight;
        }

        static Delegate cb_setFixedHeight_I;
        static Delegate GetSetFixedHeight_IHandler ()
        {
            if (cb_setFixedHeight_I == null)
                cb_setFixedHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFixedHeight_I);
            return cb_setFixedHeight_I;
        }

        /// <summary>
        /// Forwards the int argument to the virtual FixedHeight setter.
        /// </summary>
        static void n_SetFixedHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.FixedHeight = p0;
        }

        static IntPtr id_getFixedHeight;
        static IntPtr id_setFixedHeight_I;
        /// <summary>
        /// Sets the unmasked fixed height of the layout in pixels.
        /// </summary>
        public virtual unsafe int FixedHeight {
            [Register ("getFixedHeight", "()I", "GetGetFixedHeightHandler")]
            get {
                if (id_getFixedHeight == IntPtr.Zero)
                    id_getFixedHeight = JNIEnv.GetMethodID (class_ref, "getFixedHeight", "()I");
                // Virtual call for the exact type; subclasses use the nonvirtual branch below.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getFixedHeight);
                return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFixedHeight", "()I"));
            }
            [Register ("setFixedHeight", "(I)V", "GetSetFixedHeight_IHandler")]
            set {
                if (id_setFixedHeight_I == IntPtr.Zero)
                    id_setFixedHeight_I = JNIEnv.GetMethodID (class_ref, "setFixedHeight", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // The pixel count is passed unchanged in a single int slot.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setFixedHeight_I, __args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFixedHeight", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getFixedWidth callback.
        /// </summary>
        static Delegate cb_getFixedWidth;
        static Delegate GetGetFixedWidthHandler ()
        {
            if (cb_getFixedWidth == null)
                cb_getFixedWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFixedWidth);
            return cb_getFixedWidth;
        }

        /// <summary>
        /// Returns the virtual FixedWidth getter's value to Java.
        /// </summary>
        static int n_GetFixedWidth (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.FixedWidth;
        }

        static Delegate cb_setFixedWidth_I;
        static Delegate GetSetFixedWidth_IHandler ()
        {
            if (cb_setFixedWidth_I == null)
                cb_setFixedWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFixedWidth_I);
            return cb_setFixedWidth_I;
        }

        /// <summary>
        /// Forwards the int argument to the virtual FixedWidth setter.
        /// </summary>
        static void n_SetFixedWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.FixedWidth = p0;
        }

        static IntPtr id_getFixedWidth;
        static IntPtr id_setFixedWidth_I;
        /// <summary>
        /// Sets the unmasked fixed width of the layout in pixels.
        /// </summary>
        public virtual unsafe int FixedWidth {
            [Register ("getFixedWidth", "()I", "GetGetFixedWidthHandler")]
            get {
                if (id_getFixedWidth == IntPtr.Zero)
                    id_getFixedWidth = JNIEnv.GetMethodID (class_ref, "getFixedWidth", "()I");
                // Same dispatch split as FixedHeight.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getFixedWidth);
                return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFixedWidth", "()I"));
            }
            [Register ("setFixedWidth", "(I)V", "GetSetFixedWidth_IHandler")]
            set {
                if (id_setFixedWidth_I == IntPtr.Zero)
                    id_setFixedWidth_I = JNIEnv.GetMethodID (class_ref, "setFixedWidth", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // One int slot holding the width as given.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setFixedWidth_I, __args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFixedWidth", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getIntensity callback.
        /// </summary>
        static Delegate cb_getIntensity;
        static Delegate GetGetIntensityHandler ()
        {
            if (cb_getIntensity == null)
                cb_getIntensity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetIntensity);
            return cb_getIntensity;
        }

        /// <summary>
        /// Returns the virtual Intensity getter's value to Java.
        /// </summary>
        static float n_GetIntensity (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Intensity;
        }

        static Delegate cb_setIntensity_F;
        static Delegate GetSetIntensity_FHandler ()
        {
            if (cb_setIntensity_F == null)
                cb_setIntensity_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetIntensity_F);
            return cb_setIntensity_F;
        }

        /// <summary>
        /// Forwards the float argument to the virtual Intensity setter.
        /// </summary>
        static void n_SetIntensity_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Intensity = p0;
        }

        static IntPtr id_getIntensity;
        static IntPtr id_setIntensity_F;
        /// <summary>
        /// The minimum opacity of the shimmer effect , between 0 and 1
        /// This represents the	opacity of the base layer at the highlights of the shimmer.
        /// </summary>
        public virtual unsafe float Intensity {
            [Register ("getIntensity", "()F", "GetGetIntensityHandler")]
            get {
                if (id_getIntensity == IntPtr.Zero)
                    id_getIntensity = JNIEnv.GetMethodID (class_ref, "getIntensity", "()F");
                // Virtual for the exact type, nonvirtual against ThresholdClass for managed
                // subclasses.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallFloatMethod (Handle, id_getIntensity);
                return JNIEnv.CallNonvirtualFloatMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIntensity", "()F"));
            }
            [Register ("setIntensity", "(F)V", "GetSetIntensity_FHandler")]
            set {
                if (id_setIntensity_F == IntPtr.Zero)
                    id_setIntensity_F = JNIEnv.GetMethodID (class_ref, "setIntensity", "(F)V");
                JValue* __args = stackalloc JValue [1];
                // The float is sent unchanged; the wrapper applies no bounds of its own.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setIntensity_F, __args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIntensity", "(F)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the isAnimationStarted callback.
        /// </summary>
        static Delegate cb_isAnimationStarted;
        static Delegate GetIsAnimationStartedHandler ()
        {
            if (cb_isAnimationStarted == null)
                cb_isAnimationStarted = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAnimationStarted);
            return cb_isAnimationStarted;
        }

        /// <summary>
        /// Lets Java read the state through the virtual C# property, so an override's answer is
        /// used.
        /// </summary>
        static bool n_IsAnimationStarted (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsAnimationStarted;
        }

        /// <summary>
        /// Read-only: no setter is bound, so the block needs no stackalloc and no unsafe modifier.
        /// </summary>
        static IntPtr id_isAnimationStarted;
        /// <summary>
        /// Determine if the animation is started.
        /// </summary>
        /// <value><c>true</c> if animation started; otherwise, <c>false</c>.</value>
        public virtual bool IsAnimationStarted {
            [Register ("isAnimationStarted", "()Z", "GetIsAnimationStartedHandler")]
            get {
                if (id_isAnimationStarted == IntPtr.Zero)
                    id_isAnimationStarted = JNIEnv.GetMethodID (class_ref, "isAnimationStarted", "()Z");
                // Exact type uses a virtual boolean call; subclasses use the nonvirtual branch.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallBooleanMethod (Handle, id_isAnimationStarted);
                return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isAnimationStarted", "()Z"));
            }
        }

        /// <summary>
        /// Cached delegate for the getRelativeHeight callback.
        /// </summary>
        static Delegate cb_getRelativeHeight;
        static Delegate GetGetRelativeHeightHandler ()
        {
            if (cb_getRelativeHeight == null)
                cb_getRelativeHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetRelativeHeight);
            return cb_getRelativeHeight;
        }

        /// <summary>
        /// Returns the virtual RelativeHeight getter's value to Java.
        /// </summary>
        static float n_GetRelativeHeight (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.RelativeHeight;
        }

        /// <summary>
        /// Getter only; the matching setter is the SetRelativeHeight method further down, which
        /// takes an int.
        /// </summary>
        static IntPtr id_getRelativeHeight;
        /// <summary>
        /// Gets the shimmer height ratio.
        /// </summary>
        /// <value>The height ratio.</value>
        public virtual float RelativeHeight {
            [Register ("getRelativeHeight", "()F", "GetGetRelativeHeightHandler")]
            get {
                if (id_getRelativeHeight == IntPtr.Zero)
                    id_getRelativeHeight = JNIEnv.GetMethodID (class_ref, "getRelativeHeight", "()F");
                // Virtual float call for the exact type, nonvirtual otherwise.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallFloatMethod (Handle, id_getRelativeHeight);
                return JNIEnv.CallNonvirtualFloatMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRelativeHeight", "()F"));
            }
        }

        /// <summary>
        /// Cached delegate for the getRelativeWidth callback.
        /// </summary>
        static Delegate cb_getRelativeWidth;
        static Delegate GetGetRelativeWidthHandler ()
        {
            if (cb_getRelativeWidth == null)
                cb_getRelativeWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetRelativeWidth);
            return cb_getRelativeWidth;
        }

        /// <summary>
        /// Returns the virtual RelativeWidth getter's value to Java.
        /// </summary>
        static float n_GetRelativeWidth (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.RelativeWidth;
        }

        /// <summary>
        /// Getter only; SetRelativeWidth below writes the value.
        /// </summary>
        static IntPtr id_getRelativeWidth;
        /// <summary>
        /// Gets the shimmer width ratio.
        /// </summary>
        /// <value>The width ratio.</value>
        public virtual float RelativeWidth {
            [Register ("getRelativeWidth", "()F", "GetGetRelativeWidthHandler")]
            get {
                if (id_getRelativeWidth == IntPtr.Zero)
                    id_getRelativeWidth = JNIEnv.GetMethodID (class_ref, "getRelativeWidth", "()F");
                // Same dispatch rule as RelativeHeight.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallFloatMethod (Handle, id_getRelativeWidth);
                return JNIEnv.CallNonvirtualFloatMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRelativeWidth", "()F"));
            }
        }

        /// <summary>
        /// Cached delegate for the getRepeatCount callback.
        /// </summary>
        static Delegate cb_getRepeatCount;
        static Delegate GetGetRepeatCountHandler ()
        {
            if (cb_getRepeatCount == null)
                cb_getRepeatCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRepeatCount);
            return cb_getRepeatCount;
        }

        /// <summary>
        /// Returns the virtual RepeatCount getter's value to Java.
        /// </summary>
        static int n_GetRepeatCount (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.RepeatCount;
        }

        static Delegate cb_setRepeatCount_I;
        static Delegate GetSetRepeatCount_IHandler ()
        {
            if (cb_setRepeatCount_I == null)
                cb_setRepeatCount_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRepeatCount_I);
            return cb_setRepeatCount_I;
        }

        /// <summary>
        /// Forwards the int from Java to the virtual RepeatCount setter.
        /// </summary>
        static void n_SetRepeatCount_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RepeatCount = p0;
        }

        static IntPtr id_getRepeatCount;
        static IntPtr id_setRepeatCount_I;
        /// <summary>
        /// The number of repeat animation
        /// </summary>
        public virtual unsafe int RepeatCount {
            [Register ("getRepeatCount", "()I", "GetGetRepeatCountHandler")]
            get {
                if (id_getRepeatCount == IntPtr.Zero)
                    id_getRepeatCount = JNIEnv.GetMethodID (class_ref, "getRepeatCount", "()I");
                // Virtual int call for the exact type.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getRepeatCount);
                return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRepeatCount", "()I"));
            }
            [Register ("setRepeatCount", "(I)V", "GetSetRepeatCount_IHandler")]
            set {
                if (id_setRepeatCount_I == IntPtr.Zero)
                    id_setRepeatCount_I = JNIEnv.GetMethodID (class_ref, "setRepeatCount", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // The count goes to setRepeatCount(I) unchanged; the wrapper gives no special
                // meaning to any value.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setRepeatCount_I, __args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRepeatCount", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getRepeatDelay callback.
        /// </summary>
        static Delegate cb_getRepeatDelay;
        static Delegate GetGetRepeatDelayHandler ()
        {
            if (cb_getRepeatDelay == null)
                cb_getRepeatDelay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRepeatDelay);
            return cb_getRepeatDelay;
        }

        /// <summary>
        /// Returns the virtual RepeatDelay getter's value to Java.
        /// </summary>
        static int n_GetRepeatDelay (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.RepeatDelay;
        }

        static Delegate cb_setRepeatDelay_I;
        static Delegate GetSetRepeatDelay_IHandler ()
        {
            if (cb_setRepeatDelay_I == null)
                cb_setRepeatDelay_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRepeatDelay_I);
            return cb_setRepeatDelay_I;
        }

        /// <summary>
        /// Forwards the int from Java to the virtual RepeatDelay setter.
        /// </summary>
        static void n_SetRepeatDelay_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RepeatDelay = p0;
        }

        static IntPtr id_getRepeatDelay;
        static IntPtr id_setRepeatDelay_I;
        /// <summary>
        /// Gets or sets the delay amount of delay between repeats
        /// </summary>
        /// <value>The repeat delay.</value>
        public virtual unsafe int RepeatDelay {
            [Register ("getRepeatDelay", "()I", "GetGetRepeatDelayHandler")]
            get {
                if (id_getRepeatDelay == IntPtr.Zero)
                    id_getRepeatDelay = JNIEnv.GetMethodID (class_ref, "getRepeatDelay", "()I");
                // Virtual for the exact type, nonvirtual for managed subclasses.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getRepeatDelay);
                return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRepeatDelay", "()I"));
            }
            [Register ("setRepeatDelay", "(I)V", "GetSetRepeatDelay_IHandler")]
            set {
                if (id_setRepeatDelay_I == IntPtr.Zero)
                    id_setRepeatDelay_I = JNIEnv.GetMethodID (class_ref, "setRepeatDelay", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // One int slot holding the delay exactly as given.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setRepeatDelay_I, __args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRepeatDelay", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getRepeatMode callback.
        /// </summary>
        static Delegate cb_getRepeatMode;
        static Delegate GetGetRepeatModeHandler ()
        {
            if (cb_getRepeatMode == null)
                cb_getRepeatMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRepeatMode);
            return cb_getRepeatMode;
        }

        /// <summary>
        /// Returns the virtual RepeatMode getter's value to Java.
        /// </summary>
        static int n_GetRepeatMode (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.RepeatMode;
        }

        static Delegate cb_setRepeatMode_I;
        static Delegate GetSetRepeatMode_IHandler ()
        {
            if (cb_setRepeatMode_I == null)
                cb_setRepeatMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRepeatMode_I);
            return cb_setRepeatMode_I;
        }

        /// <summary>
        /// Forwards the int from Java to the virtual RepeatMode setter.
        /// </summary>
        static void n_SetRepeatMode_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RepeatMode = p0;
        }

        static IntPtr id_getRepeatMode;
        static IntPtr id_setRepeatMode_I;
        /// <summary>
        /// The repeat mode of the animation.
        /// </summary>
        public virtual unsafe int RepeatMode {
            [Register ("getRepeatMode", "()I", "GetGetRepeatModeHandler")]
            get {
                if (id_getRepeatMode == IntPtr.Zero)
                    id_getRepeatMode = JNIEnv.GetMethodID (class_ref, "getRepeatMode", "()I");
                // Same dispatch split as the other int properties.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod (Handle, id_getRepeatMode);
                return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRepeatMode", "()I"));
            }
            [Register ("setRepeatMode", "(I)V", "GetSetRepeatMode_IHandler")]
            set {
                if (id_setRepeatMode_I == IntPtr.Zero)
                    id_setRepeatMode_I = JNIEnv.GetMethodID (class_ref, "setRepeatMode", "(I)V");
                JValue* __args = stackalloc JValue [1];
                // The mode is a plain int passed through unchanged; this wrapper checks nothing
                // about which values are allowed.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setRepeatMode_I, __args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRepeatMode", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Cached delegate for the getTilt callback.
        /// </summary>
        static Delegate cb_getTilt;
        static Delegate GetGetTiltHandler ()
        {
            if (cb_getTilt == null)
                cb_getTilt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetTilt);
            return cb_getTilt;
        }

        /// <summary>
        /// Returns the virtual Tilt getter's value to Java.
        /// </summary>
        static float n_GetTilt (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Tilt;
        }

        static Delegate cb_setTilt_F;
        static Delegate GetSetTilt_FHandler ()
        {
            if (cb_setTilt_F == null)
                cb_setTilt_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetTilt_F);
            return cb_setTilt_F;
        }

        /// <summary>
        /// Forwards the float from Java to the virtual Tilt setter.
        /// </summary>
        static void n_SetTilt_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Tilt = p0;
        }

        static IntPtr id_getTilt;
        static IntPtr id_setTilt_F;
        /// <summary>
        /// Sets the tilt angle of the shimmer effect in degrees.
        /// </summary>
        /// <value>The tilt.</value>
        public virtual unsafe float Tilt {
            [Register ("getTilt", "()F", "GetGetTiltHandler")]
            get {
                if (id_getTilt == IntPtr.Zero)
                    id_getTilt = JNIEnv.GetMethodID (class_ref, "getTilt", "()F");
                // Virtual float call for the exact type.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallFloatMethod (Handle, id_getTilt);
                return JNIEnv.CallNonvirtualFloatMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTilt", "()F"));
            }
            [Register ("setTilt", "(F)V", "GetSetTilt_FHandler")]
            set {
                if (id_setTilt_F == IntPtr.Zero)
                    id_setTilt_F = JNIEnv.GetMethodID (class_ref, "setTilt", "(F)V");
                JValue* __args = stackalloc JValue [1];
                // The degrees value goes to setTilt(F) unchanged.
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setTilt_F, __args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTilt", "(F)V"), __args);
            }
        }

        /// <summary>
        /// Static method ID; static Java methods have no virtual dispatch, so this method has no
        /// ThresholdType check and no Java callback handler.
        /// </summary>
        static IntPtr id_createBitmapAndGcIfNecessary_II;
        /// <summary>
        /// Creates a bitmap of the specified width and height.
        /// </summary>
        /// <returns>The bitmap.</returns>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        [Register ("createBitmapAndGcIfNecessary", "(II)Landroid/graphics/Bitmap;", "")]
        protected static unsafe Bitmap CreateBitmapAndGcIfNecessary (int width, int height)
        {
            if (id_createBitmapAndGcIfNecessary_II == IntPtr.Zero)
                id_createBitmapAndGcIfNecessary_II = JNIEnv.GetStaticMethodID (class_ref, "createBitmapAndGcIfNecessary", "(II)Landroid/graphics/Bitmap;");
            // Two slots in "(II)" order: width first, then height; swapping them would swap the
            // bitmap's dimensions.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (width);
            __args [1] = new JValue (height);
            // The new bitmap's local reference is transferred to the managed Bitmap wrapper.
            return global::Java.Lang.Object.GetObject<Bitmap> (JNIEnv.CallStaticObjectMethod (class_ref, id_createBitmapAndGcIfNecessary_II, __args), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached delegate for the getMaskShape callback.
        /// </summary>
        static Delegate cb_getMaskShape;
        static Delegate GetGetMaskShapeHandler ()
        {
            if (cb_getMaskShape == null)
                cb_getMaskShape = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMaskShape);
            return cb_getMaskShape;
        }

        /// <summary>
        /// Returns the result of the virtual GetMaskShape as a new local reference for Java to take
        /// over.
        /// </summary>
        static IntPtr n_GetMaskShape (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.GetMaskShape ());
        }

        static IntPtr id_getMaskShape;
        /// <summary>
        /// Determines the mask drawable's shape.
        /// </summary>
        [Register ("getMaskShape", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;", "GetGetMaskShapeHandler")]
        public virtual MaskShape GetMaskShape ()
        {
            if (id_getMaskShape == IntPtr.Zero)
                id_getMaskShape = JNIEnv.GetMethodID (class_ref, "getMaskShape", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
            // Exact type: virtual call returning the enum reference, which is transferred to the
            // MaskShape wrapper.
            if (GetType () == ThresholdType)
                return global::Java.Lang.Object.GetObject<MaskShape> (JNIEnv.CallObjectMethod (Handle, id_getMaskShape), JniHandleOwnership.TransferLocalRef);
            // Nonvirtual for subclasses, so an override that calls base.GetMaskShape reaches the
            // Java implementation.
            return global::Java.Lang.Object.GetObject<MaskShape> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaskShape", "()Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;")), JniHandleOwnership.TransferLocalRef);
        }

        static Delegate cb_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_;
        static Delegate GetSetMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_Handler ()
        {
            if (cb_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ == null)
                cb_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_);
            return cb_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_;
        }

        /// <summary>
        /// Java-to-C# entry for setMaskShape; both references are borrowed from the Java caller.
        /// </summary>
        static void n_SetMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The shape argument is wrapped without taking ownership, then passed to the virtual
            // SetMaskShape.
            MaskShape p0 = global::Java.Lang.Object.GetObject<MaskShape> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetMaskShape (p0);
        }

        static IntPtr id_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_;
        /// <summary>
        /// Changes between the different preset mask shapes such as <see cref="P:Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape.Radial">Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape.Radial</see>
        /// </summary>
        /// <param name="shape">Shape.</param>
        [Register ("setMaskShape", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;)V", "GetSetMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_Handler")]
        public virtual unsafe void SetMaskShape (MaskShape shape)
        {
            if (id_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ == IntPtr.Zero)
                id_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_ = JNIEnv.GetMethodID (class_ref, "setMaskShape", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;)V");
            JValue* __args = stackalloc JValue [1];
            // The MaskShape wrapper fills the single object slot of the "(L...MaskShape;)V"
            // signature.
            __args [0] = new JValue (shape);
            if (GetType () == ThresholdType) {
                JNIEnv.CallVoidMethod (Handle, id_setMaskShape_Lcom_facebook_shimmer_ShimmerFrameLayout_MaskShape_, __args);
                return;
            }
            // Nonvirtual path for managed subclasses.
            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaskShape", "(Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;)V"), __args);
        }

        /// <summary>
        /// Cached delegate for the setRelativeHeight callback.
        /// </summary>
        static Delegate cb_setRelativeHeight_I;
        static Delegate GetSetRelativeHeight_IHandler ()
        {
            if (cb_setRelativeHeight_I == null)
                cb_setRelativeHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRelativeHeight_I);
            return cb_setRelativeHeight_I;
        }

        /// <summary>
        /// Forwards the int from Java to the virtual SetRelativeHeight.
        /// </summary>
        static void n_SetRelativeHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetRelativeHeight (p0);
        }

        static IntPtr id_setRelativeHeight_I;
        /// <summary>
        /// Sets the unmasked height relative to the viewport's height.
        /// </summary>
        /// <param name="ratio">Ratio.</param>
        [Register ("setRelativeHeight", "(I)V", "GetSetRelativeHeight_IHandler")]
        public virtual unsafe void SetRelativeHeight (int ratio)
        {
            if (id_setRelativeHeight_I == IntPtr.Zero)
                id_setRelativeHeight_I = JNIEnv.GetMethodID (class_ref, "setRelativeHeight", "(I)V");
            JValue* __args = stackalloc JValue [1];
            // The ratio is an int here, matching "(I)V"; it is sent unchanged, so a fractional
            // ratio cannot be passed through this method.
            __args [0] = new JValue (ratio);
            if (GetType () == ThresholdType) {
                JNIEnv.CallVoidMethod (Handle, id_setRelativeHeight_I, __args);
                return;
            }
            // Nonvirtual for managed subclasses.
            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRelativeHeight", "(I)V"), __args);
        }

        /// <summary>
        /// Cached delegate for the setRelativeWidth callback.
        /// </summary>
        static Delegate cb_setRelativeWidth_I;
        static Delegate GetSetRelativeWidth_IHandler ()
        {
            if (cb_setRelativeWidth_I == null)
                cb_setRelativeWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRelativeWidth_I);
            return cb_setRelativeWidth_I;
        }

        /// <summary>
        /// Forwards the int from Java to the virtual SetRelativeWidth.
        /// </summary>
        static void n_SetRelativeWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetRelativeWidth (p0);
        }

        static IntPtr id_setRelativeWidth_I;
        /// <summary>
        /// Sets the unmasked width relative to the viewport's width.
        /// </summary>
        /// <param name="ratio">Ratio.</param>
        [Register ("setRelativeWidth", "(I)V", "GetSetRelativeWidth_IHandler")]
        public virtual unsafe void SetRelativeWidth (int ratio)
        {
            if (id_setRelativeWidth_I == IntPtr.Zero)
                id_setRelativeWidth_I = JNIEnv.GetMethodID (class_ref, "setRelativeWidth", "(I)V");
            JValue* __args = stackalloc JValue [1];
            // Int ratio sent unchanged, as with SetRelativeHeight.
            __args [0] = new JValue (ratio);
            if (GetType () == ThresholdType) {
                JNIEnv.CallVoidMethod (Handle, id_setRelativeWidth_I, __args);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRelativeWidth", "(I)V"), __args);
        }

        /// <summary>
        /// Cached delegate for the startShimmerAnimation callback.
        /// </summary>
        static Delegate cb_startShimmerAnimation;
        static Delegate GetStartShimmerAnimationHandler ()
        {
            if (cb_startShimmerAnimation == null)
                cb_startShimmerAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartShimmerAnimation);
            return cb_startShimmerAnimation;
        }

        /// <summary>
        /// Lets Java trigger the virtual StartShimmerAnimation so a C# override runs.
        /// </summary>
        static void n_StartShimmerAnimation (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StartShimmerAnimation ();
        }

        static IntPtr id_startShimmerAnimation;
        /// <summary>
        /// Starts the shimmer animation.
        /// </summary>
        [Register ("startShimmerAnimation", "()V", "GetStartShimmerAnimationHandler")]
        public virtual void StartShimmerAnimation ()
        {
            if (id_startShimmerAnimation == IntPtr.Zero)
                id_startShimmerAnimation = JNIEnv.GetMethodID (class_ref, "startShimmerAnimation", "()V");
            // No arguments, so no JValue buffer is needed; exact type uses a virtual call.
            if (GetType () == ThresholdType) {
                JNIEnv.CallVoidMethod (Handle, id_startShimmerAnimation);
                return;
            }
            // Nonvirtual for subclasses, so an override that calls base.StartShimmerAnimation
            // reaches Java rather than itself.
            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startShimmerAnimation", "()V"));
        }

        /// <summary>
        /// Cached delegate for the stopShimmerAnimation callback.
        /// </summary>
        static Delegate cb_stopShimmerAnimation;
        static Delegate GetStopShimmerAnimationHandler ()
        {
            if (cb_stopShimmerAnimation == null)
                cb_stopShimmerAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopShimmerAnimation);
            return cb_stopShimmerAnimation;
        }

        /// <summary>
        /// Lets Java trigger the virtual StopShimmerAnimation.
        /// </summary>
        static void n_StopShimmerAnimation (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopShimmerAnimation ();
        }

        static IntPtr id_stopShimmerAnimation;
        /// <summary>
        /// Stops the shimmer animation.
        /// </summary>
        [Register ("stopShimmerAnimation", "()V", "GetStopShimmerAnimationHandler")]
        public virtual void StopShimmerAnimation ()
        {
            if (id_stopShimmerAnimation == IntPtr.Zero)
                id_stopShimmerAnimation = JNIEnv.GetMethodID (class_ref, "stopShimmerAnimation", "()V");
            // Same dispatch rule as StartShimmerAnimation.
            if (GetType () == ThresholdType) {
                JNIEnv.CallVoidMethod (Handle, id_stopShimmerAnimation);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopShimmerAnimation", "()V"));
        }

        /// <summary>
        /// Cached delegate for the useDefaults callback.
        /// </summary>
        static Delegate cb_useDefaults;
        static Delegate GetUseDefaultsHandler ()
        {
            if (cb_useDefaults == null)
                cb_useDefaults = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UseDefaults);
            return cb_useDefaults;
        }

        /// <summary>
        /// Lets Java call the virtual UseDefaults, so a C# override runs.
        /// </summary>
        static void n_UseDefaults (IntPtr jnienv, IntPtr native__this)
        {
            ShimmerFrameLayout __this = global::Java.Lang.Object.GetObject<ShimmerFrameLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.UseDefaults ();
        }

        static IntPtr id_useDefaults;
        /// <summary>
        /// Resets the shimmer settings to their defaults.
        /// </summary>
        [Register ("useDefaults", "()V", "GetUseDefaultsHandler")]
        public virtual void UseDefaults ()
        {
            if (id_useDefaults == IntPtr.Zero)
                id_useDefaults = JNIEnv.GetMethodID (class_ref, "useDefaults", "()V");
            // Virtual call for the exact type; the Java method changes the settings read by the
            // properties above.
            if (GetType () == ThresholdType) {
                JNIEnv.CallVoidMethod (Handle, id_useDefaults);
                return;
            }
            // Nonvirtual for managed subclasses, with the method ID looked up on each call.
            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "useDefaults", "()V"));
        }
    }
}

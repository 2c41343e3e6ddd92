/*
 * Exposes the four constants of a Java enum nested in the Java shimmer layout class, along with
 * that enum's valueOf and values methods. Each constant property resolves its JNI field ID once,
 * then reads the static field on every access and wraps the returned reference in a managed
 * MaskAngle. Every lookup goes through class_ref, which resolves the Java class on first use and
 * keeps its handle in java_class_handle. The internal constructor only wraps an existing Java
 * reference, so C# code gets values through these accessors.
 */
using System;
using Android.Runtime;

namespace Com.Facebook.Shimmer
{
	public partial class ShimmerFrameLayout
	{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']"
	[global::Android.Runtime.Register ("com/facebook/shimmer/ShimmerFrameLayout$MaskAngle", DoNotGenerateAcw=true)]
	public sealed partial class MaskAngle : global::Java.Lang.Enum
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/field[@name='CW_0']"
		[Register ("CW_0")]
		public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Cw0 {
			get {
				// A field ID stays valid while the class is loaded, so the lookup runs on the
				// first read only and is kept in CW_0_jfieldId; IntPtr.Zero means it has not been
				// resolved yet.
				if (CW_0_jfieldId == IntPtr.Zero)
					CW_0_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CW_0", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
				// TransferLocalRef passes the local reference from GetStaticObjectField to
				// GetObject, which releases it, so repeated reads do not pile up local references.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetStaticObjectField (class_ref, CW_0_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/field[@name='CW_180']"
		[Register ("CW_180")]
		public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Cw180 {
			get {
				if (CW_180_jfieldId == IntPtr.Zero)
					CW_180_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CW_180", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
				// Same pattern as Cw0; the type signature must name this enum class, because a
				// field lookup with a different type does not match the Java field.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetStaticObjectField (class_ref, CW_180_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/field[@name='CW_270']"
		[Register ("CW_270")]
		public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Cw270 {
			get {
				if (CW_270_jfieldId == IntPtr.Zero)
					CW_270_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CW_270", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetStaticObjectField (class_ref, CW_270_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/field[@name='CW_90']"
		[Register ("CW_90")]
		public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle Cw90 {
			get {
				if (CW_90_jfieldId == IntPtr.Zero)
					CW_90_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CW_90", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.GetStaticObjectField (class_ref, CW_90_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Cached field IDs, one per constant, each filled by its own getter on first read.
		/// </summary>
		static IntPtr CW_0_jfieldId;
		static IntPtr CW_180_jfieldId;
		static IntPtr CW_270_jfieldId;
		static IntPtr CW_90_jfieldId;

		/// <summary>
		/// Class handle that JNIEnv.FindClass fills on the first class_ref read and reuses
		/// afterwards; it is internal so other code in the assembly can share it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/shimmer/ShimmerFrameLayout$MaskAngle", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MaskAngle); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		internal MaskAngle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;", "")]
		public static unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
			// The C# string becomes a new Java string local reference, and the finally block
			// deletes it whether valueOf returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// A name that matches no constant makes the Java valueOf throw, which reaches the
				// caller after the finally block has freed the string.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskAngle']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;", "")]
		public static unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/shimmer/ShimmerFrameLayout$MaskAngle;");
			// GetArray copies the Java array into a managed MaskAngle[] and releases the array
			// reference; the element order is whatever the Java values() returns.
			return (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskAngle));
		}

	}
	}
}

/*
 * Exposes the two constants of a second Java enum nested in the shimmer layout class, plus its
 * valueOf and values methods. It follows the same pattern as MaskAngle: field and method IDs are
 * resolved on first use and cached in static fields, class_ref locates the Java class once, and
 * each read wraps the Java reference in a managed MaskShape.
 */
using System;
using Android.Runtime;

namespace Com.Facebook.Shimmer
{
	public partial class ShimmerFrameLayout
	{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']"
	[global::Android.Runtime.Register ("com/facebook/shimmer/ShimmerFrameLayout$MaskShape", DoNotGenerateAcw=true)]
	public sealed partial class MaskShape : global::Java.Lang.Enum
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']/field[@name='LINEAR']"
		[Register ("LINEAR")]
		public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape Linear {
			get {
				// Resolved on the first read and reused afterwards; a zero ID means no lookup has
				// run yet.
				if (LINEAR_jfieldId == IntPtr.Zero)
					LINEAR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINEAR", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
				// Reads the static field each time and hands its local reference to GetObject to
				// release.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.GetStaticObjectField (class_ref, LINEAR_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']/field[@name='RADIAL']"
		[Register ("RADIAL")]
		public static global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape Radial {
			get {
				if (RADIAL_jfieldId == IntPtr.Zero)
					RADIAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RADIAL", "Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.GetStaticObjectField (class_ref, RADIAL_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Per-constant field ID caches, shared by every read of Linear and Radial.
		/// </summary>
		static IntPtr LINEAR_jfieldId;
		static IntPtr RADIAL_jfieldId;

		/// <summary>
		/// Filled by JNIEnv.FindClass on the first class_ref access, so later accesses skip the
		/// class lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/shimmer/ShimmerFrameLayout$MaskShape", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MaskShape); }
		}

		/// <summary>
		/// Wraps a Java reference that already exists; C# code gets instances from the accessors or
		/// ValueOf.
		/// </summary>
		internal MaskShape (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;", "")]
		public static unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
			// Converted to a Java string local reference that the finally block frees even when
			// valueOf throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The returned enum reference is transferred to the wrapper, which takes over its
				// release.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.shimmer']/class[@name='ShimmerFrameLayout.MaskShape']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;", "")]
		public static unsafe global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/shimmer/ShimmerFrameLayout$MaskShape;");
			// Returns a new managed array each call, holding one wrapper per Java constant.
			return (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Shimmer.ShimmerFrameLayout.MaskShape));
		}

	}
	}
}

/*
 * Managed form of the Java annotation named in the Annotation attribute. Register binds each of
 * its two settable properties to the annotation element of the same lowercase name: Inherited as a
 * bool, and Value as a Java class object.
 */
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Tools.Internal.Sdk
{
	[global::Android.Runtime.Annotation ("com.evsanix.datacapture.tools.internal.sdk.CacheConfig")]
	public class CacheConfigAttribute : Attribute
	{
		// Metadata.xml XPath annotation path: relative-path[@name='com.evsanix.datacapture.tools.internal.sdk']/annotation[@name='CacheConfig']/attribute[@name='inherited']
		[Register ("inherited")]
		public bool Inherited { get; set; }

		// Metadata.xml XPath annotation path: relative-path[@name='com.evsanix.datacapture.tools.internal.sdk']/annotation[@name='CacheConfig']/attribute[@name='value']
		[Register ("value")]
		public Java.Lang.Class Value { get; set; }

		public CacheConfigAttribute ()
		{
		}
	}
}

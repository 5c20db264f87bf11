/*
 * Declares a Java-backed interface with a read-only boolean, isPolicyRespected, and a void
 * callback, onUserIllegallyRequestedNextPage. Register maps each member to its JNI name and
 * signature and names the handlers that route Java calls to a managed implementation.
 */
using System;
using Android.Runtime;

namespace Com.Github.Zalrolia.Appintro
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlidePolicy']"
	[Register ("com/github/zalrolia/appintro/ISlidePolicy", "", "Com.Github.Zalrolia.Appintro.ISlidePolicyInvoker")]
	public interface ISlidePolicy : IJavaObject
	{
		/// <summary>
		/// ()Z means no arguments and a boolean result; there is no setter, so implementers only
		/// report the value.
		/// </summary>
		bool IsPolicyRespected {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlidePolicy']/method[@name='isPolicyRespected' and count(parameter)=0]"
			[Register ("isPolicyRespected", "()Z", "GetIsPolicyRespectedHandler:Com.Github.Zalrolia.Appintro.ISlidePolicyInvoker, XamarinAppIntro")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlidePolicy']/method[@name='onUserIllegallyRequestedNextPage' and count(parameter)=0]"
		[Register ("onUserIllegallyRequestedNextPage", "()V", "GetOnUserIllegallyRequestedNextPageHandler:Com.Github.Zalrolia.Appintro.ISlidePolicyInvoker, XamarinAppIntro")]
		void OnUserIllegallyRequestedNextPage ();

	}
}

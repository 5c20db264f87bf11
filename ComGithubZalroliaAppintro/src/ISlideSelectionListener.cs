using System;
using Android.Runtime;

namespace Com.Github.Zalrolia.Appintro
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideSelectionListener']"
	[Register ("com/github/zalrolia/appintro/ISlideSelectionListener", "", "Com.Github.Zalrolia.Appintro.ISlideSelectionListenerInvoker")]
	public interface ISlideSelectionListener : IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideSelectionListener']/method[@name='onSlideDeselected' and count(parameter)=0]"
		[Register ("onSlideDeselected", "()V", "GetOnSlideDeselectedHandler:Com.Github.Zalrolia.Appintro.ISlideSelectionListenerInvoker, XamarinAppIntro")]
		void OnSlideDeselected ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideSelectionListener']/method[@name='onSlideSelected' and count(parameter)=0]"
		[Register ("onSlideSelected", "()V", "GetOnSlideSelectedHandler:Com.Github.Zalrolia.Appintro.ISlideSelectionListenerInvoker, XamarinAppIntro")]
		void OnSlideSelected ();

	}
}

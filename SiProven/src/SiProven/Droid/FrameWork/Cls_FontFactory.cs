/*
 * Loads asset typefaces by name through one lazily created instance, caching them in an LRU cache.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Util;

using Java.Lang;
using SiProVen.Shared.Application.Component;

namespace SiProven.Droid.FrameWork
{
	public class Cls_FontFactory
	{
		static Cls_FontFactory instance;
		public static Cls_FontFactory Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Cls_FontFactory();
				}
				return instance;
			}
		}

		LruCache fontMap = new LruCache(1048576);

		Cls_FontFactory() { }

        public Typeface GetFont(Context context, string fontName, Font.Type type = Font.Type.OTF)
		{
			// A null name is looked up under the empty key, which is the same key the load path
			// stores it under.
			Typeface typeface = (Typeface)fontMap.Get(fontName ?? string.Empty);
			if (typeface == null)
			{
				try
				{
					if (string.IsNullOrEmpty(fontName))
					{
						fontName = "";
					}

                    typeface = Typeface.CreateFromAsset(context.Assets, fontName + (type == Font.Type.TTF ? ".ttf" : ".otf"));
					// The key omits the extension, so OTF and TTF fonts with one name share a
					// single entry.
					fontMap.Put(fontName, typeface);
				}
				catch
				{
					// Failures are not cached, so a missing asset is retried on every call.
					return Typeface.Default;
				}
			}

			return typeface;
		}

	}
}

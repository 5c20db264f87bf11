/*
 * Static Android helpers used across the app, mostly as extension methods: they tint and place
 * drawables on text views, build alert, confirm and progress dialogs, toasts and snackbars, start
 * and finish activities with an optional fade, format dates, sizes and file extensions, resolve
 * file paths from content URIs, copy and open files, and turn device locations into Position
 * records. Icon and tint parameters use int.MinValue to mean "none", and GetDrawable is what the
 * dialogs call to build a tinted icon. SetProtectedWindow is applied to dialog windows after they
 * are shown. GetLocationAsync relies on ToPosition to convert each fix. The class holds only
 * constants and a read-only suffix table, so its methods share no changing state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;
using SiProVen.Shared.Application.Expressions;
using SiProven.Droid;
using SiProven.Droid.Database;
using SiProven.Droid.Position;
using AlertDialog = Android.App.AlertDialog;
using Convert = System.Convert;
using Environment = System.Environment;
using Exception = System.Exception;
using File = System.IO.File;
using Math = System.Math;
using SearchView = Android.Support.V7.Widget.SearchView;
using String = System.String;

namespace SiProven.Droid.FrameWork
{
    public static class Cls_Utils
    {
        /// <summary>
        /// Raw style resource id used as the default text appearance by Adjust and SetAppearance.
        /// </summary>
        private const int TextAppearanceStyle = 16973894;

        /// <summary>
        /// One pattern serves both formatting and parsing in ToPosition, so the round trip matches;
        /// it has second precision, so the milliseconds of a fix are dropped.
        /// </summary>
        private const string LocationDateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Tintable for any textview in any position.
        /// </summary>
        /// <param name="textview"></param>
        /// <param name="resColor"></param>
        /// <param name="position"></param>
        internal static void TintDrawable(this TextView textview, int resColor, DrawablePosition position = DrawablePosition.Left)
        {
            //Get the drawable
            Drawable drawable = null;

            // Reads the drawable already in the chosen slot; GetCompoundDrawables returns the
            // slots in left, top, right, bottom order, so indexes 0 to 3 match the enum.
            switch (position)
            {
                case DrawablePosition.Left:
                    drawable = textview.GetCompoundDrawables().First();
                    break;
                case DrawablePosition.Top:
                    drawable = textview.GetCompoundDrawables()[1];
                    break;
                case DrawablePosition.Right:
                    drawable = textview.GetCompoundDrawables()[2];
                    break;
                case DrawablePosition.Bottom:
                    drawable = textview.GetCompoundDrawables()[3];
                    break;
            }

            //Wrap in a compat drawable.
            drawable = DrawableCompat.Wrap(drawable);

            //Tint the drawable
            DrawableCompat.SetTint(drawable.Mutate(), ContextCompat.GetColor(textview.Context, resColor));

            // Writes the tinted drawable back with the relative setter, which replaces all four
            // slots, so the slots not selected end up null.
            switch (position)
            {
                case DrawablePosition.Left:
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(drawable, null, null, null);
                    break;
                case DrawablePosition.Top:
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, drawable, null, null);
                    break;
                case DrawablePosition.Right:
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, drawable, null);
                    break;
                case DrawablePosition.Bottom:
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, null, drawable);
                    break;
            }
        }

        /// <summary>
        /// Run item animations in recyclerview.
        /// </summary>
        /// <param name="recyclerView"></param>
        public static void ReRunItemAnimation(this RecyclerView recyclerView)
        {
            //Load layout animation.
            LayoutAnimationController animation = AnimationUtils.LoadLayoutAnimation(recyclerView.Context, Resource.Animation.rule_layout_animation);

            //Apply animation
            recyclerView.LayoutAnimation = animation;

            //Notify datachange
            recyclerView.GetAdapter().NotifyDataSetChanged();

            //Re run the animation.
            recyclerView.ScheduleLayoutAnimation();
        }
          

        /// <summary>
        /// Runs the predicate once on the expression itself and discards its bool result; it does
        /// not walk any child expressions.
        /// </summary>
        public static void Process(this Expression expression, Predicate<Expression> predicate)
        {
            predicate.Invoke(expression);
        }

        /// <summary>
        /// Get drawable.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="resIcon"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        internal static Drawable GetDrawable(Context context, int resIcon, int color = int.MinValue)
        {
            //Get the drawable
            Drawable mIcon = ContextCompat.GetDrawable(context, resIcon);

            //Check if we need to tint the drawable.
            if (color != int.MinValue)
            {
                // color is a color resource id, not an ARGB value; it is resolved and applied
                // through the tint-plus-filter path.
                mIcon.SetColorFilterTinted(context, color);
            }

            return mIcon;
        }

        /// <summary>
        /// COLORFILTER [DON'T USE THIS WAY].
        /// Apply color filter for android system resources icons.
        /// </summary>
        public static void SetColorFilterLegacy(this Drawable drawable, Context context, int color)
        {
            // Resolves the color resource to ARGB, then applies only a color filter: SrcAtop
            // blending from API 29 (Q) upward, and a Multiply PorterDuff filter below that. No
            // tint is set.
            var actualColor = new Color(ContextCompat.GetColor(context, color));

            //Apply color filter.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                drawable.SetColorFilter(new BlendModeColorFilter(actualColor, BlendMode.SrcAtop));
            else
                drawable.SetColorFilter(actualColor, PorterDuff.Mode.Multiply);
        }

        /// <summary>
        /// TINT [USE THIS WAY]. AS SI/GHOST/PROVEN
        /// </summary>
        public static void SetColorFilterTinted(this Drawable drawable, Context context, int color)
        {
            // Mutate gives the drawable its own state, so tinting it does not change other
            // drawables loaded from the same resource. The color filter below is then applied on
            // top of the tint with the same API split as SetColorFilterLegacy.
            var actualColor = new Color(ContextCompat.GetColor(context, color));

            //Fix the drawable wrap.
            drawable = DrawableCompat.Wrap(drawable);

            //Tint the drawable
            DrawableCompat.SetTint(drawable.Mutate(), actualColor);

            //Apply color filter.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                drawable.SetColorFilter(new BlendModeColorFilter(actualColor, BlendMode.SrcAtop));
            else
                drawable.SetColorFilter(actualColor, PorterDuff.Mode.Multiply);
        }

        /// <summary>
        /// Set a drawable for a [textview].
        /// </summary>
        /// <param name="textview"></param>
        /// <param name="resIcon"></param>
        /// <param name="color"></param>
        internal static void SetDrawable(this TextView textview, int resIcon, int color = int.MinValue, DrawablePosition position = DrawablePosition.Left)
        {
            //Get the drawable
            Drawable mIcon = ContextCompat.GetDrawable(SiProVen.Current, resIcon);

            //Check if we need to tint the drawable.
            if (color != int.MinValue)
            {
                // Here the filter-only path is used. The icon itself is loaded through
                // SiProVen.Current, while the color is resolved through the text view's own
                // context.
                mIcon.SetColorFilterLegacy(textview.Context, color);
            }

            switch (position)
            {
                case DrawablePosition.Left:
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(mIcon, null, null, null);
                    break;
                case DrawablePosition.Top:
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, mIcon, null, null);
                    break;
                case DrawablePosition.Right:
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, mIcon, null);
                    break;
                case DrawablePosition.Bottom:
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, null, mIcon);
                    break;
            }

            // GetDimension returns pixels as a float; the cast truncates them to whole pixels for
            // the gap between icon and text.
            textview.CompoundDrawablePadding = (int)SiProVen.Current.Resources.GetDimension(Resource.Dimension.spacing_small);
        }

        /// <summary>
        /// Show a snackbar.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="resMsgId"></param>
        /// <param name="duration"></param>
        /// <param name="resMsgActionId"></param>
        /// <param name="action"></param>
        public static Snackbar SnackBar(View view, int resMsgId, int duration = 0, int? resMsgActionId = null, Action<View> action = null)
        {
            var context = view.Context;
            // duration is passed straight to Snackbar, so the default 0 is the library's
            // LENGTH_LONG value.
            Snackbar snackbar = Snackbar.Make(view, context.GetString(resMsgId), duration);
            // The action button is added only when both the label id and the callback are given;
            // either one alone is ignored.
            if (resMsgActionId != null && action != null)
            {
                snackbar.SetAction(context.GetString(resMsgActionId.Value), action);
            }

            snackbar.Show();
            return snackbar;
        }

        [Obsolete]
        public static ProgressDialog ProgressDialog(Context context, int resMessageId, bool protectContent = false)
        {
            // Resolves the string id and delegates, so both overloads build the same dialog.
            return ProgressDialog(context, context.GetString(resMessageId), protectContent);
        }

        [Obsolete]
        public static ProgressDialog ProgressDialog(Context context, string message, bool protectContent = false)
        {
            // The dialog is created but not shown; the caller must Show and Dismiss it.
            var pDialog = new ProgressDialog(context);
            pDialog.SetMessage(message);
            pDialog.SetCanceledOnTouchOutside(false);
            // Neither an outside touch nor the back key closes it, so only code can dismiss it.
            pDialog.SetCancelable(false);

            if (protectContent)
            {
                pDialog.Window.SetProtectedWindow();
            }

            return pDialog;
        }

        [Obsolete]
        public static ProgressDialog DownloadProgressDialog(Context context, int resMessageId, bool protectContent = false)
        {
            var pDialog = ProgressDialog(context, resMessageId, protectContent);

            // Starts at 0 in horizontal bar style, so the caller can move Progress as a download
            // advances; the icon is tinted with iconsColor through GetDrawable.
            pDialog.Progress = 0;
            pDialog.SetProgressStyle(ProgressDialogStyle.Horizontal);
            pDialog.SetIcon(GetDrawable(context, Resource.Drawable.ic_file_download_black_24dp, Resource.Color.iconsColor));
            return pDialog;
        }


        #region MessageBox

        /// <summary>
        /// Simple alert dialog.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="msg"></param>
        /// <param name="handler"></param>
        public static void SimpleAlert(Context context, string msg, bool protectContent = false, EventHandler<DialogClickEventArgs> handler = null, bool cancelableOnTouch = false, int pIcon = int.MinValue, int pColor = Resource.Color.iconsColor)
        {
            // Passing a null title makes the main overload skip SetTitle, giving a message-only
            // dialog.
            SimpleAlert(context, null, msg, protectContent, handler, cancelableOnTouch, pIcon, pColor);
        }

        public static void SimpleAlert(Context context, int resTitleId, int resMsgId, bool protectContent = false, EventHandler<DialogClickEventArgs> handler = null, bool cancelableOnTouch = false, int pIcon = int.MinValue, int pColor = Resource.Color.iconsColor)
        {
            SimpleAlert(context, context.GetString(resTitleId), context.GetString(resMsgId), protectContent, handler, cancelableOnTouch, pIcon, pColor);
        }

        /// <summary>
        /// Main alert builder; the other overloads end here. Empty title or message strings are
        /// skipped, so that part is left out of the dialog.
        /// </summary>
        public static AlertDialog SimpleAlert(Context context, string title, string msg, bool protectContent = false, EventHandler<DialogClickEventArgs> handler = null, bool cancelableOnTouch = false, int pIcon = int.MinValue, int pColor = Resource.Color.iconsColor)
        {
            AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(context);

            //set title - optional
            if (!string.IsNullOrEmpty(title))
            {
                dialogBuilder.SetTitle(title);
            }

            if (!string.IsNullOrEmpty(msg))
            {
                dialogBuilder.SetMessage(msg);
            }

            // pIcon of int.MinValue means no icon; otherwise it is loaded and tinted with pColor.
            if (pIcon != int.MinValue)
            {
                dialogBuilder.SetIcon(GetDrawable(context, pIcon, pColor));
            }

            // The OK button, with the system "OK" string, exists only when a handler is supplied;
            // with no handler the dialog has no buttons.
            if (handler != null)
            {
                dialogBuilder.SetPositiveButton(context.GetString(Android.Resource.String.Ok), handler);
            }

            // cancelableOnTouch is passed to SetCancelable, which governs whether the back key and
            // touches cancel the dialog.
            dialogBuilder.SetCancelable(cancelableOnTouch);

            //create and show the alert dialog
            AlertDialog dialog = dialogBuilder.Show();

            //Check if we want to protect the dialog.
            if (protectContent)
            {
                // The window is protected after Show, on the live dialog, which dims everything
                // behind it fully (see SetProtectedWindow).
                dialog.Window.SetProtectedWindow();
            }
            return dialog;
        }

        public static void Toast(Context context, int resId, ToastLength lenght = ToastLength.Long)
        {
            Toast(context, context.GetString(resId), lenght);
        }

        public static void Toast(Context context, string msg, ToastLength lenght = ToastLength.Long)
        {
            // Fully qualified because this class's own Toast methods would otherwise hide the
            // Android Toast type.
            global::Android.Widget.Toast.MakeText(context, msg, lenght).Show();
        }

        /// <summary>
        /// Copy a text to self clipboard
        /// </summary>
        /// <param name="_text"></param>
        public static void ToClipBoard(this Context _context, string _text)
        {
            // Replaces the current primary clip with a plain-text clip. The first argument is only
            // the clip's label; the copied value is _text.
            Android.Content.ClipboardManager clipBoard = (Android.Content.ClipboardManager)_context.GetSystemService(Context.ClipboardService);
            ClipData clip = ClipData.NewPlainText("GK Value", _text);
            clipBoard.PrimaryClip = clip;
        }

        ///<summary>
        /// Set HTML formatting on text 
        ///</summary>
        public static void SetTextAsHTML(this TextView textView, string input)
        {
            // For HTML encoded text
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                textView.TextFormatted = Android.Text.Html.FromHtml(input, FromHtmlOptions.ModeLegacy);
            else
                textView.TextFormatted = Android.Text.Html.FromHtml(input);
        }

        /// <summary>
        /// Indexed by the power of 1024 that SizeSuffix computes: index 0 is bytes, 1 is KB, and so
        /// on.
        /// </summary>
        static readonly string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

        /// <summary>
        /// Generate a random string.
        /// </summary>
        /// <param name="length"></param>
        /// <param name="allowedChars"></param>
        /// <returns></returns>
        public static string RandomString(int length, string allowedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ")
        {
            // Length 0 passes and returns an empty string. A null or empty character set is
            // rejected before any bytes are drawn.
            if (length < 0) throw new ArgumentOutOfRangeException("length", "length cannot be less than zero.");
            if (string.IsNullOrEmpty(allowedChars)) throw new ArgumentException("allowedChars may not be empty.");

            // 256 is the number of values one random byte can take, so a set larger than that
            // cannot be covered by single bytes.
            const int byteSize = 0x100;
            // Duplicates are removed so that a repeated character does not gain extra weight;
            // "aab" behaves like "ab".
            char[] allowedCharSet = allowedChars.ToCharArray().Distinct().ToArray();
            if (byteSize < allowedCharSet.Length) throw new ArgumentException(String.Format("allowedChars may contain no more than {0} characters.", byteSize));

            // Guid.NewGuid and System.Random are not particularly random. By using a
            // cryptographically-secure random number generator, the caller is always
            // protected, regardless of use.
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                var result = new System.Text.StringBuilder();
                // Random bytes are drawn 128 at a time, and more batches are drawn until enough
                // accepted bytes have filled the result.
                var buf = new byte[128];
                while (result.Length < length)
                {
                    rng.GetBytes(buf);
                    for (var i = 0; i < buf.Length && result.Length < length; ++i)
                    {
                        // Divide the byte into allowedCharSet-sized groups. If the
                        // random value falls into the last group and the last group is
                        // too small to choose from the entire allowedCharSet, ignore
                        // the value in order to avoid biasing the result.
                        var outOfRangeStart = byteSize - (byteSize % allowedCharSet.Length);
                        // With the default 52 letters, 256 % 52 is 48, so outOfRangeStart is 208.
                        // Bytes 208 to 255 are skipped, and each letter keeps exactly 4 of the 208
                        // accepted byte values (208 / 52).
                        if (outOfRangeStart <= buf[i]) continue;
                        // The accepted byte picks a character by remainder; for example, byte 53
                        // picks index 1, the letter 'b'.
                        result.Append(allowedCharSet[buf[i] % allowedCharSet.Length]);
                    }
                }
                return result.ToString();
            }
        }

        public static void Confirm(Context context,
                                        int resTitleId,
                                        int resMsgId,
                                        int resOkId,
                                        EventHandler<DialogClickEventArgs> okDelegate,
                                        int resCancelId,
                                        EventHandler<DialogClickEventArgs> cancelDelegate,
                                        int iconId = int.MinValue,
                                        int iconColor = Resource.Color.iconsColor,
                                        bool protectContent = false)
        {
            // A resTitleId of -1 means no title; the null then makes the string overload skip
            // SetTitle.
            Confirm(context,
                    resTitleId != -1
                    ? context.GetString(resTitleId)
                    : null,
                    context.GetString(resMsgId),
                    resOkId, okDelegate, resCancelId, cancelDelegate, iconId, iconColor, protectContent);
        }


        public static void Confirm(Context context,
                                 string title,
                                 string message,
                                 int resOkId,
                                 EventHandler<DialogClickEventArgs> okDelegate,
                                 int resCancelId,
                                 EventHandler<DialogClickEventArgs> cancelDelegate,
                                 int iconId = int.MinValue,
                                 int iconColor = Resource.Color.iconsColor,
                                 bool protectContent = false)
        {
            var builder = new AlertDialog.Builder(context);

            //set title - optional
            if (!string.IsNullOrEmpty(title))
            {
                builder.SetTitle(title);
            }

            // Both buttons are always added and the dialog cannot be cancelled, so the user must
            // choose OK or Cancel; the matching delegate receives the click.
            builder.SetMessage(message)
                        .SetPositiveButton(context.GetString(resOkId), okDelegate)
                        .SetCancelable(false)
                        .SetNegativeButton(context.GetString(resCancelId), cancelDelegate);

            if (iconId != int.MinValue)
            {
                builder.SetIcon(GetDrawable(context, iconId, iconColor));
            }

            // Show builds and displays the dialog in one call; the window protection is then
            // applied to the visible dialog.
            AlertDialog dialog = builder.Show();
            if (protectContent)
            {
                dialog.Window.SetProtectedWindow();
            }
        }

        /// <summary>
        /// Start activity with animation or not.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="intent"></param>
        /// <param name="animated"></param>
        public static void StartActivity(this Activity context, Intent intent, bool animated = false)
        {
            // When called with only an intent, the Activity's own StartActivity wins overload
            // resolution, so this extension runs only when animated is passed.
            context.StartActivity(intent);
            if (animated)
            {
                // OverridePendingTransition must follow StartActivity or Finish directly to take
                // effect; it cross-fades with the system fade animations.
                context.OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            }
        }

        /// <summary>
        /// Enable animate layout for a view.
        /// </summary>
        /// <param name="_view"></param>
        public static void EnableAnimateVisibility(this View _view)
        {
            // A parent without a LayoutTransition (animateLayoutChanges off) is left as it is.
            if ((int)Build.VERSION.SdkInt >= 16)
            {
                (_view.Parent as ViewGroup)?.LayoutTransition?.EnableTransitionType(Android.Animation.LayoutTransitionType.Changing);
            }
        }

        /// <summary>
        /// Finish activity with animation or not.
        /// </summary>
        /// <param name="animated"></param>
        public static void Finish(this Activity context, bool animated = false)
        {
            // Finishes first, then overrides the exit transition with the same fade pair when
            // asked.
            context.Finish();
            if (animated)
            {
                context.OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            }
        }

        /// <summary>
        /// Start activity for result with animation or not.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="intent"></param>
        /// <param name="requestCode"></param>
        /// <param name="animated"></param>
        public static void StartActivityForResult(this Activity context, Intent intent, int requestCode, bool animated = false)
        {
            context.StartActivityForResult(intent, requestCode);
            if (animated)
            {
                context.OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            }
        }

        /// <summary>
        /// Start activity for result with animation or not.
        /// </summary>
        public static void StartActivityForResult<T>(this AppCompatActivity context, int requestCode, bool animated = false)
        {
            // The intent targets type T, so T should be an Activity type registered in the
            // manifest, or the start fails.
            context.StartActivityForResult(new Intent(context, typeof(T)), requestCode);
            if (animated)
            {
                context.OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            }
        }

        /// <summary>
        /// Resolves the theme's selectableItemBackground attribute into a resource id and sets it
        /// as the background, giving the view the theme's touch feedback.
        /// </summary>
        public static void MakeSelectable(this View view, Context context)
        {
            int[] attrs = new int[] { Android.Resource.Attribute.SelectableItemBackground };
            var typedArray = context.ObtainStyledAttributes(attrs);
            int selectableItemBackground = typedArray.GetResourceId(0, 0);
            // The TypedArray is recycled once the id has been read. If the attribute is missing,
            // the id falls back to 0.
            typedArray.Recycle();
            view.SetBackgroundResource(selectableItemBackground);
        }

        /// <summary>
        /// colorResId is a color resource id, resolved through the application context, so
        /// theme-specific colors of an activity context are not applied.
        /// </summary>
        public static void SetTextColor(this TextView textView, int colorResId)
        {
            textView.SetTextColor(new Color(ContextCompat.GetColor(SiProVen.Current.ApplicationContext, colorResId)));
        }

        /// <summary>
        /// argb is a packed color int, for example unchecked((int)0xFF000000) for opaque black; it
        /// is wrapped in a ColorDrawable.
        /// </summary>
        public static void SetBackgroundDrawable(this Window window, int argb)
        {
            window.SetBackgroundDrawable(new ColorDrawable(new Color(argb)));
        }

        #endregion
        /// <summary>
        /// Placeholder location at 0,0 with a 30 m accuracy. Its Time is the current UTC time in
        /// milliseconds since the Unix epoch, the unit Location.Time uses.
        /// </summary>
        public static Location EmptyLocation()
        {
            return new Location(string.Empty)
            {
                Latitude = 0,
                Longitude = 0,
                Accuracy = 30f,
                Time = (long)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds)
            };
        }

        /// <summary>
        /// Fixed-coordinate location with a 5 m accuracy and an empty provider; Time is left at its
        /// default.
        /// </summary>
        public static Location TestLocation()
        {
            return new Location(string.Empty)
            {
                Latitude = 19.420461654663086,
                Longitude = -99.18183898925781,
                Accuracy = 5f
            };
        }

        /// <summary>
        /// Raising the dim to 1 with DimBehind blacks out whatever lies behind the window. The
        /// attributes are assigned back so that the window applies the change.
        /// </summary>
        public static void SetProtectedWindow(this Window window)
        {
            WindowManagerLayoutParams windowParams = window.Attributes;
            windowParams.DimAmount = 1f;
            windowParams.Flags |= WindowManagerFlags.DimBehind;
            window.Attributes = windowParams;
        }

        /// <summary>
        /// Returns 0 when there are no extras, the key is absent, or the value is neither a Java
        /// String nor a Java Integer.
        /// </summary>
        public static int GetSafeValue(this Intent intent, string key)
        {
            //If the intent key is a String we try to cast the value otherwhise we return.
            if (intent.Extras?.Get(key) == null) return 0;
            // String extras are parsed with int.Parse: "42" gives 42, while "abc" throws
            // FormatException to the caller.
            if (intent.Extras.Get(key).GetType() == typeof(Java.Lang.String))
            {
                return int.Parse(intent.Extras.GetString(key));
            }

            //Integer values are read directly.
            return intent.Extras.Get(key).GetType() == typeof(Java.Lang.Integer)
                    ? intent.Extras.GetInt(key)
                    : 0;
        }

        /// <summary>
        /// Writes each key=value pair of the bundle to the console; a null bundle writes nothing.
        /// </summary>
        public static void Show(this Bundle bundle)
        {
            if (bundle == null)
                return;

            foreach (var key in bundle.KeySet())
            {
                Console.WriteLine($@"{key}={bundle.Get(key)}");
            }
        }

        /// <summary>
        /// Fades alpha to 1 or 0 over 100 ms. Visibility is changed only in the end action, so a
        /// view being shown from Gone appears once the fade has finished.
        /// </summary>
        public static void ShowAnimated(this View view, bool show)
        {
            view.Animate()
                .Alpha(show ? 1 : 0)
                .SetDuration(100)
                .WithEndAction(new Runnable(() =>
                {
                    view.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
                })).Start();

        }

        /// <summary>
        /// Adjust search view.
        /// </summary>
        /// <param name="search"></param>
        public static void Adjust(this SearchView search)
        {
            // Looks up the support SearchView's internal plate and text field by id; either may be
            // missing, so each one is null-checked before it is styled.
            var searchPlate = search.FindViewById(Resource.Id.search_plate);
            searchPlate?.SetBackgroundResource(Resource.Drawable.LipEditText);
            EditText searchText = search.FindViewById<EditText>(Resource.Id.search_src_text);
            if (searchText != null)
            {
                // Below API 23 (M) the text appearance setter needs a context; from M on the
                // single-argument form is used.
                if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                    searchText.SetTextAppearance(searchText.Context, TextAppearanceStyle);
                else
                    searchText.SetTextAppearance(TextAppearanceStyle);

                searchText.SetTextColor(Android.Resource.Color.Black);
            }
        }

        /// <summary>
        /// Same API split as in Adjust; the default style is TextAppearanceStyle.
        /// </summary>
        public static void SetAppearance(this TextView _textview, Context _context, int _resId = TextAppearanceStyle)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                _textview.SetTextAppearance(_context, _resId);
            else
                _textview.SetTextAppearance(_resId);
        }


        /// <summary>
        /// Parses with the current culture's rules, then writes day/month/year; in a .NET custom
        /// format the "/" becomes the culture's date separator.
        /// </summary>
        public static string ToSiProVenFormat(this string datetime)
        {
            return DateTime.Parse(datetime).ToString("dd/MM/yyyy");
        }

        public static DateTime GetDateTimeFrom(string date)
        {
            // Accepts only the exact year-month-day pattern with the invariant culture; any other
            // shape throws FormatException.
            return DateTime.ParseExact(date, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string GetDateFromFormat(string date, string format)
        {
            // Parses with the caller's exact format, then returns DateTime.ToString(), which uses
            // the current culture's general format rather than the input format.
            return DateTime.ParseExact(date, format, System.Globalization.CultureInfo.InvariantCulture).ToString();
        }

        public static void Gone(this View view)
        {
            view.Visibility = ViewStates.Gone;
        }

        public static void Visible(this View view)
        {
            view.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Opens the file in whatever app handles its MIME type, returning true if an activity was
        /// started and false after showing a toast when starting fails.
        /// </summary>
        public static bool OpenFile(Context context, string path)
        {
            Java.IO.File file = new Java.IO.File(path);
            // The MIME type is derived from the path's extension only; an unknown extension yields
            // null.
            var mimeType = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(path));

            // The authority is the package name plus ".provider", which must match the
            // FileProvider declared for the app. This call is outside the try, so its exceptions
            // reach the caller.
            global::Android.Net.Uri fileUri = FileProvider.GetUriForFile(context, $@"{context.ApplicationContext.PackageName}.provider", file);
            // NewTask allows starting from a non-activity context, and GrantReadUriPermission lets
            // the receiving app read the content URI.
            Intent intent = new Intent(Intent.ActionView)
                            .SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop)
                            .SetDataAndType(fileUri, mimeType)
                            .AddFlags(ActivityFlags.GrantReadUriPermission);
            // Only StartActivity is guarded; a missing handler app, for instance, ends in the
            // toast and false.
            try
            {
                context.StartActivity(intent);
                return true;
            }
            catch (Exception)
            {
                Toast(context, Resource.String.Alert_ActionNotPossible);
                return false;
            }
        }

        public static string SanitizeFileUrl(this string filename)
        {
            if (string.IsNullOrEmpty(filename))
                return string.Empty;

            return !filename.StartsWith("file:///") ? $@"file:///{filename}" : filename;
        }

        /// <summary>
        /// Extract file extension.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string FileExtension(string url)
        {
            // The query string is cut off first, so "x/a.PDF?v=1" becomes "x/a.PDF" before the
            // last dot is located.
            if (url.IndexOf("?", StringComparison.Ordinal) > -1)
            {
                url = url.Substring(0, url.IndexOf("?", StringComparison.Ordinal));
            }
            if (url.LastIndexOf(".", StringComparison.Ordinal) == -1)
            {
                return null; // empty extension
            }
            // Everything after the last dot is taken, for example "PDF"; a name with no dot
            // returned null above.
            var ext = url.Substring(url.LastIndexOf(".", StringComparison.Ordinal) + 1);
            if (ext.IndexOf("%", StringComparison.Ordinal) > -1)
            {
                ext = ext.Substring(0, ext.IndexOf("%", StringComparison.Ordinal));
            }
            // Trailing percent-escapes and path segments are trimmed, so "pdf%20x" becomes "pdf"
            // and "com/page" becomes "com"; the result is lower-cased.
            if (ext.IndexOf("/", StringComparison.Ordinal) > -1)
            {
                ext = ext.Substring(0, ext.IndexOf("/", StringComparison.Ordinal));
            }
            return ext.ToLower();
        }

        /// <summary>
        /// Return the size with suffix.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string SizeSuffix(long value)
        {
            // Negative sizes are formatted as their positive value with a leading minus sign, and
            // zero is handled apart because the logarithm of 0 is undefined.
            if (value < 0) { return "-" + SizeSuffix(-value); }
            if (value == 0) { return "0.0 bytes"; }

            // mag is the whole power of 1024; for 1536 the log is about 1.06, so mag is 1, the
            // divisor is 1 << 10 = 1024, and the result is "1.5 KB".
            var mag = (int)Math.Log(value, 1024);
            var adjustedSize = (decimal)value / (1L << (mag * 10));

            return $@"{adjustedSize:n1} {SizeSuffixes[mag]}";
        }

        public static void ShowDebugLocation(Context context, string title, Location position, EventHandler<DialogClickEventArgs> handler)
        {
            // Shows latitude, longitude and accuracy in a protected, cancelable alert whose OK
            // button calls handler.
            SimpleAlert(context, title, $"[{position.Latitude}, {position.Longitude}] => {position.Accuracy}", true, handler, true, int.MinValue, Resource.Color.iconsColor);
        }

        /// <summary>
        /// Converts the number with the current culture and swaps a comma decimal separator for a
        /// period, so "19,42" becomes "19.42".
        /// </summary>
        public static string SanitizeLocationInput(double input)
        {
            try
            {
                var value = input.ToString();

                return value.Contains(",") ? value.Replace(",", ".") : value;
            }
            catch
            {
                return input.ToString();
            }
        }

        public static Java.Lang.ICharSequence HighlightText(string search, string originalText)
        {
            // Ignore case and accents
            if (!string.IsNullOrEmpty(search))
            {
                // NFD splits accented letters into a base letter plus combining marks, and \p{Mn}
                // removes the marks, so "Canción" becomes "cancion" before lower-casing. search is
                // matched against this as given, so it must already be lower-case and unaccented
                // to match.
                var normalizedText = System.Text.RegularExpressions.Regex.Replace(Java.Text.Normalizer.Normalize(originalText, Java.Text.Normalizer.Form.Nfd), "\\p{Mn}+", "").ToLower();

                // Highlight all occurrences
                int start = normalizedText.IndexOf(search);
                // An empty search returns early, which also keeps the loop below from stalling on
                // zero-length matches.
                if (start < 0)
                {
                    // Part not found. Text returned unchanged.
                    return new Java.Lang.String(originalText);
                }
                else
                {
                    Android.Text.ISpannable highlighted = new SpannableString(originalText);
                    Color tintColor = Color.Blue;

                    while (start >= 0)
                    {
                        // Offsets found in the normalized text are applied to originalText;
                        // clamping to its length keeps a span inside the text if the two lengths
                        // differ.
                        int spanStart = Math.Min(start, originalText.Length);
                        int spanEnd = Math.Min(start + search.Length, originalText.Length);

                        highlighted.SetSpan(new ForegroundColorSpan(tintColor), spanStart, spanEnd, SpanTypes.ExclusiveExclusive);
                        // Searching again from the end of the last match colors every
                        // non-overlapping occurrence blue.
                        start = normalizedText.IndexOf(search, spanEnd);
                    }

                    return highlighted;
                }
            }
            else
            {
                return new Java.Lang.String(originalText);
            }
        }

        /// <summary>
        /// The Multiply filter replaces any earlier filter, and colorResId is resolved through
        /// SiProVen.Current.
        /// </summary>
        public static void SetColor(this ImageView image, int colorResId, bool clearFilter = false)
        {
            if (clearFilter)
            {
                image.ClearColorFilter();
            }

            image.SetColorFilter(new Color(ContextCompat.GetColor(SiProVen.Current, colorResId)), PorterDuff.Mode.Multiply);
        }

        public static bool IsThereAnAppToTakePictures(Context context)
        {
            // Returns true if at least one activity that declares the default category can handle
            // an image-capture intent.
            var intent = new Intent(MediaStore.ActionImageCapture);
            IList<ResolveInfo> availableActivities =
                context.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;
        }

        public static async Task<Position.Position> GetLocationAsync(this Context context)
        {
            //Valid this position.
            Position.Position position = null;

            // The client is disposed when the using block ends, after up to five lookups.
            using (global::Android.Gms.Location.FusedLocationProviderClient fusedLocationClient =
                  global::Android.Gms.Location.LocationServices.GetFusedLocationProviderClient(context))
            {
                // Each pass awaits availability, then the last known location, and stops at the
                // first non-null fix or after the fifth pass; there is no pause between passes.
                int count = 0;
                Android.Locations.Location onlineLocation;
                do
                {
                    await fusedLocationClient.GetLocationAvailabilityAsync();
                    onlineLocation = await fusedLocationClient.GetLastLocationAsync();

                    if (onlineLocation != null)
                        position = onlineLocation.ToPosition();
                    count++;
                } while (onlineLocation == null && count != 5);

                // We can't get any valid location after the fifth trial.
                position ??= PositionService.EmptyLocation.ToPosition();
            }

            return position;
        }

        public static Position.Position ToPosition(this Android.Locations.Location location, Java.Text.SimpleDateFormat formatter = null)
        {
            try
            {
                // The formatter renders Location.Time, in epoch milliseconds, in the device's
                // default time zone; the text is parsed back into a DateTime marked GPS.
                formatter ??= new Java.Text.SimpleDateFormat(LocationDateFormat);

                // ParseExact with a null provider uses the current culture; the pattern contains
                // only digits and separators, so parsing matches the formatter's output.
                return new Position.Position
                {
                    Date = DateTime.ParseExact(formatter.Format(new Java.Util.Date(location.Time)),
                        LocationDateFormat, null),
                    Location = location, Indicator = global::SiProVen.Shared.Entities.Actividad.DateStatus.GPS
                };
            }
            catch (Exception)
            {
                // If formatting or parsing fails, the phone clock's current time is used and
                // marked System, and the location's provider is overwritten with "gkmobile".
                var position = new Position.Position()
                {
                    Date = DateTime.Now,
                    Location = location,
                    Indicator = global::SiProVen.Shared.Entities.Actividad.DateStatus.System
                };
                position.Location.Provider = "gkmobile";
                return position;
            }
        }


        public static void ToCloseMode(this Android.Support.V7.Widget.Toolbar toolbar, int resTitle = 0, Action closeListener = null)
        {
            // The default resTitle of 0 is no resource: the title falls back to the app name.
            ToCloseMode(toolbar, resTitle == 0 ? null : SiProVen.Current.GetString(resTitle), closeListener);
        }

        /// <summary>
        /// Loads the string resource and formats it with .NET placeholders, so a resource "{0}
        /// files" with 3 gives "3 files".
        /// </summary>
        public static string ToAppString(this int resource, params object[] args)
        {
            return string.Format(SiProVen.Current.GetString(resource), args);
        }

        /// <summary>
        /// An empty or null title falls back to the app name. The close menu is inflated and a
        /// click handler is added on every call.
        /// </summary>
        public static void ToCloseMode(this global::Android.Support.V7.Widget.Toolbar toolbar, string _title, Action closeListener = null)
        {
            if (string.IsNullOrEmpty(_title))
                toolbar.SetTitle(Resource.String.app_name);
            else
                toolbar.Title = _title;

            // Only the iClose item invokes closeListener; clicks on other items are ignored.
            toolbar.InflateMenu(Resource.Menu.MenuToolbarClose);
            toolbar.MenuItemClick += (sender, e) =>
            {
                if (e.Item.ItemId == Resource.Id.iClose)
                {
                    closeListener?.Invoke();
                }
            };
        }

        /// <summary>
        /// All buttons are reset to the normal typeface first, so only the checked one is bold; an
        /// id that is not found leaves every button normal.
        /// </summary>
        public static void HighLightOption(this RadioGroup radioGroup, int pCheckedId)
        {
            radioGroup.ResetHighlight();
            RadioButton selectedButton = radioGroup.FindViewById<RadioButton>(pCheckedId);
            if (selectedButton != null)
                selectedButton.Typeface = Typeface.DefaultBold;

        }

        public static void ResetHighlight(this RadioGroup radioGroup)
        {
            // Children that are not RadioButtons are skipped.
            for (int i = 0; i < radioGroup.ChildCount; i++)
            {
                RadioButton button = radioGroup.GetChildAt(i) as RadioButton;
                if (button != null)
                    button.Typeface = Typeface.Default;
            }
        }

        /// <summary>
        /// Copy source to destinatio so fast.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void Copy(String src, String dst)
        {
            // Input is opened first and closed in the outer finally, so it is released even if
            // opening the output fails.
            global::Java.IO.InputStream input = new global::Java.IO.FileInputStream(src);
            try
            {
                global::Java.IO.OutputStream output = new global::Java.IO.FileOutputStream(dst);
                try
                {
                    // Copies in 1 KB chunks; Java's Read returns -1 at end of stream, which stops
                    // the loop.
                    byte[] buf = new byte[1024];
                    int len;
                    while ((len = input.Read(buf)) > 0)
                    {
                        output.Write(buf, 0, len);
                    }
                }
                finally
                {
                    output.Close();
                }
            }
            finally
            {
                input.Close();
            }
        }

        /// <summary>
        /// Resolves a URI to a filesystem path: document URIs from the storage, downloads and media
        /// providers are first rewritten into a queryable form, then content URIs are queried for
        /// their _data column and file URIs give their path. Any other case returns null.
        /// </summary>
        public static string GetFilePath(this Context context, global::Android.Net.Uri uri)
        {

            String selection = null;
            String[] selectionArgs = null;
            // Uri is different in versions after KITKAT (Android 4.4), we need to
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat && DocumentsContract.IsDocumentUri(SiProVen.Current, uri))
            {

                // Storage document ids have the form "volume:relative/path"; the part after the
                // colon is appended to FileAccessHelper.ExternalDirectory.
                if (IsExternalStorageDocument(uri))
                {
                    String[] split = DocumentsContract.GetDocumentId(uri).Split(':');
                    return FileAccessHelper.ExternalDirectory + "/" + split[1];
                }
                else if (IsDownloadsDocument(uri))
                {

                    // Newer Android gives ids that are not a number (such as "raw:/path" or
                    // "msf:12"); those are queried through the document uri itself.
                    String id = DocumentsContract.GetDocumentId(uri);
                    // Numeric download ids are rewritten to the public downloads URI; non-numeric
                    // ids keep the document URI for the query below.
                    if (long.TryParse(id, out long downloadId))
                        uri = ContentUris.WithAppendedId(
                            global::Android.Net.Uri.Parse("content://downloads/public_downloads"), downloadId);
                }
                else if (IsMediaDocument(uri))
                {

                    // Media ids have the form "type:id", for example "image:42" selects the images
                    // collection with _id = 42. An unknown type keeps the document URI but still
                    // applies the _id selection.
                    String[] split = DocumentsContract.GetDocumentId(uri).Split(':');
                    String type = split[0];

                    if ("image".Equals(type))
                    {
                        uri = Android.Provider.MediaStore.Images.Media.ExternalContentUri;
                    }
                    else if ("video".Equals(type))
                    {
                        uri = MediaStore.Video.Media.ExternalContentUri;
                    }
                    else if ("audio".Equals(type))
                    {
                        uri = MediaStore.Audio.Media.ExternalContentUri;
                    }
                    // The row id is bound to the placeholder instead of being spliced into the
                    // selection text.
                    selection = "_id=?";
                    selectionArgs = new String[] {
                        split[1]
                        };
                }
            }
            // Only the _data column is requested; any exception during the query is swallowed and
            // the method falls through to return null.
            if ("content".Equals(uri.Scheme))
            {

                String[] projection = {
                        "_data"
                    };
                try
                {

                    global::Android.Database.ICursor cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);
                    // GetColumnIndexOrThrow throws if the provider has no _data column, which
                    // lands in the empty catch.
                    int column_index = cursor.GetColumnIndexOrThrow("_data");
                    if (cursor.MoveToFirst())
                    {
                        return cursor.GetString(column_index);
                    }
                }
                catch (Exception)
                {
                }
            }
            else if ("file".Equals(uri.Scheme))
            {
                // For file URIs the path part is already a filesystem path.
                return uri.Path;
            }
            // Reached for non-content, non-file schemes or when the query found no row.
            return null;
        }

        /// <summary>
        /// Each of these three checks compares the URI authority with one provider's fixed
        /// authority string.
        /// </summary>
        public static bool IsExternalStorageDocument(global::Android.Net.Uri uri)
        {
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }

        public static bool IsDownloadsDocument(global::Android.Net.Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }

        public static bool IsMediaDocument(global::Android.Net.Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }

        /// <summary>
        /// Replaces only the first match, for example "a-b-c" with "-" and "+" gives "a+b-c"; text
        /// without a match is returned unchanged.
        /// </summary>
        public static string ReplaceFirst(this String text, String search, String replace)
        {
            int start = text.IndexOf(search);
            if (start < 0)
            {
                return text;
            }
            return text.Substring(0, start) + replace + text.Substring(start + search.Length);
        }

        /// <summary>
        /// The values follow the left, top, right, bottom order of a text view's compound drawable
        /// array.
        /// </summary>
        public enum DrawablePosition
        {
            Left = 0,
            Top = 1,
            Right = 2,
            Bottom = 3,
        }
    }
}

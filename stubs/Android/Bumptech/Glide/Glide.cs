// Stand-in for Glide (Bumptech.Glide: Glide, RequestManager, RequestBuilder): written from this app's calls.
using System.IO;

namespace Bumptech.Glide
{
    public partial class Glide : Java.Lang.Object
    {
        public static RequestManager With(Android.App.Activity activity)
        {
            return new RequestManager();
        }

        public static RequestManager With(Android.Support.V4.App.FragmentActivity activity)
        {
            return new RequestManager();
        }
    }

    public partial class RequestManager : Java.Lang.Object
    {
        public RequestBuilder Load(string @string)
        {
            return new RequestBuilder(@string);
        }

        /// <summary>A resource id (boxed int), a Uri or a file.</summary>
        public RequestBuilder Load(Java.Lang.Object model)
        {
            return new RequestBuilder(model);
        }
    }

    /// <summary>
    /// Into shows the model at once through the ImageView's setters: a resource id with SetImageResource, a path or Uri
    /// with SetImageURI (a local file's StandInSource is its full path); a local file that does not exist shows nothing
    /// (SetImageDrawable(null)), as Glide's failed load.
    /// </summary>
    public partial class RequestBuilder : Java.Lang.Object
    {
        readonly object model;

        internal RequestBuilder(object model)
        {
            this.model = model;
        }

        public Request.RequestOptions Options { get; private set; }

        public RequestBuilder Apply(Request.RequestOptions requestOptions)
        {
            Options = requestOptions;
            return this;
        }

        public RequestBuilder Thumbnail(float sizeMultiplier)
        {
            return this;
        }

        public Request.Target.ViewTarget Into(Android.Widget.ImageView view)
        {
            if (model is Java.Lang.Integer id)
            {
                view.SetImageResource(id.IntValue());
                return new Request.Target.ViewTarget(view);
            }
            string text = model is Java.IO.File file ? file.AbsolutePath : model?.ToString();
            string path = text == null ? null : text.StartsWith("file:") ? "/" + text.Substring(5).TrimStart('/') : text.StartsWith("/") ? text : null;
            if (string.IsNullOrEmpty(text) || (path != null && !File.Exists(path)))
            {
                view.SetImageDrawable(null);
            }
            else
            {
                view.SetImageURI(Android.Net.Uri.Parse(path != null ? "file://" + path : text));
                if (path != null)
                {
                    view.StandInSource = path;
                }
            }
            return new Request.Target.ViewTarget(view);
        }
    }
}
